// Stand-in for the Unity packages the scripts use: UnityEngine.SceneManagement, TextMeshPro
// (TMPro) and Cinemachine. Scenes are built by code from Engine.Scenes, not loaded from files.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };

        // Progress climbs to 0.9 over a few frames, then the old scene goes and the new one is built.
        // An index outside the build list logs an error and gives no operation.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.Scenes.Count)
            {
                System.Console.WriteLine("Error: no scene at build index " + sceneBuildIndex + "; the build list has " + Engine.Scenes.Count);
                return null;
            }
            return Engine.LoadAsync(sceneBuildIndex);
        }
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }

    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
        public int caretPosition;
        public TMP_InputValidator inputValidator;

        // Typed characters; a validator owns the text and the caret, and rejects with char 0.
        public void Append(string input)
        {
            foreach (char ch in input)
            {
                if (inputValidator == null)
                {
                    text = text.Insert(caretPosition++, ch.ToString());
                    continue;
                }
                string edited = text;
                int pos = caretPosition;
                if (inputValidator.Validate(ref edited, ref pos, ch) != 0)
                {
                    text = edited;
                    caretPosition = pos;
                }
            }
        }
    }
}

namespace Cinemachine
{
    using UnityEngine;

    public class CinemachineVirtualCamera : Behaviour
    {
        // The live camera is the one with the highest priority.
        public int Priority = 10;
    }
}
