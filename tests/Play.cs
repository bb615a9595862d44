/*
 * Sets up each test's run: the constructor resets the game's shared statics, points saving at a
 * new temp folder and loads the first scene. The static helpers then run frames, presses, touches
 * and clicks, and read back the scene, texts, sound, quests and items. Because all of this state
 * is static, each test needs its own Play, and tests must not run in parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes through the engine stand-in's host hooks, with its own save folder,
// and leaves the stand-in as it found it. A script's exception fails the test.
public sealed class Play : IDisposable
{
    /// <summary>
    /// Field initializers run before the constructor body, so dataPath holds the path in use before
    /// this Play replaces it, and Dispose puts that path back.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName, dataPath = Application.persistentDataPath;

    public Play(string scene)
    {
        Scenes.Register();
        Application.persistentDataPath = folder;
        SaveLoadManager.saveSlot = new GameState();
        // Statics outlive a test, so the waypoint, the fade flag and the save slot are reset
        // before the scene loads.
        PlayerBehaviour.previousWaypoint = 0;
        FadingScript.startFade = false;
        Load(scene);
    }

    public string SaveFile { get { return Path.Combine(folder, "save.sv"); } }
    public static string Scene { get { return SceneManager.GetActiveScene().name; } }
    public static PlayerData Player { get { return PlayerBehaviour.instance.playerData; } }
    public static string Sound { get { return AudioManager.sfx.lastPlayed.name; } }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // The switch happens at the end of a frame, so three frames let the new scene start before
        // the caller checks it.
        Frames(3);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.RunFrame();
    }

    public static void Press(string button)
    {
        // The press lasts only for the one frame run here.
        Input.PressButton(button);
        Engine.RunFrame();
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }
    public static T Find<T>(string name) { return Find(name).GetComponent<T>(); }
    public static string Text(string name) { return Find<Text>(name).text; }
    public static void Click(string name) { Engine.Click(Find<Button>(name)); }
    public static void Touch(string name, bool enter = true) { Engine.Touch(PlayerBehaviour.instance.gameObject, Find(name), enter); }
    public static Quest Quest(string name) { return QuestManager.instance.GetQuest(name); }
    public static int Items(string name) { return ItemManager.instance.imData.currentItems.GetValueOrDefault(name); }

    // Talks to an NPC and reads its lines until the text box closes.
    public static List<string> Talk(string npc)
    {
        var lines = new List<string>();
        Touch(npc);
        Press("Submit");
        // Capped at 10 lines so that a dialogue that never closes cannot hang the test; one frame
        // runs before each line is read.
        for (int i = 0; i < 10 && PlayerUIManager.instance.GetTextBoxActive(); i++)
        {
            Frames(1);
            lines.Add(Text("Dialogue"));
            Press("Jump");
        }
        // Leaving afterwards makes the next Touch on this NPC a fresh entry.
        Touch(npc, false);
        return lines;
    }

    public void Dispose()
    {
        // The exception is read before Reset and asserted last, so cleanup always runs, even when
        // the test fails here.
        var error = Engine.lastException;
        Engine.Reset();
        Application.persistentDataPath = dataPath;
        Directory.Delete(folder, true);
        Assert.Null(error);
    }
}
