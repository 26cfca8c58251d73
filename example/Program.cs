// The start: plays the game's scenes (Scenes.cs) on the engine stand-in from typed commands,
// one a line, and prints what the scripts logged, the sounds played and a status line.
using System;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        // Must run before LoadScene so the engine has scenes to load. Calling it again adds
        // nothing, because Register only fills an empty list.
        Scenes.Register();
        // Subscribed once, before any scene loads, so the line prints for every polarity broadcast
        // in every scene loaded later.
        EventBroker.OnInvertPolarity += state => Console.WriteLine("polarity: " + state);
        Engine.LoadScene(1);
        Engine.Run();
        // The first print fills seen and things, so each later print reports only what differs
        // from the one before.
        PrintScreen();
        Console.WriteLine(Play.Status());
        // The loop ends when ReadLine returns null at the end of input. Each command is followed
        // by the screen changes, the sounds it caused and the status line.
        for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
        {
            Play.Do(line);
            PrintScreen();
            // AudioSource.Played collects sound names across frames. Distinct lists a sound played
            // on several frames once, and Clear makes the next command report only its own sounds.
            if (AudioSource.Played.Count > 0)
            {
                Console.WriteLine("sounds: " + string.Join(", ", AudioSource.Played.Distinct()));
                AudioSource.Played.Clear();
            }
            Console.WriteLine(Play.Status());
        }
    }

    /// <summary>
    /// The last line built for each text, canvas panel and virtual camera, keyed by the object
    /// itself. A line prints only when it differs from the one stored here.
    /// </summary>
    private static readonly Dictionary<Object, string> seen = new Dictionary<Object, string>();
    /// <summary>
    /// The level objects with a collider found by the last print, and the canvas they were found
    /// with. A different canvas object means a new scene was loaded.
    /// </summary>
    private static List<GameObject> things = new List<GameObject>();
    private static Transform thingsCanvas;

    // What changed on the screen: texts, the canvas's panels shown or hidden, and the things of
    // the level that went (picked up, killed or destroyed).
    private static void PrintScreen()
    {
        Transform canvas = GameObject.Find("Canvas")?.transform;
        // Names ending in "(Clone)", the suffix Unity gives instantiated copies such as bullets,
        // are left out. Distinct keeps an object with two colliders, like the robot or the
        // suspended ball, only once.
        List<GameObject> now = Object.FindObjectsOfType<Collider2D>().Select(c => c.gameObject).Where(g => !g.name.EndsWith("(Clone)")).Distinct().ToList();
        // Gone objects are reported only while the canvas is the same object as last time. After a
        // scene load, the whole old list would otherwise be reported as gone.
        foreach (GameObject gone in canvas == thingsCanvas ? things.Except(now) : Enumerable.Empty<GameObject>())
        {
            Console.WriteLine(gone.name + " gone");
        }
        (things, thingsCanvas) = (now, canvas);
        // Each entry is cast to Object so that texts and views share one tuple type and can be
        // concatenated.
        var texts = Object.FindObjectsOfType<Text>().Select(t => ((Object)t, t.name + ": " + t.text))
            .Concat(Object.FindObjectsOfType<TextMeshProUGUI>().Select(t => ((Object)t, t.name + ": " + t.text)));
        // With no canvas the range is empty, so canvas.GetChild is never reached on null.
        var views = Enumerable.Range(0, canvas?.childCount ?? 0).Select(i => canvas.GetChild(i).gameObject)
            .Select(g => ((Object)g, g.name + (g.activeSelf ? " shown" : " hidden")))
            .Concat(Object.FindObjectsOfType<CinemachineVirtualCamera>().Select(c => ((Object)c, c.name + " priority " + c.Priority)));
        foreach ((Object item, string look) in texts.Concat(views))
        {
            bool known = seen.TryGetValue(item, out string before);
            // A known item prints when its line changed. A first-seen item prints only if it is a
            // text component with non-empty text; panels are GameObjects, and camera priorities
            // are recorded silently. For example, a new Lives label reading "3" prints "Lives: 3",
            // while an empty Message label records "Message: " and prints once text arrives.
            if (known ? before != look : item is Behaviour && !(item is CinemachineVirtualCamera) && !look.EndsWith(": "))
            {
                Console.WriteLine(look);
            }
            // Stored even when not printed, so the next change is measured from it.
            seen[item] = look;
        }
    }
}

// The player's hands: the joystick, buttons, drags and keys.
public static class Play
{
    private const string Usage = "commands: right|left|up|down N, wait N, press BUTTON, drag ITEM SLOT, key KEY N, type FIELD TEXT";

