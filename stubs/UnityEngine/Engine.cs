// Stand-in for the Unity engine (not the engine itself): simulated frames and time, scenes built by
// registered builders, physics in its plainest form, and the small host-side surface (Engine) that
// the start and the tests use to load scenes, step frames, press keys, change focus and print the
// screen. Only what the project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.01f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static int building, frame;
        static double clock;
        internal static string pendingScene;
        public static readonly List<string> log = new List<string>();

        internal class Timer { public MonoBehaviour owner; public string method; public float due; public int frame; }
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float due; public int frame; }

        public static void RegisterScene(string name, Action build)
        {
            if (!sceneNames.Contains(name)) sceneNames.Add(name);
            builders[name] = build;
        }

        // Keeps an object out of the scene as an asset to instantiate, loadable by name when given.
        public static void Asset(GameObject g, string resourceName = null)
        {
            objects.Remove(g);
            g.prefab = true;
            if (resourceName != null) resources[resourceName] = g;
        }

        // Builds objects as a scene file would load: every field is set before any Awake runs.
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            foreach (var g in objects.ToList())
                if (g.activeInHierarchy)
                    foreach (var m in g.GetComponents<MonoBehaviour>())
                        if (!m.awoken) m.Wake();
        }

        public static void LoadScene(string name)
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
            Build(builders[name]);
            Application.loadedLevel = sceneNames.IndexOf(name);
        }

        public static void Wait(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--) Step();
        }

        public static void Step()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            Physics();
            var live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(m => m.enabled).ToList();
            foreach (var m in live.Where(m => !m.started)) { m.started = true; m.Send("Start"); }
            foreach (var m in live.Where(m => m && m.enabled)) m.Send("Update");
            foreach (var t in invokes.ToList())
            {
                if (t.frame >= frame || Time.time < t.due - 1e-4f) continue;
                invokes.Remove(t);
                if (t.owner && !t.owner.Send(t.method))
                    Debug.Log("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
            }
            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frame && Time.time >= r.due - 1e-4f) { routines.Remove(r); Resume(r); }
            }
            Input.keys.Clear();
            foreach (var o in destroyQueue.ToList())
            {
                if (o is GameObject g) DestroyNow(g);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            destroyQueue.Clear();
            if (pendingScene != null) { string name = pendingScene; pendingScene = null; LoadScene(name); }
        }

        // A download has finished when it is made, so a coroutine that yields one goes on at once.
        internal static void Resume(Routine r)
        {
            do
            {
                if (!r.body.MoveNext()) return;
            } while (r.body.Current is WWW);
            r.frame = frame;
            r.due = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
            routines.Add(r);
        }

        // The key is down in the next frame.
        public static void PressKey(KeyCode key) { Input.keys.Add(key); }

        public static void Focus(bool focus)
        {
            foreach (var m in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList())
                m.Send("OnApplicationFocus", focus);
        }

        // Presses the Button on the named active object, unless its own Image is disabled (not drawn).
        public static void Click(string name)
        {
            var b = GameObject.Find(name)?.GetComponent<UI.Button>();
            var image = b ? b.GetComponent<UI.Image>() : null;
            if (b && b.interactable && (!image || image.enabled)) b.onClick.Invoke();
        }

        // Each active object on screen, with its text: an object off screen (beyond 1000 across or
        // 500 up or down from the middle), scaled to 0, with a disabled Image or under a disabled
        // canvas hides its children.
        public static string Show()
        {
            var s = new StringBuilder();
            foreach (var g in objects.Where(g => g.transform.parent == null)) Show(g, 0, s);
            return s.ToString();
        }

        static void Show(GameObject g, int depth, StringBuilder s)
        {
            var p = g.transform.position;
            var canvas = g.GetComponent<Canvas>();
            var image = g.GetComponent<UI.Image>();
            if (!g.activeSelf || g.transform.localScale.x == 0 || (canvas && !canvas.enabled) || (image && !image.enabled) || Math.Abs(p.x) >= 1000 || Math.Abs(p.y) >= 500) return;
            var text = g.GetComponent<UI.Text>();
            s.Append(' ', depth * 2).Append(g.name).AppendLine(text ? ": " + text.text : "");
            foreach (var c in g.transform.children) Show(c.gameObject, depth + 1, s);
        }

        // A new start: no objects, time at 0, empty PlayerPrefs in memory, and the stand-ins' state cleared.
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            invokes.Clear(); routines.Clear(); destroyQueue.Clear(); touching.Clear(); log.Clear(); Input.keys.Clear();
            Time.time = 0; Time.timeScale = 1; clock = frame = 0; pendingScene = null;
            Application.quitRequested = false;
            AudioListener.volume = 1;
            PlayerPrefs.data = new Dictionary<string, object>();
            Social.Reset();
            AppLovin.Reset();
            SPFacebook.Reset();
            Billing.Reset();
        }

        internal static void Activate(GameObject g, bool on)
        {
            if (building > 0 || g.prefab) return;
            foreach (var m in g.GetComponents<MonoBehaviour>())
                if (on) m.Wake();
                else if (m.awoken && m.enabled) m.Send("OnDisable");
            foreach (var c in g.transform.children.ToList())
                if (c.gameObject.activeSelf) Activate(c.gameObject, on);
        }

        static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            if (g.activeInHierarchy) Activate(g, false);
            foreach (var c in g.transform.children.ToList()) DestroyNow(c.gameObject);
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            objects.Remove(g);
            g.transform.parent?.children.Remove(g.transform);
        }

        // A rigidbody's velocity moves it; two colliders that start to overlap, one of them a
        // trigger, send OnTriggerEnter to both objects.
        static void Physics()
        {
            var live = objects.Where(g => g.activeInHierarchy).ToList();
            foreach (var b in live.Select(g => g.GetComponent<Rigidbody>()).Where(b => b))
                b.transform.position = b.transform.position + b.velocity * Time.deltaTime;
            var colliders = live.Select(g => g.GetComponent<Collider>()).Where(c => c).ToList();
            touching.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2));
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    bool overlap = (a.isTrigger || b.isTrigger) && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
                    if (!overlap) { touching.Remove((a, b)); continue; }
                    if (!touching.Add((a, b))) continue;
                    foreach (var m in a.gameObject.GetComponents<MonoBehaviour>()) m.Send("OnTriggerEnter", b);
                    foreach (var m in b.gameObject.GetComponents<MonoBehaviour>()) m.Send("OnTriggerEnter", a);
                }
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
        public static float realtimeSinceStartup { get { return Engine.frame * Engine.FrameTime; } }
    }

    public enum KeyCode { D, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.log.Add("" + message);
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.resources[path]; }
    }

    // In memory, and kept in the file named by PLAYERPREFS_FILE where it is set.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> data;
        static string File { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); } }

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                if (File != null && System.IO.File.Exists(File))
                    foreach (var line in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')))
                        data[line[0]] = line[1] == "i" ? int.Parse(line[2]) : (object)line[2];
                return data;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        static void Set(string key, object value)
        {
            Data[key] = value;
            if (File != null)
                System.IO.File.WriteAllLines(File, data.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
        }
    }

    public static class Application
    {
        public static bool isEditor = false;
        public static string identifier = "com.example.fightinggame";
        public static string productName = "Fighting Game";
        public static string companyName = "Example Game Studio";
        public static int loadedLevel;
        public static bool quitRequested;

        // No browser here: the address is logged.
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); quitRequested = true; }
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        public static void LoadLevel(int index) { Engine.pendingScene = Engine.sceneNames[index]; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame.
        public static void LoadScene(string name) { Engine.pendingScene = name; }
    }
}
