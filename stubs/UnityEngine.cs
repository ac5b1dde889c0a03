// Stand-in for the Unity engine (UnityEngine): objects, components and their lifecycle, frames,
// time, PlayerPrefs, Resources and the Android bridge, with only what the game's scripts, the
// example and the tests call. Physics and rendering are not simulated: the host steps frames and
// sends the trigger messages itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>As in Unity, a missing or destroyed object reads as false.</summary>
        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !obj.destroyed;
        }

        /// <summary>Copies the object with its children and components, under parent, keeping local values.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // Unlike Unity, the copy keeps the original's name without the (Clone) suffix.
            GameObject copy = original.Copy(parent);
            copy.Wake();
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Wake();
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.Live().SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        /// <summary>The objects of the loaded scene.</summary>
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            Attach(transform);
            scene.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal static IEnumerable<GameObject> Live()
        {
            return scene.Where(go => go.activeInHierarchy).ToArray();
        }

        /// <summary>Finds an active object by name, or by a path of names ending at it.</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            return Live().FirstOrDefault(go => go.EndsWith(path));
        }

        bool EndsWith(string[] path)
        {
            Transform t = transform;
            for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t == null || t.gameObject.name != path[i])
                    return false;
            }
            return true;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Live().FirstOrDefault(go => go.tag == tag);
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy)
                Wake();
            else if (wasActive && !activeInHierarchy)
                Send(this, "OnDisable");
        }

        /// <summary>Awake (once) and OnEnable on each behaviour here and in the active children.</summary>
        internal void Wake()
        {
            if (!activeInHierarchy)
                return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                b.Wake();
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Wake();
        }

        static void Send(GameObject go, string method)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                b.Call(method);
            foreach (Transform child in go.transform.children.Where(c => c.gameObject.activeSelf).ToArray())
                Send(child.gameObject, method);
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        /// <summary>A RectTransform added to an object becomes its transform, as on UI objects.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            if (component is Transform rect)
            {
                rect.SetParent(transform.parent);
                transform.SetParent(null);
                components.Remove(transform);
                transform = rect;
            }
            if (component is MonoBehaviour b && activeInHierarchy)
                b.Wake();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(components.OfType<T>());
                foreach (Transform child in transform.children)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        /// <summary>Calls the named method on each behaviour of this object, as the physics does for triggers.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A method is matched by name and argument count, and a missing receiver is silently
            // skipped, where Unity by default logs an error.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                b.Call(methodName, value);
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            copy.transform.localScale = transform.localScale;
            // Each component is a shallow MemberwiseClone: a field that pointed into the original
            // hierarchy still points there in the copy, where Unity would redirect it to the
            // matching copied object.
            foreach (Component c in components.Where(c => !(c is Transform)))
                copy.Attach(c.Clone());
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }

        /// <summary>The scene's objects go, as on a scene load.</summary>
        internal static void UnloadAll()
        {
            // Objects are only flagged destroyed and dropped; no OnDisable or OnDestroy is called,
            // unlike a Unity scene unload.
            foreach (GameObject go in scene)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            scene.Clear();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        bool _awoken;
        internal bool _started;

        /// <summary>Runs the routine to its end at once: every wait counts as done.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // A yielded IEnumerator is not run as a nested routine, unlike Unity, and no Coroutine
            // handle is returned.
            while (routine.MoveNext())
            {
            }
        }

        internal void Wake()
        {
            if (!_awoken)
            {
                _awoken = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        internal void Call(string method, params object[] args)
        {
            MethodInfo m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(mi => mi.Name == method && mi.GetParameters().Length == args.Length);
            if (m != null)
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy._awoken = false;
            copy._started = false;
            return copy;
        }
    }

    /// <summary>
    /// World pose is the parent's plus the local one: children are not rotated or scaled.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Transform parent
        {
            get { return _parent; }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Vector3 eulerAngles
        {
            get { return _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = _parent == null ? value : value - _parent.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Vector3 angles = eulerAngles;
            if (_parent != null)
                _parent.children.Remove(this);
            _parent = parent;
            if (parent != null)
                parent.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                eulerAngles = angles;
            }
        }

        /// <summary>A child by name, active or not.</summary>
        public Transform Find(string name)
        {
            // Only direct children match, by exact name; Unity's Transform.Find also accepts a
            // path such as a/b.
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true for good, where Unity clears it when the clip ends; no sound is
            // made.
            isPlaying = true;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
        }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
    }

    /// <summary>The host's side: it steps the frames and starts each test afresh.</summary>
    public static class Engine
    {
        /// <summary>One frame: a pending scene load, then Start for new behaviours, then Update.</summary>
        public static void Step(float seconds)
        {
            SceneManager.Update();
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b._started))
            {
                if (b.gameObject.activeInHierarchy)
                {
                    b._started = true;
                    b.Call("Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b._started))
            {
                // Behaviours have no enabled flag here: a started behaviour on an active object
                // always gets Update, where Unity skips a disabled one.
                if (b.gameObject.activeInHierarchy)
                    b.Call("Update");
            }
        }

        static MonoBehaviour[] Behaviours()
        {
            return GameObject.scene.SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();
        }

        /// <summary>No scene, empty PlayerPrefs, time at zero, and a fresh activity and log.</summary>
        public static void Reset()
        {
            SceneManager.Reset();
            GameObject.UnloadAll();
            PlayerPrefs.DeleteAll();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            AndroidJavaObject.Activity.Calls.Clear();
            AndroidJavaObject.Activity.Answers.Clear();
            Debug.Logs.Clear();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    /// <summary>Kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return _values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            _values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            _values[key] = value;
        }

        public static void DeleteAll()
        {
            _values.Clear();
        }

        public static void Save()
        {
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A TextAsset from the text file under the game's Resources folder; anything else (prefab
        /// art) is a blank GameObject named after its path, outside the scene.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(TextAsset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
            }
            GameObject placeholder = new GameObject(path);
            GameObject.scene.Remove(placeholder);
            return placeholder;
        }
    }

    public static class Debug
    {
        /// <summary>Every line logged since the last Engine.Reset.</summary>
        public static readonly List<string> Logs = new List<string>();

        public static void Log(object message)
        {
            Logs.Add(message + string.Empty);
            Console.WriteLine("  [log] " + message);
        }

        public static void LogError(object message)
        {
            // Unlike Unity, an error is an ordinary log line with this prefix, not a separate
            // error entry.
            Log("error: " + message);
        }
    }

    public static class Random
    {
        static readonly System.Random _random = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max)
        {
            return _random.Next(min, max);
        }
    }

    public enum RuntimePlatform
    {
        Android
    }

    /// <summary>The game is an Android build.</summary>
    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static void Quit()
        {
            // Only logged: the program keeps running, where Unity would close the player.
            Debug.Log("Application.Quit");
        }
    }

    /// <summary>
    /// The Android activity's stand-in (the ad SDK's side): each call is logged and kept; a query
    /// answers default(T) unless a test has set an answer for that method name.
    /// </summary>
    public class AndroidJavaObject
    {
        public static readonly AndroidJavaObject Activity = new AndroidJavaObject();

        public readonly List<(string Method, object[] Args)> Calls = new List<(string Method, object[] Args)>();
        public readonly Dictionary<string, object> Answers = new Dictionary<string, object>();

        public void Call(string methodName, params object[] args)
        {
            Calls.Add((methodName, args));
            Debug.Log("activity " + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Answers.TryGetValue(methodName, out object answer) ? (T)answer : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string _className;

        public AndroidJavaClass(string className)
        {
            _className = className;
        }

        /// <summary>UnityPlayer.currentActivity is the activity; other fields are not there.</summary>
        public T GetStatic<T>(string fieldName)
        {
            object value = _className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? Activity : null;
            return (T)value;
        }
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

        public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);
        public static readonly Vector3 one = new Vector3(1f, 1f, 1f);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString()
        {
            // Components are printed in full in the invariant culture, e.g. (0, 1.5, -1), where
            // Unity rounds each to a fixed number of decimals.
            return FormattableString.Invariant($"({x}, {y}, {z})");
        }
    }

    /// <summary>Kept as its Euler angles: nothing here turns vectors.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = euler };
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public static readonly Color gray = new Color { r = 0.5f, g = 0.5f, b = 0.5f, a = 1f };
        public static readonly Color white = new Color { r = 1f, g = 1f, b = 1f, a = 1f };
    }
}
