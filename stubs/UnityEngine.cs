// Stand-in for the Unity engine: a plain in-memory object model that runs the scripts' messages, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    // Stand-in only: the scene, frames and keys that the Unity player would run.
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static bool HasQuit;
        internal static float time;
        internal static KeyCode? pressedKey;
        private static readonly List<(float due, Action action)> timers = new List<(float, Action)>();

        public static void RunFrame(float deltaTime)
        {
            time += deltaTime;
            var behaviours = Objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.awoken))
            {
                behaviour.Wake();
            }

            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }

            behaviours.ForEach(b => b.Send("Update"));
            foreach (var timer in timers.Where(t => t.due <= time).ToList())
            {
                timers.Remove(timer);
                timer.action();
            }

            pressedKey = null;
        }

        public static void PressKey(KeyCode key)
        {
            pressedKey = key;
        }

        public static void Reset()
        {
            Objects.ToList().ForEach(Object.Destroy);
            timers.Clear();
            time = 0;
            HasQuit = false;
        }

        internal static void Schedule(float delay, Action action)
        {
            timers.Add((time + delay, action));
        }

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Schedule((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(routine));
            }
        }

        internal static Type FindType(string fullName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).First(t => t != null);
        }
    }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            // Only new components of the original's types are added, so field values and child
            // objects are not copied, unlike Unity's Instantiate, which clones both.
            var copy = new GameObject(original.name + "(Clone)");
            foreach (var component in original.components)
            {
                copy.AddComponent(component.GetType());
            }

            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject still listed in Engine.Objects is handled, and at once; any other
            // Object is ignored, unlike Unity, which also destroys components and waits until the
            // end of the frame.
            if (obj is GameObject gameObject && Engine.Objects.Remove(gameObject))
            {
                gameObject.SetActive(false);
                foreach (var behaviour in gameObject.GetComponents<MonoBehaviour>())
                {
                    behaviour.Send("OnDestroy");
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.Objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform => GetComponent<Transform>() ?? AddComponent<Transform>();

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            // Awake is not sent here but on the next RunFrame, unlike Unity, which calls Awake
            // inside AddComponent when the GameObject is active.
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }

            activeSelf = value;
            foreach (var behaviour in GetComponents<MonoBehaviour>())
            {
                if (value)
                {
                    behaviour.Wake();
                }
                else if (behaviour.awoken)
                {
                    behaviour.Send("OnDisable");
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(time, () => Send(methodName));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(routine);
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }

            Send("OnEnable");
        }

        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(this, null);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
    }

    public class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D;
    }

    public class Animator : Component
    {
        private static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        public static int StringToHash(string name)
        {
            var hash = name.Aggregate(17, (h, c) => h * 31 + c);
            names[hash] = name;
            return hash;
        }

        public void SetTrigger(int id)
        {
            Console.WriteLine($"Animator {gameObject.name}: trigger {names[id]}");
        }
    }

    public class ParticleSystem : Component
    {
        private float playingUntil;

        public bool isPlaying => Engine.time < playingUntil;

        public void Play()
        {
            // Every play lasts exactly one second of engine time in this stub, unlike Unity, where
            // the system's own duration and looping decide.
            playingUntil = Engine.time + 1;
        }
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("Sound played: " + clip.name);
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class ScriptableObject : Object
    {
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var name = Path.GetFileName(path);
            if (File.Exists(file + ".asset"))
            {
                var json = File.ReadAllText(file + ".asset");
                var type = Engine.FindType(JsonDocument.Parse(json).RootElement.GetProperty("m_Script").GetString());
                var asset = (Object)JsonSerializer.Deserialize(json, type, new JsonSerializerOptions { IncludeFields = true });
                asset.name = name;
                return asset;
            }

            if (File.Exists(file + ".txt"))
            {
                return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
            }

            if (File.Exists(file + ".png"))
            {
                return new Sprite { name = name };
            }

            if (!File.Exists(file + ".prefab"))
            {
                return null;
            }

            var prefab = new GameObject(name);
            Engine.Objects.Remove(prefab);
            foreach (var componentType in File.ReadAllLines(file + ".prefab"))
            {
                prefab.AddComponent(Engine.FindType(componentType));
            }

            return prefab;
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator *(float d, Vector3 a)
        {
            return new Vector3(d * a.x, d * a.y, d * a.z);
        }

        public override string ToString()
        {
            return $"({x}, {y}, {z})";
        }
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

        public static Color white => new Color(1, 1, 1, 1);

        public override string ToString()
        {
            return $"({r}, {g}, {b}, {a})";
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.pressedKey == key;
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            // Only sets HasQuit, so the caller keeps running, unlike a Unity player build, which
            // closes.
            Console.WriteLine("Application quit");
            Engine.HasQuit = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("URL opened: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }
    }

    public class PropertyAttribute : Attribute
    {
        public int order { get; set; }
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SpaceAttribute : PropertyAttribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>
        /// Empty in this stub, unlike Unity, which resizes the RectTransform to the sprite's pixel
        /// size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            // Only prints; the current objects stay in Engine.Objects, unlike Unity, which unloads
            // the current scene's objects when loading a scene this way.
            Console.WriteLine("Scene loaded: " + sceneName);
        }
    }
}
