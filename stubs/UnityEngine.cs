// Stand-in for the Unity engine: a plain replacement, not the engine, with only the members that
// src/, the example and the tests call. Nothing is rendered; the scene, time and input are global.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Inactive objects are found too.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineHost.Objects.SelectMany(o => o.Components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        private bool _active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // The transform is not in Components, so GetComponent<Transform>() gives null here,
            // where Unity returns it. Every object also gets a RectTransform, where Unity gives a
            // plain Transform.
            transform = new RectTransform { gameObject = this };
            EngineHost.Objects.Add(this);
        }

        public RectTransform transform { get; }
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        private Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!Components.Any(required.m_Type0.IsInstanceOfType))
                    AddComponent(required.m_Type0);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Components.Add(component);
            Wake();
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only stores the flag and wakes pending components; unlike Unity, no OnEnable or
        /// OnDisable is sent.
        /// </summary>
        public void SetActive(bool value)
        {
            _active = value;
            Wake();
        }

        // Awake runs once, when the component is first active in the hierarchy.
        private void Wake()
        {
            if (!activeInHierarchy)
                return;
            foreach (var component in Components.Where(c => !c.Awoken).ToList())
            {
                component.Awoken = true;
                EngineHost.Call(component, "Awake", null);
            }
            foreach (var child in EngineHost.Objects.Where(o => o.transform.parent == transform).ToList())
                child.Wake();
        }

        /// <summary>
        /// A component without the method is skipped silently, where Unity's default logs an error
        /// when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in Components.ToList())
                EngineHost.Call(component, methodName, value);
        }

        /// <summary>
        /// Compares whole names only; Unity reads a name containing / as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => EngineHost.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        internal bool Awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain property: switching it sends no OnEnable or OnDisable, as Unity would.
        /// </summary>
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Started;

        // Runs to the first yield now, then on the frame step.
        public void StartCoroutine(IEnumerator routine)
        {
            float wait = 0f;
            bool Step()
            {
                if (!routine.MoveNext())
                    return false;
                // Only WaitForSeconds waits its time. Any other yielded value, WaitForEndOfFrame
                // included, resumes on the next frame step, where Unity resumes WaitForEndOfFrame
                // late in the same frame.
                wait = (routine.Current as WaitForSeconds)?.Seconds ?? 0f;
                return true;
            }
            if (Step())
                EngineHost.Tick(seconds => (wait -= seconds) > 0f || Step());
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> _children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public int childCount => _children.Count;

        public void SetParent(Transform value)
        {
            parent?._children.Remove(this);
            parent = value;
            value?._children.Add(this);
        }

        /// <summary>
        /// A root object gives 0 and SetSiblingIndex leaves it alone, while Unity orders root
        /// objects among the scene's roots.
        /// </summary>
        public int GetSiblingIndex() => parent == null ? 0 : parent._children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            if (parent == null)
                return;
            parent._children.Remove(this);
            parent._children.Insert(index, this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(parent == null ? 0 : parent.childCount - 1);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1f, 1f, 1f);

        public static Color Lerp(Color from, Color to, float t) =>
            new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys { get; set; }

        public Color Evaluate(float time)
        {
            var keys = colorKeys;
            if (time <= keys[0].time)
                return keys[0].color;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Color.Lerp(keys[i - 1].color, keys[i].color, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].color;
        }
    }

    // Keeps its parameters as set; nothing animates.
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        public readonly List<string> Triggers = new List<string>(); // for the host: every trigger set, in order

        public void SetTrigger(string name) => Triggers.Add(name);
        public void SetBool(string name, bool value) => _bools[name] = value;
        public bool GetBool(string name) => _bools.TryGetValue(name, out var value) && value;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> Played = new List<AudioClip>(); // for the host: what was played

        public void PlayOneShot(AudioClip clip) => Played.Add(clip);
    }

    public class Sprite : Object { }

    public class Material : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("[error] " + message);
    }

    public static class Application
    {
        public static string productName => "Game";
        public static string persistentDataPath { get; set; } // set by the host
        /// <summary>
        /// Only sends OnApplicationQuit to every object; unlike Unity's player, the program keeps
        /// running.
        /// </summary>
        public static void Quit() => EngineHost.Broadcast("OnApplicationQuit");
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static KeyCode[] KeysUp = new KeyCode[0];
        public static bool GetKeyUp(KeyCode key) => KeysUp.Contains(key);
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Mathf
    {
        public static int Min(int a, int b) => Math.Min(a, b);
    }

    // Missing art: a blank asset named by its path.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public float fillAmount { get; set; } = 1f;
        public Material material { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerEnter { get; set; }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction _listeners = delegate { };
        public void AddListener(UnityAction call) => _listeners += call;
        public void Invoke() => _listeners();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene Active;

        /// <summary>
        /// Only renames the active scene, at once. Unity loads on a later frame and unloads the old
        /// scene's objects, which all stay here.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Debug.Log("Load scene " + sceneName);
            Active = new Scene { name = sceneName };
        }

        public static Scene GetActiveScene() => Active;
    }
}

namespace UnityEngine.Video
{
    // With no renderer, a clip ends as soon as it plays.
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;

        public void Play()
        {
            Debug.Log("Video plays");
            loopPointReached?.Invoke(this);
        }
    }
}
