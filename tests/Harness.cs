using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as host/ does, and plays a person's taps.
static class Play
{
    public static void Start(string scene = "Menu")
    {
        Engine.Reset();
        SceneLayouts.Register();
        string ads = new Uri(Path.Combine(AppContext.BaseDirectory, "moregames") + "/").AbsoluteUri;
        JAds.xmlUrl = ads + "games.xml";
        JAds.imagePathUrl = ads;
        Menu.adsCount = 0;
        Menu.doubleCoins = 0;
        Engine.Build(SceneLayouts.Services);
        Engine.LoadScene(scene);
    }

    public static void Call(string obj, string method, object arg = null) { GameObject.Find(obj).SendMessage(method, arg); }
    public static void Wait(float seconds) { Engine.Wait(seconds); }
    public static bool Logged(string text) { return Engine.log.Exists(l => l.Contains(text)); }
    public static bool Shown(string line) { return Engine.Show().Contains(line); }
}
