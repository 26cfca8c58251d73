// Stand-in for Unity's Time, Input, Debug, WaitForSeconds, AsyncOperation, Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        // Scaled: at a timeScale of 0 they stand still.
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        internal static float unscaledTime;
        internal static int frameCount;
    }

    public enum KeyCode
    {
        Space,
        UpArrow,
        LeftArrow,
        RightArrow
    }

    // The host presses and releases keys (Engine.Key) and sets the pointer (Engine.Drag).
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        // True only on the frame the key went down.
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        internal int sceneIndex;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    // Serves the files under the Resources folders that the build copies beside the program.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            return file == null || typeof(T) != typeof(TextAsset) ? null : new TextAsset(File.ReadAllText(file)) as T;
        }
    }
}
