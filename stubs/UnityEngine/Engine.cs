// Stand-in for the Unity engine (UnityEngine): only what the scripts use; no rendering, layout, physics or hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal string tag;
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            Host.Objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// A missing name makes a new empty object here, where Unity's Find returns null.
        /// </summary>
        public static GameObject Find(string name) => Host.Objects.Find(o => o.name == name) ?? new GameObject(name);

        /// <summary>
        /// An unmatched tag makes a new object with that name and tag, where Unity returns null.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Host.Objects.Find(o => o.tag == tag) ?? new GameObject(tag) { tag = tag };

        /// <summary>
        /// A missing component is added and returned, where Unity's GetComponent returns null.
        /// </summary>
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType) ?? AddComponent(type);

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        /// <summary>
        /// Only this object is searched, since there is no hierarchy, unlike Unity, which also
        /// walks up the parents.
        /// </summary>
        public T GetComponentInParent<T>() where T : Component => GetComponent<T>();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // Adding a script fills its serialized fields as loading a scene would.
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour script)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                    var t = field.FieldType;
                    if (t == typeof(GameObject)) field.SetValue(script, Find(field.Name));
                    else if (typeof(Component).IsAssignableFrom(t)) field.SetValue(script, Find(field.Name).GetComponent(t));
                    else if (typeof(Object).IsAssignableFrom(t)) { var asset = (Object)Activator.CreateInstance(t); asset.name = field.Name; field.SetValue(script, asset); }
                    else if (t.IsClass && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false)) field.SetValue(script, Activator.CreateInstance(t));
                }
                Host.starting.Add(script);
            }
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine };
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    public class ScriptableObject : Object { }
    public class Texture2D : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        // The speaker's stand-in: says which clip it plays.
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class YieldInstruction
    {
        internal virtual Func<bool> Until() => () => true;
    }

    public class WaitForSeconds : YieldInstruction
    {
        readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
        internal override Func<bool> Until() { var end = Time.time + seconds; return () => Time.time >= end; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
        internal override Func<bool> Until() { var end = Time.unscaledTime + seconds; return () => Time.unscaledTime >= end; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal Func<bool> ready;
        internal bool done;

        internal override Func<bool> Until() => () => done;

        internal void Step()
        {
            try { done = !routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); done = true; }
            if (!done) ready = (routine.Current as YieldInstruction ?? new YieldInstruction()).Until();
        }
    }

    public static class Time
    {
        /// <summary>
        /// The step is fixed at 0.02 s, where Unity measures each frame, so 50 frames make one
        /// second.
        /// </summary>
        public static float unscaledDeltaTime => 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => unscaledDeltaTime * timeScale;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
        public static void LogException(Exception exception) => LogError(exception.GetType().Name + ": " + exception.Message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public record struct Color(float r, float g, float b, float a = 1f)
    {
        public static Color red => new Color(1f, 0f, 0f);
        public static Color green => new Color(0f, 1f, 0f);
        public static Color white => new Color(1f, 1f, 1f);
        /// <summary>
        /// Red, green and white print by name and other colors print unformatted floats, where
        /// Unity prints "RGBA(1.000, 0.000, 0.000, 1.000)".
        /// </summary>
        public override string ToString() => this == red ? "red" : this == green ? "green" : this == white ? "white" : $"RGBA({r}, {g}, {b}, {a})";
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    // Kept in a file (setting PLAYERPREFS, default in the home folder) so a saved login outlives a restart.
    public static class PlayerPrefs
    {
        static string loaded;
        static Dictionary<string, string> values;

        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS")
            ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs.json");

        static Dictionary<string, string> Values
        {
            get
            {
                if (loaded != Path)
                {
                    loaded = Path;
                    values = File.Exists(loaded) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loaded)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static string GetString(string key) => Values.GetValueOrDefault(key, "");
        public static void SetString(string key, string value) => Values[key] = value;
        public static int GetInt(string key) => int.TryParse(GetString(key), out var value) ? value : 0;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static void Save() => File.WriteAllText(Path, JsonSerializer.Serialize(Values));
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    // The stand-in's side for the host (player/): the scene table, the current scene's objects and the frame loop.
    public static class Host
    {
        public static (string name, Type script)[] Scenes;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string next;

        public static IEnumerable<MonoBehaviour> Scripts => Objects.SelectMany(o => o.GetComponents<MonoBehaviour>());

        public static void Load(string scene)
        {
            next = null;
            Objects.Clear();
            starting.Clear();
            coroutines.Clear();
            Console.WriteLine("scene: " + scene);
            new GameObject(scene).AddComponent(Scenes.First(s => s.name == scene).script);
        }

        // One frame: a scene asked for is built, then Start for new scripts, Update, and the coroutines due.
        public static void Frame()
        {
            if (next != null) Load(next);
            Time.time += Time.deltaTime;
            Time.unscaledTime += Time.unscaledDeltaTime;
            foreach (var script in starting.ToArray()) { starting.Remove(script); Send(script, "Start"); }
            foreach (var script in Scripts.ToArray()) Send(script, "Update");
            foreach (var coroutine in coroutines.ToArray())
                if (!coroutine.done && coroutine.ready()) coroutine.Step();
            coroutines.RemoveAll(c => c.done);
        }

        // Calls a script's method, as the engine or a wired button does; what it throws is printed and the game goes on.
        public static bool Send(MonoBehaviour script, string method, params object[] args)
        {
            var m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            try { m.Invoke(script, m.GetParameters().Length == 0 ? null : args); }
            catch (Exception e) { Debug.LogException(e.InnerException ?? e); }
            return true;
        }
    }
}
