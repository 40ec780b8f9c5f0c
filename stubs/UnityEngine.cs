// Stand-in for the Unity engine: only the members the scripts and the game's classes call, plus Host.Frame,
// which plays one frame the way Unity's player loop does. Not Unity; it lets the plugin run as a console program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string mName = "New Game Object";
        public virtual string name { get => mName; set => mName = value; }

        /// <summary>
        /// Does nothing here; Unity keeps the object through scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.all.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject()
        {
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public GameObject(string name) : this() { this.name = name; }

        /// <summary>
        /// Matches every object by name, earliest made first; Unity's Find skips inactive objects.
        /// </summary>
        public static GameObject Find(string name) => all.Find(g => g.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // this object and every object below it through Transform.parent, in creation order
        public T[] GetComponentsInChildren<T>() where T : Component =>
            all.Where(g => IsBelow(g.transform)).SelectMany(g => g.components.OfType<T>()).ToArray();

        bool IsBelow(Transform t) => t != null && (t.gameObject == this || IsBelow(t.parent));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public void StartCoroutine(string methodName) =>
            Host.Step((IEnumerator)GetType().GetMethod(methodName, Any).Invoke(this, null));

        // calls the behaviour's method of that name, as Unity calls Awake, Update and messages
        internal void Call(string method, params object[] args) => GetType().GetMethod(method, Any)?.Invoke(this, args);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only and lost on exit; Unity's PlayerPrefs persist on the device.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        // the touches on the screen this frame, set by the host
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Time
    {
        /// <summary>
        /// Moves only when Host.Frame adds seconds; Unity's follows the real clock.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    // Stand-in only: the host's side of Unity's player loop.
    public static class Host
    {
        static readonly List<Action> messages = new List<Action>();
        static readonly List<(IEnumerator routine, float resumeAt)> routines = new List<(IEnumerator, float)>();

        // a message from the Java side, delivered on the next frame
        internal static void Send(string objectName, string method, string text) =>
            messages.Add(() => GameObject.Find(objectName)?.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(method, text)));

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, Time.realtimeSinceStartup + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        // plays one frame: the clock moves on by the seconds given, then messages, coroutines and Update run
        public static void Frame(float seconds)
        {
            Time.realtimeSinceStartup += seconds;
            Action[] due = messages.ToArray();
            messages.Clear();
            foreach (Action message in due)
                message();
            foreach (var r in routines.ToArray())
                if (Time.realtimeSinceStartup >= r.resumeAt && routines.Remove(r))
                    Step(r.routine);
            foreach (MonoBehaviour behaviour in GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
                behaviour.Call("Update");
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly object target;
        protected readonly Type type;

        internal AndroidJavaObject(object target, Type type)
        {
            this.target = target;
            this.type = type;
        }

        public T Call<T>(string methodName, params object[] args) => Invoke<T>(methodName, args);

        // calls the stand-in's member by name and argument types, handing Java objects over as what they wrap
        protected T Invoke<T>(string methodName, object[] args)
        {
            object[] values = args.Select(a => a is AndroidJavaObject o ? o.target : a).ToArray();
            return Wrap<T>(type.GetMethod(methodName, values.Select(v => v.GetType()).ToArray()).Invoke(target, values));
        }

        protected static T Wrap<T>(object value) =>
            typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value, value.GetType()) : (T)value;

        /// <summary>
        /// Does nothing here; Unity's frees the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        // "a.b.C" reaches the C# stand-in class of that full name
        public AndroidJavaClass(string className) : base(null, Type.GetType(className, true)) { }

        public void CallStatic(string methodName, params object[] args) => Invoke<object>(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Invoke<T>(methodName, args);
        public T GetStatic<T>(string fieldName) => Wrap<T>(type.GetField(fieldName).GetValue(null));
    }
}
