// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members that the
// game's scripts call, each doing the plain work that the scripts rely on. The scene and its frames
// are run by Engine (Engine.cs), the stand-in's own loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj) => Engine.Destroy(obj);

        // There is only one scene here, so every object already outlives the load of another.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public sealed class GameObject : Object
    {
        readonly List<Component> _components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
            foreach (Type type in components)
                AddComponent(type);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            _components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.behaviours.Add(behaviour);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => (T)(object)_components.Find(c => c is T);

        // Looks at this object first, then at each of its parents.
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        internal void RemoveComponent(Component component) => _components.Remove(component);

        // Finds an active object of the scene by its name.
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform _parent;
        readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?._children.Remove(this);
                _parent = value;
                _parent?._children.Add(this);
            }
        }

        public Transform GetChild(int index) => _children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine at once up to its first yield, then goes on frame by frame.
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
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

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Color32 color { get; set; } = new Color32(255, 255, 255, 255);
    }

    public class Animator : Behaviour
    {
        // The name of the state last played: what the player sees the animation doing.
        public string state { get; private set; }

        public void Play(string stateName) => state = stateName;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        // No sound device here: the clip is not heard.
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keyDown == key;
    }

    public static class Random
    {
        static readonly System.Random _random = new System.Random();

        // The upper bound is left out.
        public static int Range(int min, int max) => _random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        // The art is not shipped: every asset is a blank placeholder that carries the name asked for.
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    public enum SystemLanguage { English, French, Spanish, Unknown }

    public static class Application
    {
        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "en" => SystemLanguage.English,
            "es" => SystemLanguage.Spanish,
            "fr" => SystemLanguage.French,
            _ => SystemLanguage.Unknown,
        };

        // The loop ends after the current frame, with OnApplicationQuit.
        public static void Quit() => Engine.quitRequested = true;

        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

        // No browser here: the address is printed.
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // No other scene exists here: the index asked for is printed.
        public static void LoadScene(int sceneBuildIndex) => Console.WriteLine("Load scene " + sceneBuildIndex);
    }
}
