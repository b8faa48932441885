// Stand-in for the Unity engine and TextMeshPro: only what the project's scripts, the start and the
// tests call. PlayerLoop.RunFrame stands for one frame of the engine's player loop.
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

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            new GameObject(original.name + "(Clone)") { transform = { position = position } };

        /// <summary>
        /// This counts components on inactive objects too, unlike Unity, whose FindObjectsOfType
        /// skips inactive ones by default.
        /// </summary>
        public static T[] FindObjectsOfType<T>() => GameObject.live.SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> live = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public Transform transform = new Transform();
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            live.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Inactive objects are found here too, unlike Unity's GameObject.Find, which returns only
        /// active ones.
        /// </summary>
        public static GameObject Find(string name) => live.Find(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
    }

    public class MonoBehaviour : Component
    {
        internal static List<IEnumerator> coroutines = new List<IEnumerator>();
        internal bool started;

        // As in the engine, a coroutine runs up to its first yield at once.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(routine);
        }

        public static void print(object message) => Console.WriteLine(message);

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public static class PlayerLoop
    {
        public static void RunFrame()
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    // Awake waits for the first frame here, unlike Unity, which calls it when the
                    // component is added; inactive objects also get Update here, unlike Unity.
                    behaviour.Call("Awake");
                    behaviour.Call("Start");
                }
                behaviour.Call("Update");
            }
            // Each running coroutine goes on to its next yield; yield return null waits a frame.
            foreach (IEnumerator routine in MonoBehaviour.coroutines.ToArray())
                if (!routine.MoveNext()) MonoBehaviour.coroutines.Remove(routine);
        }
    }

    public class Transform { public Vector3 position; }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    }

    public struct Quaternion { public static Quaternion identity; }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarningFormat(string format, params object[] args) => Console.WriteLine(format, args);
    }

    public static class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // One instance a path, made on its first load, as the engine keeps a loaded asset.
        public static Object Load(string path, Type type)
        {
            if (!loaded.TryGetValue(path, out Object asset)) loaded[path] = asset = (Object)Activator.CreateInstance(type);
            return asset;
        }
    }

    public class ScriptableObject : Object { }
    public class Sprite : Object { }
    public class SpriteRenderer : Component { public Sprite sprite; }
    public class ExecuteInEditMode : Attribute { }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);

        public static void InitState(int seed) => generator = new System.Random(seed);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { public Sprite sprite; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        // As in the engine, the objects of the scene before end, and their coroutines with them.
        public static void LoadScene(string sceneName)
        {
            // The scene changes at once here, unlike Unity, where LoadScene completes in the next
            // frame.
            GameObject.live.Clear();
            MonoBehaviour.coroutines.Clear();
            active.name = sceneName;
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component { public string text; }
    public class TMP_InputField : UnityEngine.Component { public string text; }
}
