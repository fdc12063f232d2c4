// The start: plays the engine's part. It registers the scene layouts, creates the persistent
// services, points the house ads at stubs/moregames/ on this machine, loads the Menu scene, and then
// reads typed commands, one a line, until the input ends or the game quits (see README.md).
using System;
using System.IO;
using UnityEngine;

class Program
{
    static void Main()
    {
        SceneLayouts.Register();
        string ads = new Uri(Path.Combine(AppContext.BaseDirectory, "moregames") + "/").AbsoluteUri;
        JAds.xmlUrl = ads + "games.xml";
        JAds.imagePathUrl = ads;
        Engine.Build(SceneLayouts.Services);
        Engine.LoadScene("Menu");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
            switch (w[0])
            {
                case "call" when target && w.Length > 2:
                    target.SendMessage(w[2], w.Length < 4 ? null : int.TryParse(w[3], out int n) ? n : w[3]);
                    break;
                case "click" when target: Engine.Click(w[1]); break;
                case "key" when w.Length > 1 && Enum.TryParse(w[1], out KeyCode key): Engine.PressKey(key); break;
                case "wait" when w.Length > 1 && float.TryParse(w[1], out float seconds): Engine.Wait(seconds); break;
                case "focus" when w.Length > 1: Engine.Focus(w[1] == "on"); break;
                case "show": Console.Write(Engine.Show()); break;
                default: Console.WriteLine("no such command or active object; commands: call OBJECT METHOD [ARG], click OBJECT, key KEYCODE, wait SECONDS, focus on|off, show"); break;
            }
        }
    }
}
