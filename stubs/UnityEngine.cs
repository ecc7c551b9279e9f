// Stand-in for the Unity engine's core (UnityEngine): objects, transforms, lifecycle, coroutines, time, assets and prefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal virtual bool Dead => false;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.Dead) && (b is null || b.Dead);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Destroy here always removes the whole GameObject, even when given a component, and runs
        /// from a timer at Time.time plus t; Unity destroys only the component given.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.timers.Add((Time.time + t, () => Engine.Kill((obj as Component)?.gameObject ?? (GameObject)obj)));
        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;
        /// <summary>
        /// Instantiate here copies only public instance fields of value, string or Object type,
        /// remapping references into the clone; Unity copies every serialized field, including
        /// private [SerializeField] fields and serializable classes.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            bool building = Engine.building;
            Engine.building = true;
            GameObject clone = Engine.Clone(original as GameObject ?? ((Component)(Object)original).gameObject, map, null);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(f.FieldType))
                    {
                        object v = f.GetValue(pair.Key);
                        f.SetValue(pair.Value, v is Object o && map.TryGetValue(o, out Object c) ? c : v);
                    }
            Engine.building = building;
            if (!building) Engine.Wake(clone);
            return (T)map[original];
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        internal List<Component> comps = new List<Component>();
        internal bool active = true, dead, kept, inScene = !Engine.prefab;
        internal override bool Dead => dead;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // Every object gets a RectTransform here, whereas Unity gives plain objects a
            // Transform.
            comps.Add(transform = new RectTransform { gameObject = this });
            if (inScene) Engine.objects.Add(this);
        }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            comps.Add(c);
            if (!Engine.building) Engine.Wake(this);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        /// <summary>
        /// Inactive children are included here; Unity's parameterless GetComponentsInChildren skips
        /// inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => comps.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        /// <summary>
        /// OnEnable and OnDisable are never called here; activating an object only runs Awake for
        /// components not yet awoken.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value && !Engine.building) Engine.Wake(this);
        }
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool Dead => gameObject.dead;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        /// <summary>
        /// Returns nothing here, unlike Unity, which returns a Coroutine; the first step runs at
        /// once, as in Unity.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var co = new Engine.Routine { owner = this };
            co.stack.Push(routine);
            Engine.Step(co);
            if (co.stack.Count > 0) Engine.routines.Add(co);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation;
        public Vector3 position
        {
            // World position here is the sum of local positions and ignores rotation and scale,
            // which Unity applies.
            get => (parent == null ? Vector3.zero : parent.position) + localPosition;
            set => localPosition = value - (parent == null ? Vector3.zero : parent.position);
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
        }
        /// <summary>
        /// Returns v unchanged, whereas Unity applies the inverse rotation and scale.
        /// </summary>
        public Vector3 InverseTransformVector(Vector3 v) => v;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 one => new Vector2(1, 1);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3();
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public float x, y, z;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { x = x, y = y, z = z };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class ColorUtility
    {
        public static bool TryParseHtmlString(string html, out Color color)
        {
            color = default;
            // Only #RRGGBB is accepted here; Unity also takes #RGB, #RGBA, #RRGGBBAA and colour
            // names.
            if (html == null || !html.StartsWith("#") || html.Length != 7 || !int.TryParse(html.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out int v)) return false;
            color = new Color((v >> 16) / 255f, (v >> 8 & 255) / 255f, (v & 255) / 255f);
            return true;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        /// <summary>
        /// Log goes to standard error here, unlike Unity's console, which keeps it apart from the
        /// screens printed to standard output.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 440;
    }

    public static class Application
    {
        /// <summary>
        /// Fixed at 1.0 here; this is the value HttpTool compares the server version with.
        /// </summary>
        public static string version => "1.0";
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName;
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }

    public static class PlayerPrefs
    {
        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, int> prefs;
        /// <summary>
        /// Only int prefs exist here, stored as JSON next to the program and written on every
        /// SetInt, while Unity writes them on Save or on quit.
        /// </summary>
        static Dictionary<string, int> Prefs => prefs ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(file)) : new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }
        public static void DeleteAll()
        {
            prefs = new Dictionary<string, int>();
            File.Delete(file);
        }
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    public class TextAsset : Object { }
    public class AudioClip : Object { }
    public class Animation : Behaviour { }
    public class HideInInspectorAttribute : Attribute { }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public string state;
        public float normalizedTime;
        /// <summary>
        /// Only records the state and time here; nothing animates.
        /// </summary>
        public void Play(string stateName, int layer, float time)
        {
            state = stateName;
            normalizedTime = time;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, isPlaying;
        /// <summary>
        /// Only flips isPlaying here; no sound plays.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("Handheld.Vibrate");
    }

    public class AndroidJavaObject
    {
        protected string className;
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Debug.Log("AndroidJavaObject " + className + " " + string.Join(", ", args));
        }
        public void Call(string method, params object[] args) => Debug.Log(className + "." + method + "(" + string.Join(", ", args) + ")");
        /// <summary>
        /// Makes a new object named class.field instead of reading a Java static field.
        /// </summary>
        public T GetStatic<T>(string field) => (T)Activator.CreateInstance(typeof(T), className + "." + field, new object[0]);
        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public void CallStatic(string method, params object[] args) => Call(method, args);
    }

    public class AsyncOperation
    {
        internal string scene;
        public bool allowSceneActivation = true;
    }

    public static class Resources
    {
        static Dictionary<string, Object> cache = new Dictionary<string, Object>();
        public static T Load<T>(string path) where T : Object
        {
            // Results are cached by path, misses included; a GameObject is built from a JSON
            // description under Resources, and other requests get an empty AudioClip when a file
            // with that base name exists, else null.
            if (cache.TryGetValue(path, out Object asset)) return (T)asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T) == typeof(GameObject))
            {
                Engine.prefab = true;
                asset = Engine.Build(JsonNode.Parse(File.ReadAllText(file + ".json")), null);
                Engine.prefab = false;
            }
            else if (Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*").Length > 0)
                asset = new AudioClip { name = path };
            return (T)(cache[path] = asset);
        }
    }

    /// The host's side of the engine: scenes, frames and reset.
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public float until = -1;
        }
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(float at, Action act)> timers = new List<(float, Action)>();
        internal static bool building, prefab;
        internal static AsyncOperation loading;
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void LoadScene(string scene)
        {
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Kill(o);
            building = true;
            Scenes[scene]();
            building = false;
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList()) Wake(o);
        }

        public static void Frame(float dt = 1 / 60f)
        {
            Flush();
            Time.deltaTime = dt;
            Time.time += dt;
            if (loading != null && loading.allowSceneActivation)
            {
                string scene = loading.scene;
                loading = null;
                LoadScene(scene);
            }
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.comps.OfType<MonoBehaviour>()).ToList();
            var waiting = routines.ToList();
            foreach (MonoBehaviour mb in live.Where(m => !m.started && m.enabled)) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in live.Where(m => m.started && m.enabled && m != null && m.gameObject.activeInHierarchy)) Call(mb, "Update");
            foreach (Routine co in waiting)
                if (co.until <= Time.time) Step(co);
            routines.RemoveAll(co => co.stack.Count == 0);
            Flush();
        }

        public static void Reset()
        {
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList()) Kill(o);
            routines.Clear();
            timers.Clear();
            loading = null;
            Time.time = 0;
        }

        static void Flush()
        {
            foreach (var timer in timers.Where(t => t.at <= Time.time).ToList())
            {
                timers.Remove(timer);
                timer.act();
            }
        }

        internal static void Step(Routine co)
        {
            co.until = -1;
            while (co.stack.Count > 0)
            {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.stack.Clear(); return; }
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext()) { co.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (top.Current is WaitForSeconds wait) co.until = Time.time + wait.seconds;
                return;
            }
        }

        static void Call(MonoBehaviour mb, string name)
        {
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            m?.Invoke(mb, null);
        }

        internal static void Wake(GameObject go)
        {
            if (!go.inScene || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.comps.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList()) { mb.awoken = true; Call(mb, "Awake"); }
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Kill(GameObject go)
        {
            // No OnDestroy is called here, unlike Unity.
            if (go.dead) return;
            go.dead = true;
            objects.Remove(go);
            go.transform.parent?.children.Remove(go.transform);
            foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
        }

        internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map, Transform parent)
        {
            var go = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { active = source.active };
            map[source] = go;
            var rt = (RectTransform)go.transform;
            var src = (RectTransform)source.transform;
            rt.localPosition = src.localPosition; rt.localScale = src.localScale; rt.sizeDelta = src.sizeDelta; rt.pivot = src.pivot;
            map[src] = rt;
            foreach (Component c in source.comps.Where(c => !(c is Transform))) map[c] = go.AddComponent(c.GetType());
            rt.SetParent(parent, false);
            foreach (Transform child in source.transform.children) Clone(child.gameObject, map, rt);
            return go;
        }

        internal static GameObject Build(JsonNode node, Transform parent)
        {
            var go = new GameObject((string)node["name"]);
            go.transform.SetParent(parent, false);
            foreach (JsonNode kid in node["kids"]?.AsArray() ?? new JsonArray()) Build(kid, go.transform);
            foreach (JsonNode type in node["comp"]?.AsArray() ?? new JsonArray())
            {
                Component c = go.AddComponent(TypeOf((string)type));
                foreach (JsonNode field in node["fields"]?.AsArray() ?? new JsonArray())
                {
                    FieldInfo f = c.GetType().GetField((string)field);
                    GameObject target = go.transform.Find((string)field)?.gameObject;
                    f?.SetValue(c, f.FieldType == typeof(GameObject) ? target : target.GetComponent(f.FieldType));
                }
            }
            return go;
        }

        static Type TypeOf(string name) => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
            .SelectMany(a => { try { return a.GetExportedTypes(); } catch { return new Type[0]; } })
            .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
    }

    internal static class Hidden<T> where T : Component
    {
        static T it;
        public static T Get
        {
            get
            {
                if (it == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    Object.DontDestroyOnLoad(go);
                    it = go.AddComponent<T>();
                }
                return it;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene switches whole at the start of the next frame that allows activation; Unity
        /// loads it over several frames.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.loading = new AsyncOperation { scene = sceneName };
    }
}

namespace UnityEngine.EventSystems
{
    public class EventTrigger { }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector { }
}