    /// <summary>
    /// Splits on spaces and drops empty entries, so repeated spaces are fine. Only the second and
    /// third words are used, so type takes a one-word text. A missing argument becomes "", which
    /// Frames and the name lookups reject with a message. A blank line gives no words and does
    /// nothing.
    /// </summary>
    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string first = words.Length > 1 ? words[1] : "";
        string second = words.Length > 2 ? words[2] : "";
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "right":
                Stick(new Vector2(1, 0), first);
                break;
            case "left":
                Stick(new Vector2(-1, 0), first);
                break;
            case "up":
                Stick(new Vector2(0, 1), first);
                break;
            case "down":
                Stick(new Vector2(0, -1), first);
                break;
            case "wait":
                Engine.Run(Frames(first));
                break;
            case "press":
                Press(first);
                break;
            case "drag":
                Drag(first, second);
                break;
            case "key":
                Key(first, second);
                break;
            case "type":
                TMP_InputField field = Object.FindObjectsOfType<TMP_InputField>().FirstOrDefault(f => f.name == first);
                field?.Append(second);
                // Prints the field's text after the append, so it shows what the field's validator
                // kept.
                Console.WriteLine(field == null ? "no field named " + first : first + ": " + field.text);
                break;
            default:
                Console.WriteLine("unknown command " + words[0] + "; " + Usage);
                break;
        }
    }

    // A number of frames, or 0 with a line that says what is wrong.
    private static int Frames(string word)
    {
        // Zero and negative counts are refused along with non-numbers.
        if (int.TryParse(word, out int frames) && frames > 0)
        {
            return frames;
        }
        Console.WriteLine("'" + word + "' is not a number of frames");
        return 0;
    }

    private static void Stick(Vector2 direction, string word)
    {
        Joystick joystick = Object.FindObjectOfType<Joystick>();
        // Parsed before the joystick check, so a bad count is reported even in a scene without a
        // joystick.
        int frames = Frames(word);
        if (joystick == null)
        {
            Console.WriteLine("no joystick in this scene");
            return;
        }
        if (frames > 0)
        {
            // Drags the handle one full radius from its position in the given direction, holds it
            // for the frames, then releases it. For example, "right 10" with the joystick at (150,
            // 150) drags to (150 + radius, 150) for 10 frames.
            Engine.Drag(joystick.gameObject, (Vector2)joystick.transform.position + direction * joystick.radius);
            Engine.Run(frames);
            Engine.EndDrag(joystick.gameObject);
        }
    }

    private static void Press(string name)
    {
        Button[] buttons = Object.FindObjectsOfType<Button>();
        Button button = buttons.FirstOrDefault(b => b.name == name);
        if (button == null)
        {
            // Each name is listed once, since some repeat, such as the two closeWin buttons. With
            // a repeated name, the first button found is the one pressed.
            Console.WriteLine("no button " + name + "; buttons: " + string.Join(" ", buttons.Select(b => b.name).Distinct()));
            return;
        }
        if (!Engine.Click(button))
        {
            Console.WriteLine(name + " can't be pressed now");
        }
        // The engine runs after the click whether or not the click was accepted.
        Engine.Run();
    }

    private static void Drag(string itemName, string slotName)
    {
        // Level 3 gives each part and its slot the same name, so the component type, not the name,
        // tells the item from the slot.
        DragHandler item = Object.FindObjectsOfType<DragHandler>().FirstOrDefault(d => d.name == itemName);
        DropHandler slot = Object.FindObjectsOfType<DropHandler>().FirstOrDefault(d => d.name == slotName);
        if (item == null || slot == null)
        {
            Console.WriteLine(item == null ? "nothing to drag named " + itemName : "no slot named " + slotName);
            return;
        }
        Engine.Drop(item.gameObject, slot.gameObject);
        Engine.Run();
    }

    private static void Key(string keyName, string word)
    {
        // The key name is matched without regard to case.
        if (!Enum.TryParse(keyName, true, out KeyCode key))
        {
            Console.WriteLine("unknown key " + keyName + "; keys: " + string.Join(" ", Enum.GetNames<KeyCode>()));
            return;
        }
        int frames = Frames(word);
        if (frames > 0)
        {
            // The key is held down for the frames and then released, as the joystick is in Stick.
            Engine.Key(key, true);
            Engine.Run(frames);
            Engine.Key(key, false);
        }
    }

    public static string Status()
    {
        string status = "scene " + SceneManager.GetActiveScene().buildIndex;
        // Home has no object tagged Player, so there the line shows only the scene and the time
        // scale. With a player, it expects the components and the HealthBar and Bullets objects
        // that Scenes.Kit builds.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            PlayerState state = player.GetComponent<PlayerState>();
            MagnetJacketBehaviour jacket = player.GetComponentInChildren<MagnetJacketBehaviour>();
            status += " | player " + (Vector2)player.transform.position + " on ground " + player.GetComponent<PlayerMovements>().isOnGround
                + " | " + state.PlayerInteractionState + " " + state.PlayerMagneticstate
                + " | health " + GameObject.Find("HealthBar").GetComponent<Image>().fillAmount.ToString("F2")
                + " lives " + player.GetComponent<PlayerHealthManager>().PlayerLifeCount
                + " | jackets " + jacket.JacketCount + " value " + jacket.JacketMagnetisationValue.ToString("F2")
                + " | bullets " + GameObject.Find("Bullets").GetComponent<Text>().text;
        }
        return status + " | time scale " + Time.timeScale;
    }
}
