// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): only the members that the game's scripts call. The frame loop is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && this == null;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Host.destroyQueue.Add(obj);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject copy = GameObject.Copy(original as GameObject ?? (original as Component).gameObject, null);
            Host.Awaken(copy);
            return original is Component c ? copy.GetComponent(c.GetType()) as T : copy as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The copy is woken inside the call above, before its position and rotation are set,
            // so its Awake and OnEnable see the original's placement; Unity places the copy first.
            T copy = Instantiate(original);
            Transform t = (copy as GameObject)?.transform ?? (copy as Component).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool inScene;
        bool active = true;

        /// <summary>A new object is part of the loaded scene, as in Unity.</summary>
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            if (inScene) Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag: unlike Unity, no OnDisable or OnEnable is sent here, and a script
        /// that has never woken gets Awake at the next Host.Frame rather than during this call.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is Transform t)
            {
                t.position = transform.position;
                foreach (Transform child in transform.children.ToList()) child.parent = t;
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            if (inScene && c is MonoBehaviour && Host.loaded) Host.Awaken(this);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public static GameObject Find(string name) => Host.Active().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// In both tag finders, a tag that is not defined gives null or an empty array in this
        /// stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.Active().FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Active().Where(g => g.tag == tag).ToArray();

        /// <summary>Copies an object with its components, their fields and its children; references
        /// inside the copied hierarchy point at the copies, as Unity's Instantiate does.</summary>
        internal static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map = null)
        {
            bool top = map == null;
            map ??= new Dictionary<Object, Object>();
            GameObject copy = new GameObject(top ? original.name + "(Clone)" : original.name, true) { tag = original.tag, active = original.active };
            map[original] = copy;
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                Component cc = c.Clone();
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
                if (cc is Transform t) copy.transform = t;
            }
            copy.transform.parent = parent;
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform, map);
            if (!top) return copy;
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A field, so turning it on or off sends no OnEnable or OnDisable, unlike Unity's enabled
        /// property, which does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> routines = new List<Coroutine>();

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.awoken = copy.started = false;
            copy.routines = new List<Coroutine>();
            return copy;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, frame = Host.frameCount };
            if (c.Step()) routines.Add(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
        }

        /// <summary>Calls a message such as Update by name, public or private, if the script has it.</summary>
        internal void Send(string message, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine($"{GetType().Name}.{message}: {e.InnerException}"); }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal int frame;
        float until;
        AsyncOperation operation;

        /// <summary>Runs to the next yield once its wait is over; false when it has ended.</summary>
        internal bool Step()
        {
            if (Time.time < until || (operation != null && !operation.isDone)) return true;
            if (!routine.MoveNext()) return false;
            // Only WaitForSeconds and AsyncOperation hold the routine back; a yielded Coroutine
            // lets it resume on the next frame, whereas Unity waits for that coroutine to finish.
            until = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            operation = routine.Current as AsyncOperation;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field: moving a parent leaves its children where they are, unlike Unity, where a
        /// child's position follows its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Moves in the object's own space, so a turned object moves the turned way.</summary>
        public void Translate(Vector3 translation) { position = position + rotation * translation; }
        public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }

        internal override Component Clone()
        {
            Transform copy = (Transform)base.Clone();
            copy.children = new List<Transform>();
            copy.parentTransform = null;
            return copy;
        }
    }

    public class RectTransform : Transform { }
}
