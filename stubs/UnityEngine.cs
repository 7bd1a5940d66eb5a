// Stand-in for the Unity engine: only the members the scripts and the example call, plain objects with
// no physics and no drawing, and the engine's frame loop (Engine) that the example drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Removes at once, where Unity waits until after the current update loop; Frame then skips
        /// a removed object for the rest of that frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component c) c.gameObject.components.Remove(c);
            else Engine.objects.Remove((GameObject)obj);
        }

        // An active copy in the scene, with copies of the original's components.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject from = (GameObject)original;
            GameObject copy = new GameObject(from.name + "(Clone)") { tag = from.tag, layer = from.layer };
            copy.components.Clear();
            foreach (Component c in from.components)
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag: Unity also calls OnEnable or OnDisable on the object's scripts,
        /// which this stub never does.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        // Calls the method of that name, private or public, on each script of this object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(script, methodName, value);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
    }

    // The engine's loop: the example builds the scene, sets the input and runs frames.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        // A fresh start: an empty scene, nothing saved, time running, sound on.
        public static void Reset()
        {
            objects.Clear();
            started.Clear();
            PlayerPrefs.values.Clear();
            Time.timeScale = 1;
            AudioListener.pause = false;
        }

        public static void Frame()
        {
            List<GameObject> scene = objects.ToList();
            foreach (GameObject o in scene.Where(o => o.activeInHierarchy))
                foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList())
                    if (started.Add(script)) Call(script, "Start");
            if (Input.mouseDown)
            {
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit) hit.collider.gameObject.SendMessage("OnMouseDown");
            }
            foreach (string step in new[] { "Update", "LateUpdate" })
                foreach (GameObject o in scene.Where(o => objects.Contains(o)))
                    foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList())
                        if (o.activeInHierarchy && started.Contains(script)) Call(script, step);
            Input.keys.Clear();
            Input.mouseDown = false;
        }

        // As in Unity, a script's exception is logged and the game goes on.
        internal static void Call(MonoBehaviour script, string methodName, object value = null)
        {
            MethodInfo m = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }

    public class Animator : Component
    {
        public float speed = 1;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component { }

    // A unit box around its object's position, for hits.
    public class BoxCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine("sound: " + name + " plays " + clip?.name);
        public void Stop() => Console.WriteLine("sound: " + name + " stops");
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Camera : Component
    {
        public static Camera main;
        /// <summary>
        /// The last camera built becomes Camera.main, whatever its tag; Unity's Camera.main is the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public Camera() { main = this; }
        // Screen points are taken relative to the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(p.x + transform.position.x, p.y + transform.position.y, 0);
    }

    public enum KeyCode { Space, LeftArrow, RightArrow }

    // Set by the host for one frame.
    public static class Input
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool mouseDown;
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        // The first active collider whose box holds the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D
            {
                collider = Engine.objects.Where(o => o.activeInHierarchy)
                    .Select(o => o.GetComponent<BoxCollider2D>())
                    .FirstOrDefault(c => c != null && Math.Abs(origin.x - c.transform.position.x) <= 0.5f && Math.Abs(origin.y - c.transform.position.y) <= 0.5f)
            };
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string>();
        /// <summary>
        /// An unknown name gets the next free number from 8 up, where Unity returns -1 for a layer
        /// that is not defined.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.Contains(layerName)) layers.Add(layerName);
            return 8 + layers.IndexOf(layerName);
        }
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
