// Stand-in for the Unity engine (not the engine itself): its value types, assets, downloads,
// inspector attributes, plain physics components, UI components and the Social service (the Google
// sign-in, leaderboard and achievements service's stand-in). Only what the project calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Reads the size from a PNG's header.
        internal bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            // Only the size is read, as big-endian integers from bytes 16 to 23, and no pixels are
            // decoded; Unity's LoadImage decodes the whole image.
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    // Reads a file:// or http:// address when made.
    public class WWW
    {
        static readonly HttpClient http = new HttpClient();
        public readonly byte[] bytes;
        public readonly string error;

        public WWW(string url)
        {
            // The read finishes inside the constructor, so bytes or error are set at once; in
            // Unity the download runs in the background until isDone.
            try { bytes = url.StartsWith("file://") ? File.ReadAllBytes(new Uri(url).LocalPath) : http.GetByteArrayAsync(url).Result; }
            catch (Exception e) { error = e.Message; }
        }

        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    // A sphere of the given radius.
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Camera : Behaviour { }
    public class Canvas : Behaviour { }
    public class AudioSource : Behaviour { }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    // Nothing is drawn here, so a trigger changes nothing.
    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
    }

    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Social: signed in");
            callback(true);
        }

        public void SignOut()
        {
            authenticated = false;
            Debug.Log("Social: signed out");
        }
    }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        public static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static void ReportProgress(string id, double value, Action<bool> callback)
        {
            progress[id] = value;
            Debug.Log("Social: progress " + value + " reported for " + id);
            callback(true);
        }

        public static void ShowLeaderboardUI() { Debug.Log("Social: leaderboard shown"); }
        public static void ShowAchievementsUI() { Debug.Log("Social: achievements shown"); }

        internal static void Reset()
        {
            localUser = new LocalUser();
            progress.Clear();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class RawImage : Behaviour { }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Events.UnityAction> listeners = new List<Events.UnityAction>();
            public void AddListener(Events.UnityAction call) { listeners.Add(call); }
            public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
        }
    }
}
