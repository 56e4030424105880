// Stand-in for Unity's engine services and built-in components (Time, Input, Camera, Physics2D,
// colliders, Rigidbody2D, renderers, Animator, audio, particles, PlayerPrefs, Application): only
// the members that the game's scripts call. Nothing is drawn, played or simulated beyond what the
// scripts read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>The host presses for one frame: a mouse press at a screen point, or a touch.</summary>
    public static class Input
    {
        static bool mouseDown;
        static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static void Press(Vector3 screenPoint)
        {
            mouseDown = true;
            mousePosition = screenPoint;
            touches.Add(new Touch { phase = TouchPhase.Began });
        }

        internal static void Clear()
        {
            mouseDown = false;
            touches.Clear();
        }
    }

    /// <summary>Screen units are world units.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => Host.Active().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>Only the zero-length ray of a tap: the first box that holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
        {
            collider = Host.Active().SelectMany(g => g.components.OfType<BoxCollider2D>()).FirstOrDefault(b => b.enabled && b.Contains(origin))
        };
    }

    public class Collider2D : Behaviour { }

    /// <summary>A box of the given size centred on its object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Contains(Vector2 p) =>
            Math.Abs(p.x - transform.position.x) <= size.x / 2 && Math.Abs(p.y - transform.position.y) <= size.y / 2;

        internal bool Overlaps(BoxCollider2D other) =>
            Math.Abs(other.transform.position.x - transform.position.x) <= (size.x + other.size.x) / 2 &&
            Math.Abs(other.transform.position.y - transform.position.y) <= (size.y + other.size.y) / 2;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    /// <summary>Moves its object by its velocity every frame.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    /// <summary>Keeps the parameters that the scripts set; plays nothing.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }

        internal override Component Clone()
        {
            Animator copy = (Animator)base.Clone();
            copy.parameters = new Dictionary<string, object>(parameters);
            return copy;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void Play() { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public static class Application
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");

        /// <summary>A folder of this user's; setting it also points PlayerPrefs there.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(path); return path; }
            set { path = value; PlayerPrefs.values = null; }
        }
    }

    /// <summary>Kept in a file under Application.persistentDataPath, one key and value a line.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                string file = Path.Combine(Application.persistentDataPath, "playerprefs.txt");
                values = File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(Path.Combine(Application.persistentDataPath, "playerprefs.txt"), Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
    }
}
