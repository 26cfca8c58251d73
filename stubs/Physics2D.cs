// Stand-in for Unity's 2D physics: Collider2D and its boxes, Collision2D, Physics2D's queries,
// and one plain step that the player loop runs. Colliders are axis-aligned boxes; a body resting
// on a solid collider has Unity's default friction (0.4); there is no rotation, bounce, joint or
// continuous detection.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 Size => Vector2.zero;

        /// <summary>
        /// Every box is centred on the transform's position: there is no offset as on Unity's
        /// colliders, and size and radius are not scaled by the transform.
        /// </summary>
        internal Vector2 Center => transform.position;

        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size => size;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Size => new Vector2(2 * radius, 2 * radius);
    }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public Transform transform => collider.transform;

        internal Collision2D(Collider2D other)
        {
            collider = other;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider?.transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        // Colliders this close count as touching, so a body resting on another stays in contact.
        private const float ContactMargin = 0.01f;

        // Unity's friction when no physics material is set.
        private const float Friction = 0.4f;

        private static Dictionary<(int, int, bool), (Collider2D, Collider2D)> contacts = new Dictionary<(int, int, bool), (Collider2D, Collider2D)>();

        // The first collider on a layer in the mask that the circle reaches.
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Colliders().FirstOrDefault(c =>
            {
                (Vector2 min, Vector2 max) = Bounds(c, 0);
                float dx = point.x - Math.Clamp(point.x, min.x, max.x);
                float dy = point.y - Math.Clamp(point.y, min.y, max.y);
                return (layerMask & (1 << c.gameObject.layer)) != 0 && dx * dx + dy * dy <= radius * radius;
            });
        }

        // The nearest hit along the ray; a ray that starts inside a collider hits it at its origin.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            // Every enabled collider on any layer is tested, where Unity's default mask leaves out
            // the Ignore Raycast layer. The direction is not normalised, so the limit and the
            // hit's distance count in lengths of direction rather than world units as in Unity.
            RaycastHit2D nearest = new RaycastHit2D { distance = float.PositiveInfinity };
            foreach (Collider2D c in Colliders())
            {
                (Vector2 min, Vector2 max) = Bounds(c, 0);
                float enter = 0;
                float exit = distance;
                if (Slab(origin.x, direction.x, min.x, max.x, ref enter, ref exit)
                    && Slab(origin.y, direction.y, min.y, max.y, ref enter, ref exit)
                    && enter < nearest.distance)
                {
                    nearest = new RaycastHit2D { collider = c, distance = enter, point = origin + direction * enter };
                }
            }
            return nearest;
        }

        private static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(direction) < 1e-7f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction;
            float t2 = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        private static IEnumerable<Collider2D> Colliders() => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled);

        private static (Vector2, Vector2) Bounds(Collider2D c, float margin)
        {
            Vector2 half = c.Size / 2 + new Vector2(margin, margin);
            return (c.Center - half, c.Center + half);
        }

        internal static void Reset() => contacts.Clear();

        // Moves the bodies, pushes them out of solid colliders, then sends Exit, Enter and Stay.
        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Colliders().ToList();
            Dictionary<Collider2D, Rigidbody2D> bodies = colliders.ToDictionary(c => c, c => c.Body);
            foreach (Rigidbody2D body in Engine.Live().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.velocity += gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                bool resting = false;
                foreach (Collider2D own in colliders.Where(c => bodies[c] == body && !c.isTrigger))
                {
                    foreach (Collider2D other in colliders.Where(c => bodies[c] != body && !c.isTrigger))
                    {
                        resting |= PushOut(body, own, other);
                    }
                }
                if (resting)
                {
                    // Friction slows the sliding by its share of the weight, down to a stop.
                    float slowed = Math.Max(0, Math.Abs(body.velocity.x) - Friction * gravity.magnitude * body.gravityScale * dt);
                    body.velocity = new Vector2(Math.Sign(body.velocity.x) * slowed, body.velocity.y);
                }
            }

            var current = new Dictionary<(int, int, bool), (Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    if (bodies[a] != bodies[b] && (bodies[a] != null || bodies[b] != null) && Touching(a, b))
                    {
                        current[(a.id, b.id, a.isTrigger || b.isTrigger)] = (a, b);
                    }
                }
            }
            Dictionary<(int, int, bool), (Collider2D, Collider2D)> previous = contacts;
            contacts = current;
            foreach (var pair in previous.Where(p => !current.ContainsKey(p.Key)))
            {
                Send(pair.Value, pair.Key.Item3, "Exit");
            }
            foreach (var pair in current)
            {
                Send(pair.Value, pair.Key.Item3, previous.ContainsKey(pair.Key) ? "Stay" : "Enter");
            }
        }

        private static bool Touching(Collider2D a, Collider2D b)
        {
            (Vector2 aMin, Vector2 aMax) = Bounds(a, ContactMargin);
            (Vector2 bMin, Vector2 bMax) = Bounds(b, 0);
            return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y;
        }

        // Along the shallower axis; the velocity into the other collider stops. True when pushed up
        // out of it, as a body resting on it is.
        private static bool PushOut(Rigidbody2D body, Collider2D own, Collider2D other)
        {
            (Vector2 aMin, Vector2 aMax) = Bounds(own, 0);
            (Vector2 bMin, Vector2 bMax) = Bounds(other, 0);
            float dx = Math.Min(aMax.x, bMax.x) - Math.Max(aMin.x, bMin.x);
            float dy = Math.Min(aMax.y, bMax.y) - Math.Max(aMin.y, bMin.y);
            if (dx <= 0 || dy <= 0)
            {
                return false;
            }
            Vector2 velocity = body.velocity;
            bool pushedUp = false;
            if (dx < dy)
            {
                float side = own.Center.x < other.Center.x ? -1 : 1;
                body.transform.position += new Vector3(side * dx, 0);
                velocity.x = velocity.x * side < 0 ? 0 : velocity.x;
            }
            else
            {
                float side = own.Center.y < other.Center.y ? -1 : 1;
                body.transform.position += new Vector3(0, side * dy);
                velocity.y = velocity.y * side < 0 ? 0 : velocity.y;
                pushedUp = side > 0;
            }
            body.velocity = velocity;
            return pushedUp;
        }

        // To every script on each side whose object is still in the scene and active.
        private static void Send((Collider2D a, Collider2D b) pair, bool trigger, string phase)
        {
            Deliver(pair.a, pair.b, trigger, phase);
            Deliver(pair.b, pair.a, trigger, phase);
        }

        private static void Deliver(Collider2D to, Collider2D other, bool trigger, string phase)
        {
            if (to.destroyed || !to.gameObject.inScene || !to.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (trigger)
                {
                    Engine.Send(script, "OnTrigger" + phase + "2D", other);
                }
                else
                {
                    Engine.Send(script, "OnCollision" + phase + "2D", new Collision2D(other));
                }
            }
        }
    }
}
