// Stand-in for Unity's UnityEngine and UnityEngine.SceneManagement: a plain headless engine with
// only the members that src/ and example/ call. It is not Unity. Engine, at the bottom, is the
// stand-in's own host side: the example registers scene builders there, holds keys and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        static bool Alive(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;

        // As in Unity, a destroyed object reads as null.
        public static implicit operator bool(Object obj) => Alive(obj);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Marks the object and its components destroyed at once; Unity waits until the end of the
        /// frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            if (!ReferenceEquals(obj, null))
            {
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g && g.name == name);

        /// <summary>
        /// Unity runs Awake inside AddComponent; here only Engine.Load runs Awake, for scripts its
        /// builder added.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault(c => c);

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var component in components.ToArray())
            {
                received |= component.Call(methodName, value);
            }
            if (!received)
            {
                Console.WriteLine($"SendMessage {methodName} has no receiver on {name}");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        // Calls a method by name, private ones too, with the value when it takes one.
        internal bool Call(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (!this || method == null)
            {
                return false;
            }
            var arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            return true;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }
    }

    // A renderer in Unity; here it only holds what is set on it.
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    // Missing art and sound are blank placeholders with a name.
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        // The clips played, for the host to print.
        public readonly List<string> PlayedClips = new List<string>();

        /// <summary>
        /// Only records the clip's name and ignores the volume; Unity plays the sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            PlayedClips.Add(clip ? clip.name : "(none)");
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 everywhere; in Unity, deltaTime inside Update is the real frame time.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    /// <summary>
    /// Only seven keys, numbered 0 to 6, where Unity numbers them otherwise (Space is 32 there).
    /// </summary>
    public enum KeyCode { Space, LeftArrow, RightArrow, DownArrow, F1, F2, F3 }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.HeldKeys.Contains(key);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only; Unity saves these values between runs.
        /// </summary>
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public static class Screen
    {
        /// <summary>
        /// Does nothing here; Unity changes the window.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    /// <summary>The stand-in's host side: scene builders, held keys and the frame loop.</summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        public static string Scene { get; private set; }
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static string pendingScene;
        static int frame;

        /// <summary>An empty world: every object gone, no key held, no saved value, time 0.</summary>
        public static void Reset()
        {
            GameObject.all.ForEach(Object.Destroy);
            GameObject.all.Clear();
            behaviours.Clear();
            invokes.Clear();
            HeldKeys.Clear();
            PlayerPrefs.values.Clear();
            pendingScene = Scene = null;
            frame = 0;
            Time.time = 0;
        }

        /// <summary>Destroys all that is not kept, builds the scene, then runs Awake on its behaviours.</summary>
        public static void Load(string scene)
        {
            GameObject.all.Where(g => !g.kept).ToList().ForEach(Object.Destroy);
            GameObject.all.RemoveAll(g => !g);
            behaviours.RemoveAll(b => !b);
            int first = behaviours.Count;
            Scenes[scene]();
            Scene = scene;
            behaviours.Skip(first).ToList().ForEach(b => b.Call("Awake"));
        }

        public static void Step()
        {
            Time.time = ++frame * Time.deltaTime;
            foreach (var behaviour in behaviours.ToArray())
            {
                if (behaviour && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            // Every live script gets one FixedUpdate and one Update per step, disabled ones too,
            // unlike Unity, which skips disabled scripts and may run FixedUpdate zero or several
            // times a frame.
            behaviours.ToList().ForEach(b => b.Call("FixedUpdate"));
            behaviours.ToList().ForEach(b => b.Call("Update"));
            foreach (var due in invokes.Where(i => i.time <= Time.time + 0.001f).ToList())
            {
                invokes.Remove(due);
                due.behaviour.Call(due.method);
            }
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
            {
                Step();
            }
        }

        /// <summary>Holds the key while the seconds of frames run, then lets go.</summary>
        public static void Hold(KeyCode key, float seconds)
        {
            HeldKeys.Add(key);
            Run(seconds);
            HeldKeys.Remove(key);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
