// Stand-in for Unity's player: it holds the loaded scene's objects and runs the frame loop that
// the engine would run (Awake, OnEnable, Start, Update, coroutines, trigger messages, Destroy at
// the end of the frame, OnDisable, scene loads). The host program registers a builder for each
// scene, in build order, and drives frames and input through this class.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<Object> destroyQueue = new HashSet<Object>();
        internal static bool loaded;
        internal static int frameCount;
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static string pendingScene;
        static AsyncOperation pendingOperation;

        public static string sceneName { get; private set; }
        public static int loads { get; private set; }

        /// <summary>Adds a scene to the build list; its index is its place in the list.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>An object that is not in the scene, like a prefab asset: only its copies play.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            GameObject prefab = new GameObject(name, false);
            foreach (Type t in components) prefab.AddComponent(t);
            return prefab;
        }

        /// <summary>The objects of the loaded scene that are active in the hierarchy.</summary>
        public static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

        static IEnumerable<T> All<T>() => Active().SelectMany(g => g.components.OfType<T>()).ToList();

        internal static void Request(string name, AsyncOperation operation = null)
        {
            if (scenes.All(s => s.Key != name)) throw new ArgumentException("Scene '" + name + "' is not in the build list");
            pendingScene = name;
            pendingOperation = operation;
        }

        internal static string NameOf(int buildIndex) => scenes[buildIndex].Key;

        /// <summary>Unloads the scene, builds the named one and wakes its scripts at once.</summary>
        public static void Load(string name)
        {
            foreach (GameObject g in objects.ToList()) Remove(g);
            touching.Clear();
            loaded = false;
            loads++;
            sceneName = name;
            scenes.First(s => s.Key == name).Value();
            loaded = true;
            Wake(All<MonoBehaviour>());
        }

        internal static void Awaken(GameObject root)
        {
            if (!loaded || !root.activeInHierarchy) return;
            Wake(Tree(root).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList());
        }

        static void Wake(IEnumerable<MonoBehaviour> behaviours)
        {
            foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken))
            {
                b.awoken = true;
                b.Send("Awake");
                if (b.enabled) b.Send("OnEnable");
            }
        }

        static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.SelectMany(c => Tree(c.gameObject)));

        /// <summary>Runs one frame of the given length in game time.</summary>
        public static void Frame(float deltaTime = 1 / 60f)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (Rigidbody2D body in All<Rigidbody2D>()) body.transform.position = body.transform.position + (Vector3)(body.velocity * deltaTime);
            Triggers();
            // Scripts on objects that have just become active wake before they start.
            Wake(All<MonoBehaviour>());
            List<MonoBehaviour> behaviours = All<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(Live)) b.Send("Update");
            foreach (MonoBehaviour b in behaviours.Where(Live))
                foreach (Coroutine c in b.routines.Where(c => c.frame < frameCount).ToList())
                    if (Live(b) && !c.Step()) b.routines.Remove(c);
            Input.Clear();
            EndOfFrame();
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

        /// <summary>Sends OnTriggerEnter2D and OnTriggerStay2D to both objects while two boxes overlap.</summary>
        static void Triggers()
        {
            List<BoxCollider2D> boxes = All<BoxCollider2D>().Where(b => b.enabled).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (!boxes[i].Overlaps(boxes[j])) continue;
                    now.Add((boxes[i], boxes[j]));
                    string message = touching.Contains((boxes[i], boxes[j])) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    foreach (MonoBehaviour b in boxes[i].gameObject.components.OfType<MonoBehaviour>().ToList()) b.Send(message, boxes[j]);
                    foreach (MonoBehaviour b in boxes[j].gameObject.components.OfType<MonoBehaviour>().ToList()) b.Send(message, boxes[i]);
                }
            touching = now;
        }

        static void EndOfFrame()
        {
            foreach (Object o in destroyQueue.ToList())
            {
                if (o is GameObject g) Remove(g);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            destroyQueue.Clear();
            // An asynchronous load takes half a second of game time, reported as progress up to 0.9.
            if (pendingOperation != null && pendingOperation.progress < 0.9f)
                pendingOperation.progress = Math.Min(0.9f, pendingOperation.progress + Time.deltaTime * 1.8f);
            else if (pendingScene != null)
            {
                string name = pendingScene;
                if (pendingOperation != null) pendingOperation.isDone = true;
                pendingScene = null;
                pendingOperation = null;
                Load(name);
            }
        }

        static void Remove(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>())
                if (b.awoken && b.enabled) b.Send("OnDisable");
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            g.transform.parent = null;
            objects.Remove(g);
        }
    }
}
