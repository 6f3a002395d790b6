// Stand-in for the Unity engine's object model and player loop: only what src/ calls, plus Host, the
// frame loop that example/ and tests/ drive in place of the engine. No engine runs here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return (object)obj != null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.Resume(routine);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 forward = new Vector3(0, 0, 1);
        public Transform parent;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The host's side of the engine: builds no scene itself, but runs frames over the objects the
    /// host created, as the player loop would.
    /// </summary>
    public static class Host
    {
        static double time;
        static readonly List<(IEnumerator routine, double resumeAt)> waiting = new List<(IEnumerator, double)>();

        /// <summary>
        /// Forgets every object and coroutine, as loading a new scene would.
        /// </summary>
        public static void NewScene()
        {
            GameObject.all.Clear();
            waiting.Clear();
        }

        /// <summary>
        /// Runs one frame of deltaTime seconds: Start where not yet run, Update, due coroutines,
        /// OnGUI; presses made before it count in this frame only.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Started())
            {
                Send(behaviour, "Update");
            }
            foreach (var entry in waiting.ToArray())
            {
                if (time >= entry.resumeAt)
                {
                    waiting.Remove(entry);
                    Resume(entry.routine);
                }
            }
            foreach (MonoBehaviour behaviour in Started())
            {
                Send(behaviour, "OnGUI");
            }
            Input.pressed.Clear();
            Cardboard.SDK.Triggered = false;
        }

        /// <summary>
        /// Sends OnApplicationPause to every behaviour, as the phone does when the app leaves or
        /// regains the foreground.
        /// </summary>
        public static void Pause(bool pauseStatus)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Send(behaviour, "OnApplicationPause", pauseStatus);
            }
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                waiting.Add((routine, time + (wait == null ? 0 : wait.seconds)));
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }

        static IEnumerable<MonoBehaviour> Started()
        {
            return Behaviours().Where(b => b.started && b.gameObject.activeInHierarchy);
        }

        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(behaviour, args);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        internal static readonly HashSet<string> pressed = new HashSet<string>();

        /// <summary>
        /// Host side: presses "Mouse0" or a named button such as "Jump" for the next frame.
        /// </summary>
        public static void Press(string button)
        {
            pressed.Add(button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return pressed.Contains("Mouse" + button);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return pressed.Contains(buttonName);
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum RuntimePlatform
    {
        LinuxPlayer, Android, IPhonePlayer
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        /// <summary>The last address OpenURL was asked to open; no browser runs here.</summary>
        public static string openedURL;

        public static void OpenURL(string url)
        {
            openedURL = url;
            Debug.Log("Opening URL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }
}
