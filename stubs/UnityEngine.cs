// Stand-in for the Unity engine (UnityEngine), which can't be had here: the objects, components,
// frames, invokes, prefs and resources that the game's scripts call, with no renderer behind them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Models objects, components, a parent tree and active flags, with Engine playing fixed frames
    /// over a list of behaviours that AddComponent fills and Destroy empties. Time, Random,
    /// Resources and PlayerPrefs answer from the process and the program's folder.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>Copies a GameObject with its components; the copy has no parent.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = (GameObject)original.MemberwiseClone();
            // Only the object's own components are copied and the copy has no children, unlike
            // Unity, which clones the whole hierarchy under the original.
            copy.components = original.components.Select(c => c.CopyTo(copy)).ToList();
            copy.transform = (Transform)copy.components[original.components.IndexOf(original.transform)];
            return copy;
        }

        /// <summary>Takes the object from its parent and stops its behaviours.</summary>
        public static void Destroy(GameObject obj)
        {
            obj.transform.SetParent(null);
            // The object goes at once and only its own behaviours stop, while those of its
            // children keep running. Unity destroys the children too, at the end of the frame, and
            // a destroyed object then equals null, which this Object lacks.
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>())
                Engine.behaviours.Remove(behaviour);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        private bool active = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Adds a new component and calls its Awake, as Unity does.</summary>
        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T));
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
                // Awake runs here even on an inactive object; Unity holds it until the object
                // first becomes active.
                Engine.Call(behaviour, "Awake");
            }
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 localEulerAngles;

        public Transform parent => parentTransform;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // Parents' rotation and scale are ignored, unlike Unity, which applies them.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            // localPosition is kept, so the world position moves; Unity's SetParent keeps the
            // world position by default.
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        internal override Component CopyTo(GameObject owner)
        {
            Transform copy = (Transform)base.CopyTo(owner);
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }

    public class MonoBehaviour : Component
    {
        private class Pending
        {
            public string method;
            public float due;
            public float rate;
        }

        private List<Pending> invokes = new List<Pending>();
        internal bool started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add(new Pending { method = methodName, due = Time.time + time, rate = repeatRate });

        public void CancelInvoke(string methodName) => invokes.RemoveAll(p => p.method == methodName);

        internal void FireDueInvokes()
        {
            foreach (Pending pending in invokes.ToArray())
            {
                if (pending.due > Time.time + 0.001f || !invokes.Contains(pending))
                    continue;
                if (pending.rate > 0f)
                    pending.due += pending.rate;
                else
                    invokes.Remove(pending);
                Engine.Call(this, pending.method);
            }
        }

        internal override Component CopyTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
            copy.invokes = new List<Pending>();
            copy.started = false;
            // The copy gets no Awake; Unity calls it on an instantiated active object.
            Engine.behaviours.Add(copy);
            return copy;
        }
    }

    /// <summary>Plays the frames: Start once, the due invokes, then Update, on the live behaviours.</summary>
    public static class Engine
    {
        public const float FrameSeconds = 0.02f;
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static int frames;

        /// <summary>Forgets every behaviour and sets the clock back, before a scene is loaded.</summary>
        public static void Reset()
        {
            behaviours.Clear();
            frames = 0;
            Time.time = 0f;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameSeconds); i++)
                Frame();
        }

        public static void Frame()
        {
            frames++;
            // Every frame lasts exactly 0.02 seconds, unlike Unity's measured frame time.
            Time.deltaTime = FrameSeconds;
            Time.time = frames * FrameSeconds;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviours.Contains(behaviour))
                    behaviour.FireDueInvokes();
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy && behaviours.Contains(behaviour))
                    Call(behaviour, "Update");
            }
        }

        /// <summary>Calls a method of the behaviour by its name, private ones included, as Unity does.</summary>
        internal static void Call(MonoBehaviour behaviour, string methodName)
        {
            behaviour.GetType()
                .GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(behaviour, null);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Rect
    {
        public float width;
        public float height;
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1f, 0f, 0f, 1f);
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>There is no sound device here: names the sound instead.</summary>
        public void Play() => Console.WriteLine("(sound) " + gameObject.name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>There is no browser here: prints the URL instead.</summary>
        public static void OpenURL(string url) => Console.WriteLine("(open) " + url);
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>The upper bound is left out.</summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Resources
    {
        /// <summary>A Sprite named after the path when Resources/path.png lies beside the program.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            return File.Exists(file) ? new Sprite { name = path } : null;
        }
    }

    /// <summary>Kept in a text file beside the program, written on every Set.</summary>
    public static class PlayerPrefs
    {
        private static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static readonly Dictionary<string, string> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) =>
            values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static string GetString(string key, string defaultValue = "") =>
            values.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        private static void Set(string key, string value)
        {
            values[key] = value;
            // Every Set writes the file at once; Unity writes on Save or on quit.
            Save();
        }

        private static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
    }
}
