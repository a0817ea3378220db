// Stand-in for the Unity engine (UnityEngine): the player loop, simulated time, scenes, input,
// saved preferences and the value types the game's scripts use. It is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // Driven by the host: scenes are registered by name and index, and each Frame runs one frame.
    public static class Engine
    {
        class Routine { public MonoBehaviour owner; public IEnumerator it; public object wait; public float until; public int frame; }

        internal static bool building;
        internal static readonly List<(float at, Action act)> later = new List<(float, Action)>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int pending = -1;
        internal static Scene active;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;
        public static bool quit;

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        // Unloads every object not kept, builds the scene, wakes it in creation order, then tells sceneLoaded.
        public static void LoadNow(int index)
        {
            pending = -1;
            foreach (GameObject go in Object.all.OfType<GameObject>().Where(g => g.transform.parentT is null && !g.kept).ToList()) go.Remove();
            building = true;
            scenes[index].build();
            building = false;
            active = new Scene { name = scenes[index].name, buildIndex = index };
            foreach (Behaviour b in Object.all.OfType<Behaviour>().ToList())
            {
                if (!b.destroyed && !b.awoken && b.gameObject.activeInHierarchy) WakeOne(b);
            }
            SceneManager.Loaded(active);
        }

        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            foreach (Rigidbody2D rb in Object.all.OfType<Rigidbody2D>().Where(r => r.gameObject.activeInHierarchy).ToList()) rb.Step();
            Resume(r => r.wait is WaitForFixedUpdate && r.frame != frame);
            Each("Start");
            Each("Update");
            // Besides null, only WaitForSeconds and WaitUntil resume here, and the fixed-update
            // and end-of-frame waits resume elsewhere in the frame. A routine yielding any other
            // object, including a nested IEnumerator, never resumes, unlike Unity, which waits one
            // frame or for the nested routine.
            Resume(r => r.frame != frame && (r.wait == null || r.wait is WaitForSeconds && Time.time >= r.until || r.wait is WaitUntil u && u.predicate()));
            foreach (var due in later.Where(l => Time.time >= l.at).ToList())
            {
                later.Remove(due);
                due.act();
            }
            Each("LateUpdate");
            Resume(r => r.wait is WaitForEndOfFrame);
            Input.Clear();
            if (pending >= 0) LoadNow(pending);
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour b in Object.all.OfType<MonoBehaviour>().ToList())
            {
                if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy || b.started != (method != "Start")) continue;
                b.started = true;
                Send(b, method);
            }
        }

        internal static GameObject Wake(GameObject go)
        {
            if (building) return go;
            foreach (GameObject g in go.Tree().ToList())
            {
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                {
                    if (!b.destroyed && g.activeInHierarchy) WakeOne(b);
                }
            }
            return go;
        }

        internal static void WakeOne(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.destroyed) Send(b, "OnEnable");
        }

        // Calls a method by name, as Unity's messages do; an error is logged and play goes on.
        internal static void Send(object target, string method, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo m))
            {
                methods[(type, method)] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (m == null) return;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            r.frame = frame;
            bool more;
            try { more = r.it.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.wait = r.it.Current;
            if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
        }

        static void Resume(Func<Routine, bool> due)
        {
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner) routines.Remove(r);
                else if (due(r)) Step(r);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// The value is fixed at a sixtieth of a second, so each Frame adds exactly 1/60 to
        /// Time.time, unlike Unity, where it follows real frame time.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public class WaitForSeconds { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForEndOfFrame { }
    public class WaitForFixedUpdate { }
    public class WaitUntil { internal readonly Func<bool> predicate; public WaitUntil(Func<bool> predicate) { this.predicate = predicate; } }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum KeyCode { None, Escape, Return, Space }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android }

    public static class Input
    {
        static KeyCode key;
        static bool mouseDown;
        public static Vector3 mousePosition;

        public static void Press(KeyCode k) => key = k;
        public static void Tap(float x, float y) { mouseDown = true; mousePosition = new Vector3(x, y); }
        internal static void Clear() { key = KeyCode.None; mouseDown = false; }
        /// <summary>
        /// This is true only in the frame after a key line, since Frame clears the key at its end,
        /// whereas Unity reads the real keyboard.
        /// </summary>
        public static bool GetKeyDown(KeyCode k) => key == k && k != KeyCode.None;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                // Uses PERSISTENT_DATA_PATH, or else a .ludo folder in the user's home, and
                // creates it on each read, whereas Unity picks a fixed folder for each platform.
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".ludo");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// This is always Android, whatever machine runs it, unlike Unity, which reports the real
        /// platform.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        /// <summary>
        /// Reports reachable unless OFFLINE is set and not empty, and no network is actually
        /// checked.
        /// </summary>
        public static NetworkReachability internetReachability =>
            string.IsNullOrEmpty(Environment.GetEnvironmentVariable("OFFLINE")) ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        /// <summary>
        /// Only logs the address, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        /// <summary>
        /// Sets Engine.quit, which ends Host's read loop before the next line, instead of closing
        /// the player as Unity does.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quit = true;
        }
    }

    // Saved to a file under persistentDataPath on every change; a key holds an int or a string, not both.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints;
        static Dictionary<string, string> strings;
        static string SaveFile => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static void Load()
        {
            if (ints != null) return;
            ints = new Dictionary<string, int>();
            strings = new Dictionary<string, string>();
            if (!File.Exists(SaveFile)) return;
            foreach (string[] p in File.ReadAllLines(SaveFile).Select(l => l.Split('\t', 3)))
            {
                if (p[0] == "i") ints[p[1]] = int.Parse(p[2]);
                else strings[p[1]] = p[2];
            }
        }

        static void Save() => File.WriteAllLines(SaveFile,
            ints.Select(p => "i\t" + p.Key + "\t" + p.Value).Concat(strings.Select(p => "s\t" + p.Key + "\t" + p.Value)));

        public static int GetInt(string key, int defaultValue = 0) { Load(); return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { Load(); return strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Load(); strings.Remove(key); ints[key] = value; Save(); }
        public static void SetString(string key, string value) { Load(); ints.Remove(key); strings[key] = value; Save(); }
        public static void DeleteKey(string key) { Load(); ints.Remove(key); strings.Remove(key); Save(); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dist = (float)Math.Sqrt(dx * dx + dy * dy);
            return dist <= maxDistanceDelta || dist == 0 ? target : new Vector2(current.x + dx / dist * maxDistanceDelta, current.y + dy / dist * maxDistanceDelta);
        }

        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Quaternion { public static Quaternion identity => new Quaternion(); }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class SpaceAttribute : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; public int buildIndex; }
    public enum LoadSceneMode { Single, Additive }

    // A load takes effect at the end of the frame.
    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        /// <summary>
        /// A name that is not registered gives index -1, which Frame treats as no load and passes
        /// over silently, whereas Unity logs an error.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.pending = Engine.scenes.FindIndex(s => s.name == sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
        public static Scene GetActiveScene() => Engine.active;
        internal static void Loaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
    }
}
