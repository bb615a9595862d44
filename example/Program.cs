/*
 * Drives the game from standard input. Main registers the scenes and loads the splash screen. It
 * then passes each typed line through Run and calls PrintScreen after it. Run turns a command into
 * input, frames or pointer events through Engine and Input, using Pair to resolve touch targets
 * and Show to describe one object. PrintScreen compares against the scene, position and texts it
 * printed last, kept in static fields, so each call prints only what differs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: builds the scenes and plays the game from one typed command a line. After each
// command the screen is the active scene and the hero's position, when they changed, each sound
// that played and every shown text that changed.
public static class Program
{
    /// <summary>
    /// The last printed scene name and player position, both empty before the first print.
    /// </summary>
    static string scene = "", position = "";
    /// <summary>
    /// Each active Text and the string it held at the last print.
    /// </summary>
    static Dictionary<Text, string> shown = new Dictionary<Text, string>();

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("SplashScreen");
        // The splash scene gets one frame before the first screen is printed.
        Engine.RunFrame();
        PrintScreen();

        string line;
        // Reading stops on a quit request, at end of input, or on a line that is "quit" once
        // trimmed.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Splitting at most once keeps the argument whole, spaces included. "touch Player
            // Coin" gives the command "touch" and the argument "Player Coin".
            string[] words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1] : "";
            try
            {
                Run(words[0], argument);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is NullReferenceException)
            {
                // Bad numbers, unknown names and unknown commands surface as these three exception
                // kinds and echo the line after "?". The screen is still printed afterwards; any
                // other exception ends the program.
                Console.WriteLine("? " + line + " (" + e.Message + ")");
            }
            PrintScreen();
        }
    }

    static void Run(string command, string argument)
    {
        var player = PlayerBehaviour.instance != null ? PlayerBehaviour.instance.gameObject : null;
        switch (command)
        {
            case "frames":
                // int.Parse reads the count; zero or a negative count runs no frame.
                for (int i = int.Parse(argument); i > 0; i--) Engine.RunFrame();
                break;
            case "hold":
                // The last space splits the axis name from its value, so names may hold spaces:
                // "hold Horizontal 1" sets axis Horizontal to 1.
                int space = argument.LastIndexOf(' ');
                Input.SetAxis(argument.Substring(0, space), float.Parse(argument.Substring(space + 1), CultureInfo.InvariantCulture));
                break;
            case "press":
                Input.PressButton(argument);
                // Press and key each run one frame after setting the input. hold runs none, so its
                // effect needs a following frames command.
                Engine.RunFrame();
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(argument));
                Engine.RunFrame();
                break;
            case "touch":
            case "leave":
                // With no PlayerBehaviour instance, player is null and a one-name touch has a null
                // first object.
                var pair = Pair(argument, player);
                Engine.Touch(pair[0], pair[1], command == "touch");
                break;
            case "click":
                // GameObject.Find returns null for an unknown name, so a missing button ends in a
                // NullReferenceException that Main catches.
                Engine.Click(GameObject.Find(argument).GetComponent<Button>());
                break;
            case "hover":
            case "unhover":
                Engine.Pointer(GameObject.Find(argument), command == "hover");
                break;
            case "select":
                // select reports a missing object as an ArgumentException instead.
                Engine.Select(GameObject.Find(argument) ?? throw new ArgumentException("no " + argument));
                break;
            case "drag":
                string[] parts = argument.Split(' ');
                // The last four words are two points as x y pairs, and the rest is the object's
                // name. "drag Slot3 0 0 10 5" drags Slot3 from (0, 0) to (10, 5).
                var points = Array.ConvertAll(parts[^4..], p => float.Parse(p, CultureInfo.InvariantCulture));
                Engine.Drag(GameObject.Find(string.Join(" ", parts[..^4])), new Vector2(points[0], points[1]), new Vector2(points[2], points[3]));
                break;
            case "show":
                // show looks its object up through Engine.Find rather than GameObject.Find.
                Console.WriteLine(Show(Engine.Find(argument)));
                break;
            default:
                throw new FormatException("unknown command");
        }
    }

    // One name is what the player touches; two are an object and what it touches. Names may
    // hold spaces.
    static GameObject[] Pair(string argument, GameObject player)
    {
        var pair = new[] { player, GameObject.Find(argument) };
        // The whole argument is tried first as one name. While no target is found, each space in
        // turn is tried as the split, and the pair is taken when the left part names an object.
        // For "Player Coin", if nothing has that full name, the split at 6 gives Player and Coin.
        // If no split works, the pair keeps the player and a null target.
        for (int i = argument.IndexOf(' '); pair[1] == null && i > 0; i = argument.IndexOf(' ', i + 1))
        {
            var first = GameObject.Find(argument.Substring(0, i));
            if (first != null) pair = new[] { first, GameObject.Find(argument.Substring(i + 1)) };
        }
        return pair;
    }

    // What the screen shows of one object: only the kinds that it has.
    static string Show(GameObject go)
    {
        // Every description starts with the name, active state and world position; each listed
        // component kind then adds one item.
        var shows = new List<string> { go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + go.transform.position };
        if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject == go) shows.Add("selected");
        foreach (var c in go.GetComponents<Component>())
            switch (c)
            {
                // SpriteRenderer must come before Renderer: a switch takes the first matching
                // case, and SpriteRenderer is a Renderer.
                case SpriteRenderer renderer:
                    shows.Add("sprite " + (renderer.sprite == null ? "none" : renderer.sprite.name) + (renderer.enabled ? "" : " (hidden)"));
                    break;
                case Renderer renderer:
                    shows.Add(renderer.enabled ? "shown" : "hidden");
                    break;
                case Image image:
                    shows.Add("image " + (image.sprite == null ? "none" : image.sprite.name));
                    break;
                case Animator animator:
                    var set = new List<string>();
                    foreach (var parameter in animator.parameters)
                        if (parameter.Value != 0f) set.Add(parameter.Key + " " + Number(parameter.Value));
                    shows.Add("state " + animator.currentState + (set.Count > 0 ? " (" + string.Join(", ", set) + ")" : ""));
                    break;
                case ParticleSystem particles:
                    shows.Add(particles.isPlaying ? "particles playing" : "particles stopped");
                    break;
                case CanvasGroup group:
                    shows.Add("alpha " + Number(group.alpha));
                    break;
                case Slider slider:
                    shows.Add("value " + Number(slider.value) + "/" + Number(slider.maxValue));
                    break;
                case Rigidbody2D body:
                    // Cast to Vector3 so velocity prints in the same format as the position.
                    shows.Add("velocity " + (Vector3)body.velocity);
                    break;
                case Button button:
                    shows.Add(button.interactable ? "interactable" : "not interactable");
                    break;
            }
        return string.Join(", ", shows);
    }

    /// <summary>
    /// Up to two decimals, no trailing zeros, always with a dot: 2 prints "2", 0.5 prints "0.5",
    /// 1.236 prints "1.24".
    /// </summary>
    static string Number(float value) { return value.ToString("0.##", CultureInfo.InvariantCulture); }

    static void PrintScreen()
    {
        string active = SceneManager.GetActiveScene().name;
        if (active != scene) Console.WriteLine("== " + (scene = active));
        string now = PlayerBehaviour.instance == null ? "" : PlayerBehaviour.instance.transform.position.ToString();
        // position is updated even when the player is gone. A player who reappears at the old spot
        // is therefore printed again.
        if (now != position && (position = now) != "") Console.WriteLine("Player at " + now);
        foreach (var clip in AudioSource.played) Console.WriteLine("sound: " + clip.name);
        // Clearing after printing makes each played sound appear once.
        AudioSource.played.Clear();

        var texts = new Dictionary<Text, string>();
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            // Inactive texts are skipped and left out of the new map. A text that is hidden and
            // shown again therefore prints again, even if unchanged.
            if (!text.IsActive()) continue;
            string before;
            if (!shown.TryGetValue(text, out before) || before != text.text)
                Console.WriteLine(text.name + ": " + text.text.Replace("\n", " / "));
            texts[text] = text.text;
        }
        shown = texts;
    }
}
