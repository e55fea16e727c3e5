// Stand-in for the Unity engine, which does not run here: only the members that the scripts in src/ and the
// example host call. Engine (at the end) is the host's side: one frame, scene loading and a fresh start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public bool destroyed;

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        // Like Unity, the object goes at the end of the frame.
        public static void Destroy(Object o)
        {
            Engine.doomed.Add(o);
        }

        // Goes once t seconds of game time have passed.
        public static void Destroy(Object o, float t)
        {
            Engine.coroutines.Add(DestroyLater(o, t));
        }

        static IEnumerator DestroyLater(Object o, float t)
        {
            while ((t -= Time.deltaTime) > 0)
            {
                yield return null;
            }
            Destroy(o);
        }

        public static void DestroyObject(Object o)
        {
            Destroy(o);
        }

        /// <summary>
        /// Only a GameObject is accepted here: a component throws InvalidCastException in this
        /// stub, whereas Unity keeps that component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            ((GameObject)o).keep = true;
        }

        /// <summary>
        /// Unlike Unity, which clones the original with its components and fields, this stub gives
        /// a new GameObject holding only a Transform, whatever kind of Object is passed.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return new GameObject(original.name + "(Clone)");
        }
    }

    public class GameObject : Object
    {
        public static List<GameObject> all = new List<GameObject>();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public bool keep;
        public List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        /// <summary>
        /// Unlike Unity, no OnEnable or OnDisable is called; only the flag changes.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// An undefined tag gives null here, whereas Unity throws; only the object's own activeSelf
        /// is checked, not its parents'.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return all.FirstOrDefault(g => g.activeSelf && g.tag == tag);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        /// <summary>
        /// A method that no component has is skipped silently, whereas Unity logs an error by
        /// default when there is no receiver.
        /// </summary>
        public void SendMessage(string method, object value = null)
        {
            foreach (Component c in components.ToList())
            {
                c.Call(method, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public void Call(string method, object value)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
            {
                m.Invoke(this, value == null ? null : new[] { value });
            }
        }
    }

    public class MonoBehaviour : Component
    {
        public bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.coroutines.Add(routine);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent;

        public void Rotate(float x, float y, float z)
        {
            eulerAngles = new Vector3(eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    // No renderer: screen and world points are the same.
    public class Camera : Component
    {
        public static Camera current;

        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindWithTag("MainCamera");
                return g ? g.GetComponent<Camera>() : null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return p;
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            return p;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("Sound: " + clip.name);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    // No sound files ship: a blank clip named by its path.
    public static class Resources
    {
        public static Object Load(string path)
        {
            return new AudioClip { name = path };
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Every frame counts as a fixed tenth of a second, whereas Unity measures the real frame
        /// time.
        /// </summary>
        public static float unscaledDeltaTime = 0.1f;

        public static float deltaTime
        {
            get { return unscaledDeltaTime * timeScale; }
        }
    }

    public enum KeyCode
    {
        None, Return, LeftArrow, RightArrow
    }

    public static class Input
    {
        public static KeyCode pressed;

        public static bool GetKeyDown(KeyCode key)
        {
            return key == pressed;
        }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static string loadedLevelName;

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Engine.pending = index;
        }

        // No renderer: a blank 1x1 picture.
        public static void CaptureScreenshot(string filename, int superSize)
        {
            // superSize is ignored here, whereas Unity multiplies the resolution by it.
            File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg=="));
        }
    }

    /// <summary>
    /// Values stay only in memory and Engine.Reset clears them, whereas Unity stores them on disk.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int v) ? v : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public static class Engine
    {
        public static Action<int> buildScene;
        public static int pending = -1;
        internal static List<IEnumerator> coroutines = new List<IEnumerator>();
        internal static List<Object> doomed = new List<Object>();

        public static void Reset()
        {
            GameObject.all.Clear();
            PlayerPrefs.values.Clear();
            coroutines.Clear();
            doomed.Clear();
            pending = -1;
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }

        public static void Frame()
        {
            StartNew();
            Call("Update");
            foreach (IEnumerator c in coroutines.ToList())
            {
                if (!c.MoveNext())
                {
                    coroutines.Remove(c);
                }
            }
            Camera.current = Camera.main;
            Call("OnWillRenderObject");
            foreach (Object o in doomed)
            {
                o.destroyed = true;
                GameObject.all.Remove(o as GameObject);
                (o as Component)?.gameObject.components.Remove((Component)o);
            }
            doomed.Clear();
            if (pending >= 0)
            {
                int index = pending;
                pending = -1;
                GameObject.all.RemoveAll(g => !g.keep);
                coroutines.Clear();
                buildScene(index);
            }
        }

        static List<MonoBehaviour> Behaviours(bool started)
        {
            return GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.started == started).ToList();
        }

        // Behaviours enabled by a Start are started too, before the frame's updates, as Unity does.
        static void StartNew()
        {
            for (List<MonoBehaviour> fresh = Behaviours(false); fresh.Count > 0; fresh = Behaviours(false))
            {
                foreach (MonoBehaviour b in fresh)
                {
                    b.started = true;
                    b.Call("Awake", null);
                }
                foreach (MonoBehaviour b in fresh)
                {
                    b.Call("Start", null);
                }
            }
        }

        static void Call(string method)
        {
            foreach (MonoBehaviour b in Behaviours(true))
            {
                b.Call(method, null);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float maxValue = 1;
        float current;

        public float value
        {
            get { return current; }
            set { current = Math.Max(0, Math.Min(maxValue, value)); }
        }
    }
}
