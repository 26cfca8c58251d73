/*
 * Helpers that play the scenes for the tests. Load registers the scene list, loads the given build
 * index and runs a frame. Do hands each command string to Play.Do in turn, and Seconds and MoveTo
 * advance the player loop. The properties look up the tagged player, its scripts and the named UI
 * objects again on every read, so after a reload they reach the new objects; with no live object
 * tagged Player, those built on Player throw.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes through the player loop with a player's input.
internal static class Game
{
    public static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    public static Rigidbody2D Body => Player.GetComponent<Rigidbody2D>();
    public static Vector3 Position => Player.transform.position;
    public static PlayerState State => Object.FindObjectOfType<PlayerState>();
    public static PlayerHealthManager Health => Object.FindObjectOfType<PlayerHealthManager>();
    public static MagnetJacketBehaviour Jacket => Object.FindObjectOfType<MagnetJacketBehaviour>();
    /// <summary>
    /// Skips the first character of the Bullets text and parses the rest as an int, which throws if
    /// the rest is not a number.
    /// </summary>
    public static int Bullets => int.Parse(Text("Bullets").Substring(1));
    public static float HealthBar => Find("HealthBar").GetComponent<Image>().fillAmount;

    public static void Load(int scene)
    {
        Scenes.Register();
        Engine.LoadScene(scene);
        Engine.Run();
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Play.Do(command);
        }
    }

    /// <summary>
    /// Sixty frames a second: 1.5 seconds runs 90 frames, and the cast drops any fraction, so 0.01
    /// seconds runs none.
    /// </summary>
    public static void Seconds(float seconds) => Engine.Run((int)(seconds * 60));

    // Puts the player there and runs a frame.
    public static void MoveTo(float x, float y = 1)
    {
        Player.transform.position = new Vector3(x, y);
        Engine.Run();
    }

    public static GameObject Find(string name) => GameObject.Find(name);

    public static string Text(string name) => Find(name).GetComponent<Text>().text;

    public static void Magnetise(int jackets)
    {
        Jacket.JacketCount = jackets;
        Jacket.JacketMagnetisationValue = 1;
        Do("press magnetise");
    }

    // Ammunition and the gun: level 1's, or level 3's.
    public static void Arm(int scene)
    {
        MoveTo(scene == 1 ? 8 : -2);
        MoveTo(scene == 1 ? 9 : -3);
    }
}
