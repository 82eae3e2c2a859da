// Stand-in for the Unity engine (UnityEngine): only the members the game calls. Objects, components and the
// Awake/Start/Update lifecycle, Invoke, coroutines and scenes run on frames that the host program drives with
// Engine.Frame; game time moves only by those frames. PlayerPrefs are kept in a file beside the program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

    /// <summary>
    /// The type is ignored, so adding a component here adds nothing with it, unlike Unity, which
    /// adds the required component too.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// Only a GameObject is destroyed, and at once; a component passed here is left as it is,
        /// unlike Unity, which also removes components and waits until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.DestroyTree();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            all.Add(this);
            // Every object gets a RectTransform here, while Unity gives a new GameObject a plain
            // Transform.
            transform = new RectTransform { gameObject = this, name = name };
            components.Add(transform);
        }

        /// <summary>
        /// No OnEnable or OnDisable is called here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && !Engine.Loading) Engine.AwakeAll();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (!Engine.Loading && activeInHierarchy) Engine.AwakeAll();
            return c;
        }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyTree();
            foreach (Component c in components.ToList()) c.Kill();
            destroyed = true;
            transform.SetParent(null);
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        internal bool awoken;

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t is object; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            // Components on inactive children are included, unlike Unity's
            // GetComponentsInChildren, which skips inactive objects by default.
            var found = new List<T>(gameObject.components.Where(c => !c.destroyed).OfType<T>());
            foreach (Transform child in transform.children) found.AddRange(child.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        internal void Kill()
        {
            if (destroyed) return;
            if (awoken) Engine.Call(this, "OnDestroy");
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Timed { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            Engine.Step(c);
            return c;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    /// <summary>
    /// The engine loop the host drives: awakes, starts, updates, invokes and coroutines, and scene loads at a frame's end.
    /// </summary>
    public static class Engine
    {
        internal class Timed
        {
            public MonoBehaviour owner;
            public string method;
            public float at, rate;
        }

        internal static readonly List<Timed> invokes = new List<Timed>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool Loading;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Roots { get { return GameObject.all.Where(g => g.transform.parent is null).ToList(); } }

        static IEnumerable<Component> Components() { return GameObject.all.ToList().SelectMany(g => g.components.ToList()); }

        internal static object Call(Component c, string name)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            return m?.Invoke(c, null);
        }

        /// <summary>Awakes every component whose object is active and that has not been awoken yet.</summary>
        internal static void AwakeAll()
        {
            foreach (Component c in Components())
            {
                if (c.awoken || c.destroyed || !c.gameObject.activeInHierarchy) continue;
                c.awoken = true;
                Call(c, "Awake");
            }
        }

        public static void Frame(float deltaTime)
        {
            AwakeAll();
            foreach (MonoBehaviour mb in Components().OfType<MonoBehaviour>())
            {
                if (mb.started || !mb.awoken || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
            }
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour mb in Components().OfType<MonoBehaviour>())
            {
                if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            }
            foreach (Timed t in invokes.ToList())
            {
                while (!t.owner.destroyed && t.at <= Time.time)
                {
                    if (t.rate < 0) invokes.Remove(t);
                    t.at += t.rate < 0 ? float.MaxValue : t.rate;
                    Call(t.owner, t.method);
                }
            }
            invokes.RemoveAll(t => t.owner.destroyed);
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.resumeAt <= Time.time) Step(c);
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
            if (SceneManagement.SceneManager.pending >= 0) SceneManagement.SceneManager.Load();
        }

        internal static void Step(Coroutine c)
        {
            coroutines.Remove(c);
            if (c.owner.destroyed || !c.routine.MoveNext()) return;
            // A plain yield from a coroutine started during a frame resumes later in that same
            // frame, and a coroutine keeps running while its object is inactive; Unity resumes a
            // yield null on the next frame and stops coroutines when the object is deactivated.
            c.resumeAt = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
            coroutines.Add(c);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// touchCount can be set here, unlike Unity, where it is read-only.
    /// </summary>
    public static class Input
    {
        /// <summary>Set by the host while it delivers a click.</summary>
        public static int touchCount { get; set; }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public enum LogType { Log }

    public static class Application
    {
        public static event Action<string, string, LogType> logMessageReceived;
        /// <summary>
        /// The stack trace passed is always empty here, unlike Unity.
        /// </summary>
        internal static void Logged(string message) { logMessageReceived?.Invoke(message, string.Empty, LogType.Log); }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
            Application.Logged(message?.ToString());
        }
    }

    /// <summary>
    /// Values are kept in memory and written to PlayerPrefs.json beside the program on Save.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Only Save writes the file here, unlike Unity, which also saves the preferences on quit.
        /// </summary>
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static readonly Dictionary<string, string> prefs = File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
            : new Dictionary<string, string>();

        // Each value is stored with its type's letter, so a key read as another type gives the default, as in Unity.
        static string Get(string key, char type) { return prefs.TryGetValue(key, out string v) && v[0] == type ? v.Substring(1) : null; }

        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static float GetFloat(string key, float defaultValue = 0) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = "i" + value; }
        public static void SetFloat(string key, float value) { prefs[key] = "f" + value; }
        public static void SetString(string key, string value) { prefs[key] = "s" + value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }
        public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(prefs)); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object { }

    /// <summary>
    /// Loads files from the Resources folder beside the program: text as a TextAsset, anything else as a Sprite.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            // Any type but TextAsset becomes a Sprite, so asking for an AudioClip gives null here,
            // while Unity would load the clip.
            Object asset = typeof(T) == typeof(TextAsset) ? new TextAsset { text = File.ReadAllText(file) } : new Sprite();
            asset.name = path;
            return asset as T;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public class AudioClip : Object { }

    /// <summary>
    /// Plays nothing: it keeps whether it is playing and logs each one-shot sound.
    /// </summary>
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// playOnAwake defaults to false here, while Unity's AudioSource defaults to true.
        /// </summary>
        public bool playOnAwake;
        public bool isPlaying { get; private set; }
        void Awake() { if (playOnAwake) Play(); }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { Debug.Log("Sound: " + clip?.name); }
    }

    /// <summary>
    /// No Java runs here: each call is only logged.
    /// </summary>
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public T GetStatic<T>(string fieldName) { Debug.Log("Java: " + className + "." + fieldName); return default(T); }
        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("Java: " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a ?? "null")) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    using System.Collections.Generic;

    /// <summary>
    /// The host registers one builder per scene; a load destroys every object of the old scene, as in Unity at a frame's end.
    /// </summary>
    public static class SceneManager
    {
        public static readonly List<System.Action> scenes = new List<System.Action>();
        internal static int pending = -1;

        public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }

        internal static void Load()
        {
            int index = pending;
            pending = -1;
            foreach (GameObject go in Engine.Roots) Object.Destroy(go);
            Engine.Loading = true;
            scenes[index]();
            Engine.Loading = false;
            Engine.AwakeAll();
        }
    }
}
