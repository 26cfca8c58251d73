// Stand-in for Unity's player: the loaded scene, its build list, the player loop (a fixed frame
// of 1/60 s: Start, the physics step, Update, coroutines and invokes, tweens, LateUpdate, scene
// loading, end-of-frame destroys), and the host's hands: clicks, drags, keys, and setting a
// serialized field by name as a scene file does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        private const float FrameTime = 1f / 60f;
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int frame;
        }

        private class Repeat
        {
            public MonoBehaviour owner;
            public string method;
            public float next;
            public float rate;
        }

        // The build list: code that makes each scene's objects.
        public static readonly List<Action> Scenes = new List<Action>();

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<Repeat> repeats = new List<Repeat>();
        private static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static bool building;
        internal static int activeScene;
        private static AsyncOperation loading;

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed && g.activeInHierarchy);

        // Starts a scene afresh, as launching the player on it does.
        public static void LoadScene(int index)
        {
            Time.timeScale = 1f;
            Input.held.Clear();
            Input.pressed.Clear();
            loading = null;
            Load(index);
        }

        private static void Load(int index)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
            {
                Disable(g);
                MarkDestroyed(g);
            }
            routines.Clear();
            repeats.Clear();
            destroys.Clear();
            DOTween.active.Clear();
            Physics2D.Reset();
            activeScene = index;
            building = true;
            Scenes[index]();
            building = false;
            foreach (GameObject g in objects.Where(g => g.activeInHierarchy).ToList())
            {
                g.components.ForEach(Wake);
            }
        }

        internal static AsyncOperation LoadAsync(int index)
        {
            loading = new AsyncOperation { sceneIndex = index };
            return loading;
        }

        public static void Run(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        private static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += FrameTime;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started && s.enabled))
            {
                script.started = true;
                Send(script, "Start");
            }
            if (Time.timeScale > 0)
            {
                // Physics advances once per frame by the scaled frame time. Unity steps 2D physics
                // in fixed increments (0.02 s by default), zero or more times per frame.
                Physics2D.Step(Time.deltaTime);
            }
            Each("Update");
            foreach (Routine routine in routines.ToList())
            {
                if (routines.Contains(routine) && routine.frame < Time.frameCount && Time.time >= routine.resumeAt)
                {
                    Resume(routine);
                }
            }
            foreach (Repeat repeat in repeats.ToList().Where(r => Time.time >= r.next))
            {
                repeat.next += repeat.rate;
                Send(repeat.owner, repeat.method);
            }
            if (Time.deltaTime > 0)
            {
                DOTween.Step(Time.deltaTime);
            }
            Each("LateUpdate");
            if (loading != null)
            {
                // Progress climbs to 0.9 over three frames; the next frame swaps the scenes.
                AsyncOperation op = loading;
                if (op.progress < 0.9f)
                {
                    op.progress = Math.Min(0.9f, op.progress + 0.3f);
                }
                else
                {
                    loading = null;
                    Load(op.sceneIndex);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            foreach (var entry in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(entry);
                // Only GameObjects are destroyed. A component target becomes null through the
                // cast, so DestroyNow does nothing, whereas Unity's Destroy removes that
                // component.
                DestroyNow(entry.target as GameObject);
            }
            Input.pressed.Clear();
        }

        private static List<MonoBehaviour> Scripts() => Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.awoken).ToList();

        private static void Each(string message)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (!script.destroyed && script.started && script.enabled && script.gameObject.activeInHierarchy)
                {
                    Send(script, message);
                }
            }
        }

        // Calls a message method, public or private, declared on the script's class or a base.
        internal static void Send(Component target, string message, object argument = null)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(message, Members);
                }
                messages[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        // Puts an object and its children in the scene; made after the scene is built, they wake at once.
        internal static void Register(GameObject g)
        {
            Add(g);
            if (!building && g.activeInHierarchy)
            {
                WakeTree(g);
            }
        }

        private static void Add(GameObject g)
        {
            g.inScene = true;
            objects.Add(g);
            g.transform.children.ForEach(c => Add(c.gameObject));
        }

        internal static void Wake(Component component)
        {
            if (!building && component is MonoBehaviour script && !script.awoken)
            {
                script.awoken = true;
                // Only Awake is sent. Activating an object again through ActiveChanged and
                // WakeTree sends nothing to scripts already awoken. Unity sends OnEnable after
                // Awake and again on each reactivation.
                Send(script, "Awake");
            }
        }

        private static void WakeTree(GameObject g)
        {
            g.components.ForEach(Wake);
            foreach (Transform child in g.transform.children.Where(c => c.gameObject.activeSelf))
            {
                WakeTree(child.gameObject);
            }
        }

        internal static void ActiveChanged(GameObject g, bool wasActive)
        {
            if (!g.inScene || g.destroyed || wasActive == g.activeInHierarchy)
            {
                return;
            }
            if (wasActive)
            {
                Disable(g, true);
            }
            else
            {
                WakeTree(g);
            }
        }

        // OnDisable for the scripts of an object and its children that were running.
        private static void Disable(GameObject g, bool ignoreOwnFlag = false)
        {
            if (!ignoreOwnFlag && !g.activeSelf)
            {
                return;
            }
            foreach (MonoBehaviour script in g.components.OfType<MonoBehaviour>().Where(s => s.awoken && s.enabled))
            {
                routines.RemoveAll(r => r.owner == script);
                Send(script, "OnDisable");
            }
            foreach (Transform child in g.transform.children.ToList())
            {
                Disable(child.gameObject);
            }
        }

        internal static void Destroy(Object target, float delay) => destroys.Add((target, Time.time + delay));

        private static void DestroyNow(GameObject g)
        {
            if (g == null || g.destroyed)
            {
                return;
            }
            if (g.activeInHierarchy)
            {
                Disable(g);
            }
            g.transform.SetParent(null, false);
            MarkDestroyed(g);
        }

        private static void MarkDestroyed(GameObject g)
        {
            // No OnDestroy message is sent to the scripts here, unlike Unity, which sends
            // OnDestroy to each awoken script of a destroyed object and its children.
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            objects.Remove(g);
            routines.RemoveAll(r => r.owner.gameObject == g);
            repeats.RemoveAll(r => r.owner.gameObject == g);
            g.transform.children.ForEach(c => MarkDestroyed(c.gameObject));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
            // The Coroutine returned is a new, empty object that is not linked to the routine.
            return new Coroutine();
        }

        // Runs to the next yield: null waits a frame, WaitForSeconds waits in scaled time.
        private static void Resume(Routine routine)
        {
            bool more;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = Time.frameCount;
            // Any yielded value other than WaitForSeconds waits exactly one frame, including a
            // Coroutine or WaitForEndOfFrame. Unity would wait for the nested coroutine to end, or
            // for the end of the frame.
            routine.resumeAt = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate) =>
            repeats.Add(new Repeat { owner = owner, method = method, next = Time.time + time, rate = rate });

        // An unregistered copy of the hierarchy, its components' fields copied, and references
        // inside the hierarchy pointed at the copies.
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (Component component in map.Values.OfType<Component>())
            {
                foreach (FieldInfo field in Fields(component.GetType()))
                {
                    if (field.GetValue(component) is Object reference && map.TryGetValue(reference, out Object mapped))
                    {
                        field.SetValue(component, mapped);
                    }
                }
            }
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, false) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType());
                foreach (FieldInfo field in Fields(component.GetType()))
                {
                    // Each field is copied as it stands, private and non-serialized ones included,
                    // so a list or array ends up shared by the original and the copy. Unity's
                    // Instantiate copies serialized fields and gives the copy lists of its own.
                    field.SetValue(clone, field.GetValue(component));
                }
                if (clone is Behaviour behaviour)
                {
                    behaviour.enabled = ((Behaviour)component).enabled;
                }
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(Members))
                {
                    yield return field;
                }
            }
        }

        // Keeps a prefab out of the scene: no messages, not found, not collided; Instantiate copies it in.
        public static GameObject Prefab(GameObject g)
        {
            objects.Remove(g);
            g.inScene = false;
            g.transform.children.ForEach(c => Prefab(c.gameObject));
            return g;
        }

        // Sets a field, public or private, as the inspector does; returns the target for chaining.
        public static T Set<T>(this T target, string field, object value)
        {
            FieldInfo info = null;
            for (Type t = target.GetType(); info == null && t != null; t = t.BaseType)
            {
                info = t.GetField(field, Members);
            }
            if (info == null)
            {
                throw new ArgumentException(target.GetType().Name + " has no field " + field);
            }
            info.SetValue(target, value is IConvertible && info.FieldType.IsPrimitive ? Convert.ChangeType(value, info.FieldType) : value);
            return target;
        }

        // A click, as the EventSystem gives one to an active, enabled button.
        public static bool Click(Button button)
        {
            // The button's interactable state is not checked, nor whether anything covers it,
            // though Unity's event system and Button do weigh both.
            if (!button || !button.enabled || !button.gameObject.activeInHierarchy)
            {
                return false;
            }
            button.onClick.Invoke();
            return true;
        }

        public static void Key(KeyCode key, bool down)
        {
            if (down && Input.held.Add(key))
            {
                Input.pressed.Add(key);
            }
            if (!down)
            {
                Input.held.Remove(key);
            }
        }

        // A pointer dragged on an object to a screen position.
        public static bool Drag(GameObject item, Vector2 position)
        {
            if (!item || !item.activeInHierarchy)
            {
                return false;
            }
            Input.mousePosition = position;
            PointerEventData data = new PointerEventData { pointerDrag = item, position = position };
            // Only handlers on the dragged object itself get OnDrag, and no begin-drag message
            // comes first. Unity sends OnBeginDrag before the first drag and looks up the parents
            // for a handler.
            item.components.OfType<IDragHandler>().ToList().ForEach(h => h.OnDrag(data));
            return true;
        }

        public static void EndDrag(GameObject item)
        {
            PointerEventData data = new PointerEventData { pointerDrag = item, position = Input.mousePosition };
            if (item)
            {
                item.components.OfType<IEndDragHandler>().ToList().ForEach(h => h.OnEndDrag(data));
            }
        }

        // Dragged onto another object and let go: OnDrag, OnDrop on the target, then OnEndDrag.
        public static bool Drop(GameObject item, GameObject target)
        {
            if (!target || !target.activeInHierarchy || !Drag(item, target.transform.position))
            {
                return false;
            }
            PointerEventData data = new PointerEventData { pointerDrag = item, position = Input.mousePosition };
            target.components.OfType<IDropHandler>().ToList().ForEach(h => h.OnDrop(data));
            EndDrag(item);
            return true;
        }
    }
}
