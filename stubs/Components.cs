// Stand-in for Unity's built-in components. They keep what the scripts set, so that it can be
// read: Rigidbody2D, Animator, AudioSource, AudioClip, Sprite, SpriteRenderer, Material,
// ParticleSystem, LineRenderer, Camera, CanvasGroup. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;

        public void SetFloat(string name, float value) => parameters[name] = value;

        public bool GetBool(string name) => GetFloat(name) != 0;

        public float GetFloat(string name) => parameters.GetValueOrDefault(name);
    }

    public class AudioClip : Object
    {
        public float length { get; }

        // A silent clip: a name and a length.
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        // The names of the clips played, in order, for the host to show.
        public static readonly List<string> Played = new List<string>();

        private float playingUntil;

        public float volume = 1f;

        public bool isPlaying => Time.unscaledTime < playingUntil;

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Played.Add(clip.name);
            playingUntil = System.Math.Max(playingUntil, Time.unscaledTime + clip.length);
        }
    }

    // A blank placeholder image with a name.
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Material material = new Material();
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class LineRenderer : Behaviour
    {
        private readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // A 1920 x 1080 screen that shows orthographicSize world units above and below its centre.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / 1080f;
            return transform.position + new Vector3((position.x - 960) * unitsPerPixel, (position.y - 540) * unitsPerPixel);
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
}
