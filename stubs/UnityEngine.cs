// Stand-in for the Unity engine (UnityEngine): a plain replacement holding only what the game's
// scripts call, so they build and run in the console host of example/. It is not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> all = new List<Object>();
        internal bool destroyed;
        string objectName = "";

        public Object() { all.Add(this); }

        public virtual string name { get => objectName; set => objectName = value; }

        // Unity's rule: a destroyed object compares equal to null and converts to false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives the name alone, where Unity's ToString adds the type in brackets.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj, float t = 0)
        {
            // With no delay the object goes at once, where Unity waits until after the current
            // Update loop; an Object that is neither a GameObject nor a Component is left as it is
            // here.
            if (t > 0) Engine.later.Add((Time.time + t, () => Destroy(obj)));
            else if (obj is GameObject go) go.Remove();
            else if (obj is Component c && !c.destroyed) { c.gameObject.components.Remove(c); c.Forget(); }
        }

        internal void Forget() { destroyed = true; all.Remove(this); }

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        // Under a parent the copy keeps the original's position as its offset from the parent.
        public static GameObject Instantiate(GameObject original, Transform parent) =>
            Copy(original, parent, parent.position + original.transform.position);

        /// <summary>
        /// The rotation argument is ignored.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Copy(original, null, position);

        static GameObject Copy(GameObject original, Transform parent, Vector3 position)
        {
            GameObject copy = original.Clone(parent, original.name + "(Clone)");
            copy.transform.position = position;
            return Engine.Wake(copy);
        }

        public static T[] FindObjectsOfType<T>() =>
            all.OfType<T>().Where(o => (o as Component)?.gameObject.activeInHierarchy == true).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, asset;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        // A prefab: kept out of the scene, never woken or updated; Instantiate makes live copies.
        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        public bool activeInHierarchy =>
            !destroyed && activeSelf && (transform.parentT is null ? !asset : transform.parentT.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy && !Engine.building) Engine.WakeOne(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            // Going inactive calls nothing here, where Unity sends OnDisable to the object's
            // enabled behaviours.
            if (!was && activeInHierarchy) Engine.Wake(this);
        }

        /// <summary>
        /// Matches the whole name only, where Unity also takes a '/' path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            all.OfType<GameObject>().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray()) Engine.Send(c, methodName, value);
        }

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.ToArray().SelectMany(t => t.gameObject.Tree()));

        internal void Remove()
        {
            foreach (GameObject g in Tree().ToList())
            {
                g.Forget();
                foreach (Component c in g.components) c.Forget();
            }
            transform.parent = null;
        }

        internal GameObject Clone(Transform parent, string cloneName)
        {
            var copy = new GameObject(cloneName) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Skip(1)) copy.components.Add(c.Copy(copy));
            foreach (Transform child in transform.children.ToList()) child.gameObject.Clone(copy.transform, child.name);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too, where Unity's default search passes over them.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>() =>
            gameObject.Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal Component Copy(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.destroyed = false;
            all.Add(copy);
            if (copy is Behaviour b) b.awoken = b.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get => parentT;
            set { parentT?.children.Remove(this); parentT = value; value?.children.Add(this); }
        }

        public void Rotate(Vector3 angles)
        {
            static float Wrap(float a) => (a % 360 + 360) % 360;
            eulerAngles = new Vector3(Wrap(eulerAngles.x + angles.x), Wrap(eulerAngles.y + angles.y), Wrap(eulerAngles.z + angles.z));
        }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started;
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                // Setting it false sends nothing, where Unity calls OnDisable.
                if (value && awoken && gameObject.activeInHierarchy) Engine.Send(this, "OnEnable");
            }
        }

        public bool isActiveAndEnabled => on && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(System.Collections.IEnumerator routine) => Engine.Run(this, routine);

        public void Invoke(string methodName, float time) =>
            Engine.later.Add((Time.time + time, () => { if (this) Engine.Send(this, methodName); }));

        public static void print(object message) => Debug.Log(message);
    }

    public class Camera : Behaviour
    {
        public static Camera main =>
            all.OfType<GameObject>().FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();

        /// <summary>
        /// Gives the point back unchanged, where Unity maps screen coordinates into the world
        /// through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            // No sound is played; the call is only logged.
            if (isActiveAndEnabled) Debug.Log("AudioSource.Play: " + name);
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// No animation runs; each call is only logged.
        /// </summary>
        public void Play(string stateName) => Debug.Log("Animator " + name + ": Play " + stateName);
        public void SetTrigger(string trigger) => Debug.Log("Animator " + name + ": SetTrigger " + trigger);
    }

    public class Rigidbody2D : Component
    {
        public float angularVelocity;
        public float angularDrag = 0.05f;

        internal void Step()
        {
            angularVelocity /= 1 + Time.deltaTime * angularDrag;
            transform.Rotate(new Vector3(0, 0, angularVelocity * Time.deltaTime));
        }
    }

    public class HingeJoint2D : Behaviour { public bool useMotor; }
    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Reads the size from a PNG or JPEG header; null when the bytes are neither.
        internal static Texture2D Decode(byte[] d)
        {
            if (d == null || d.Length < 24) return null;
            if (d[0] == 0x89 && d[1] == 'P') return new Texture2D(BigEndian(d, 16, 4), BigEndian(d, 20, 4));
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                for (int i = 2; i + 9 < d.Length && d[i] == 0xFF; i += 2 + BigEndian(d, i + 2, 2))
                {
                    if (d[i + 1] >= 0xC0 && d[i + 1] <= 0xC3) return new Texture2D(BigEndian(d, i + 7, 2), BigEndian(d, i + 5, 2));
                }
            }
            return null;
        }

        static int BigEndian(byte[] d, int at, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++) value = value << 8 | d[at + i];
            return value;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        /// <summary>
        /// The pivot and pixelsPerUnit arguments are ignored.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, rect = rect };
    }

    public class TextAsset : Object { public string text; }

    public class WWW : IDisposable
    {
        static readonly System.Net.Http.HttpClient http = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public readonly Texture2D texture;
        public readonly string error;
        public float progress => 1;
        public bool isDone => true;

        // Fetched at once; an answer that is no image gives Unity's 8x8 texture.
        public WWW(string url)
        {
            byte[] data = null;
            try
            {
                data = url.StartsWith("file://") ? File.ReadAllBytes(new Uri(url).LocalPath) : http.GetByteArrayAsync(url).Result;
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
            texture = Texture2D.Decode(data) ?? new Texture2D(8, 8);
        }

        // The answer is read whole at once, so nothing is left to release.
        public void Dispose() { }
    }

    public static class Resources
    {
        static string Folder(string path) => Path.Combine(AppContext.BaseDirectory, "Resources", path);

        /// <summary>
        /// The type argument is ignored: each .png file in the folder comes back as a Sprite, in
        /// ordinal name order, and a missing folder throws here, where Unity gives an empty array.
        /// </summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance) =>
            Directory.GetFiles(Folder(path), "*.png").OrderBy(f => f, StringComparer.Ordinal).Select(f =>
            {
                Texture2D t = Texture2D.Decode(File.ReadAllBytes(f));
                Sprite s = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f), 100);
                s.name = t.name = Path.GetFileNameWithoutExtension(f);
                return (Object)s;
            }).ToArray();

        /// <summary>
        /// Only text is read: any T that a TextAsset is not gives null here, where Unity loads that
        /// kind of asset.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Directory.GetFiles(Path.GetDirectoryName(Folder(path)), Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }

        public static T[] FindObjectsOfTypeAll<T>() => Object.all.OfType<T>().ToArray();
    }
}
