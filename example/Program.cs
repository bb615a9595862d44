using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: builds the scenes and plays the game from one typed command a line. After each
// command the screen is the active scene and the hero's position, when they changed, and every
// shown text that changed.
public static class Program
{
    static string scene = "", position = "";
    static Dictionary<Text, string> shown = new Dictionary<Text, string>();

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("SplashScreen");
        Engine.RunFrame();
        PrintScreen();

        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1] : "";
            try
            {
                Run(words[0], argument);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is NullReferenceException)
            {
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
                for (int i = int.Parse(argument); i > 0; i--) Engine.RunFrame();
                break;
            case "hold":
                int space = argument.LastIndexOf(' ');
                Input.SetAxis(argument.Substring(0, space), float.Parse(argument.Substring(space + 1), CultureInfo.InvariantCulture));
                break;
            case "press":
                Input.PressButton(argument);
                Engine.RunFrame();
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(argument));
                Engine.RunFrame();
                break;
            case "touch":
            case "leave":
                Engine.Touch(player, GameObject.Find(argument), command == "touch");
                break;
            case "click":
                Engine.Click(GameObject.Find(argument).GetComponent<Button>());
                break;
            default:
                throw new FormatException("unknown command");
        }
    }

    static void PrintScreen()
    {
        string active = SceneManager.GetActiveScene().name;
        if (active != scene) Console.WriteLine("== " + (scene = active));
        string now = PlayerBehaviour.instance == null ? "" : PlayerBehaviour.instance.transform.position.ToString();
        if (now != position && (position = now) != "") Console.WriteLine("Player at " + now);

        var texts = new Dictionary<Text, string>();
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (!text.IsActive()) continue;
            string before;
            if (!shown.TryGetValue(text, out before) || before != text.text)
                Console.WriteLine(text.name + ": " + text.text.Replace("\n", " / "));
            texts[text] = text.text;
        }
        shown = texts;
    }
}
