/*
 * Helpers shared by all the test classes, which import them with using static Play. Start points
 * the house-ads list at a local moregames folder, resets the engine, applies the test's saved
 * values, then builds and loads the scene and runs one frame. The other helpers wrap taps, keys
 * and waits, and query the engine log, the rendered screen text and the scene objects.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as host/ does, after setting the saved progress (or the settings), and plays a
// person's taps.
static class Play
{
    public static void Start(string scene = "Menu", Action saved = null)
    {
        // Builds a file URI ending in a slash, so games.xml and the image names resolve inside
        // that folder.
        string ads = new Uri(Path.Combine(AppContext.BaseDirectory, "moregames") + "/").AbsoluteUri;
        JAds.xmlUrl = ads + "games.xml";
        JAds.imagePathUrl = ads;
        Engine.Reset();
        // The saved values run after Reset, so they are not wiped, and before Build and LoadScene,
        // so the scene reads them.
        saved?.Invoke();
        SceneLayouts.Register();
        // These static counters on Menu outlive a scene, so every test starts them at 0.
        Menu.adsCount = 0;
        Menu.doubleCoins = 0;
        Engine.Build(SceneLayouts.Services);
        Engine.LoadScene(scene);
        Engine.Step();
    }

    // A level of the Game scene, its help page already seen.
    public static void Level(int level, int player = 1)
    {
        Start("Game", () => { GameData.SetLevel(level); GameData.SetCurrentPlayerNo(player); PlayerPrefs.SetInt("HelpShowed", 1); });
    }

    public static void Call(string obj, string method, object arg = null) { GameObject.Find(obj).SendMessage(method, arg); }
    public static void Click(string obj) { Engine.Click(obj); }
    public static void Key(KeyCode key) { Engine.PressKey(key); Engine.Step(); }
    public static void Wait(float seconds) { Engine.Wait(seconds); }
    /// <summary>
    /// Counts engine log lines that contain the text as a substring. Logged only asks for at least
    /// one.
    /// </summary>
    public static int Count(string text) { return Engine.log.FindAll(l => l.Contains(text)).Count; }
    public static bool Logged(string text) { return Count(text) > 0; }
    /// <summary>
    /// Matches whole trimmed lines of the rendered screen, so Shown("Coins: 12") is false when the
    /// screen says "Coins: 120".
    /// </summary>
    public static bool Shown(string line) { return Array.IndexOf(Engine.Show().Split('\n', StringSplitOptions.TrimEntries), line) >= 0; }
    public static bool Active(string obj) { return GameObject.Find(obj); }
    public static Vector3 At(string obj) { return GameObject.Find(obj).transform.localPosition; }
    public static float Scale(string obj) { return GameObject.Find(obj).transform.localScale.x; }
    public static T Get<T>(string obj) { return GameObject.Find(obj).GetComponent<T>(); }
}
