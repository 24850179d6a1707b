// Stand-in for the Unity engine: only the members the game's scripts call, plus the scene list
// and frame loop that example/ drives. Nothing is rendered and there is no physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Console.WriteLine(name + (value ? " shown" : " hidden"));
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, which runs Awake at once when a component is added to an active
            // object, this does not call Awake; Awake runs only for scripts present when LoadScene
            // builds a scene.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A tag that no object has, or one that is not defined, gives null here; Unity throws for
        /// an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => SceneManager.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);

        public override string ToString() => name + (activeSelf ? " (shown)" : " (hidden)");
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 down => new Vector3(0, -1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public class Transform : Component
    {
        public Vector3 position;

        // Turns the position by angle degrees about the axis through point (Rodrigues' rotation).
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            // Only the position turns. This Transform keeps no rotation, while Unity's
            // RotateAround also turns the rotation.
            double radians = angle * Math.PI / 180, length = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
            Vector3 k = axis * (float)(1 / length), v = position - point;
            var cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
            position = point + v * cos + cross * sin + k * ((k.x * v.x + k.y * v.y + k.z * v.z) * (1 - cos));
        }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel => SceneManager.current;
        public static string loadedLevelName => SceneManager.scenes[SceneManager.current].Key;

        // Takes effect once the current frame is over.
        public static void LoadLevel(int index) => SceneManager.pending = index;

        /// <summary>
        /// Prints the address instead of opening it in a browser as Unity would.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    // Saved as key=value lines in a file in the working directory, so progress outlives a restart.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            if (prefs.TryGetValue(key, out int old) && old == value) return;
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(pair => pair.Key + "=" + pair.Value));
            Console.WriteLine("saved " + key + " = " + value);
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill;

        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
    }
}

namespace UnityEngine.SceneManagement
{
    // The build settings' scenes by index, and the frame loop.
    public static class SceneManager
    {
        internal static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static int current;
        internal static int? pending;

        public static IEnumerable<Component> components => objects.SelectMany(o => o.components);

        static IEnumerable<MonoBehaviour> active => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>());

        public static void Add(int index, string name, Action build) => scenes[index] = new KeyValuePair<string, Action>(name, build);

        public static void LoadScene(int index)
        {
            objects = new List<GameObject>();
            current = index;
            pending = null;
            Console.WriteLine("scene " + index + " " + scenes[index].Key + " loaded");
            // Unlike Unity's LoadScene, which finishes the load in a later frame, the scene is
            // built and its scripts' Awake run within this call.
            scenes[index].Value();
            foreach (var script in active) script.Call("Awake");
        }

        // Start before a script's first Update, then the player's input, then Update on every active
        // object, then any level load.
        public static void Frame(float seconds, Action input = null)
        {
            Time.deltaTime = seconds * Time.timeScale;
            foreach (var script in active.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            input?.Invoke();
            foreach (var script in active.Where(s => s.started)) script.Call("Update");
            if (pending != null) LoadScene(pending.Value);
        }
    }
}
