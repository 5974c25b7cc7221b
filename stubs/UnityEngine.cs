// Stand-in for the Unity engine (UnityEngine.dll), which can't run here: plain objects, components,
// settings and a scene manager with only the members that this project's scripts, its start and its
// tests call. Nothing is rendered; the player loop is in PlayerLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only GameObjects can be copied here, as the cast throws for anything else; Unity
            // also instantiates components and assets.
            GameObject copy = ((GameObject)original).Clone();
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            StandIn.Wake(copy);
            return copy;
        }

        /// <summary>
        /// Destroys at once and only GameObjects; Unity defers destruction until after the current
        /// frame's update and also accepts components and assets.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
            go.components.ForEach(c => c.destroyed = true);
            go.transform.parent?.children.Remove(go.transform);
            StandIn.objects.Remove(go);
            go.destroyed = true;
        }

        internal Object Copy() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            StandIn.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            StandIn.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            StandIn.Wake(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            T found = activeInHierarchy ? GetComponent<T>() : default(T);
            foreach (Transform child in transform.children)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // Copies the components' field values and the children; Awake waits until the whole copy is built.
        internal GameObject Clone()
        {
            GameObject copy = new GameObject(name) { activeSelf = false };
            copy.transform.position = transform.position;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Skip(1))
            {
                Component clone = copy.Attach((Component)component.Copy());
                if (clone is MonoBehaviour) ((MonoBehaviour)clone).awoken = ((MonoBehaviour)clone).started = false;
                if (clone is UI.Button) ((UI.Button)clone).onClick = new Events.UnityEvent();
            }
            foreach (Transform child in transform.children) child.gameObject.Clone().transform.SetParent(copy.transform);
            copy.activeSelf = activeSelf;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;

        public Vector3 position
        {
            // World position is the parent's plus the local offset, ignoring parent rotation and
            // scale, which Unity applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            position = world;
            StandIn.Wake(gameObject);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => StandIn.Run(this, routine);
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first live Camera in creation order, with no tag check; Unity returns the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => StandIn.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);
    }

    public class AudioSource : Behaviour { }
    public class CanvasGroup : Behaviour { public float alpha = 1; }
    public class Collider : Component { public bool enabled = true; }
    public class Rigidbody : Component { public Vector3 velocity; }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here; Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Material(Shader shader) { }
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { public Texture2D(int width, int height) { } }
    public class Sprite : Object { internal Sprite() { } }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion { }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
        public override string ToString() => string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub; Unity reports the actual screen or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // The device's player: nothing is played here, the path is printed.
    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path) => Console.WriteLine("PlayFullScreenMovie: " + path);
    }

    // In memory, for one run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static string GetString(string key) => HasKey(key) ? prefs[key] as string ?? "" : "";
        public static void SetString(string key, string value) => prefs[key] = value;
        public static int GetInt(string key) => HasKey(key) && prefs[key] is int ? (int)prefs[key] : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class QualitySettings
    {
        static int level;
        public static int masterTextureLimit;
        /// <summary>
        /// Only stores the index, with no range check or effect; Unity applies the quality settings
        /// of that level.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// Fixed to LinuxPlayer in this stub; in Unity the value reflects the platform the player
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
    }

    // Assets come from the Resources folder copied beside the build: each file is an asset named after it.
    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder).OrderBy(f => f).Select(f =>
            {
                T asset = (T)Activator.CreateInstance(typeof(T), true);
                asset.name = Path.GetFileNameWithoutExtension(f);
                return asset;
            }).ToArray();
        }
    }

    public sealed class HideInInspector : Attribute { }
    public sealed class SerializeField : Attribute { }
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // No scene file is loaded: the objects of the active scene are destroyed and the name is recorded,
    // for the host to build that scene.
    public static class SceneManager
    {
        static Scene active;
        public static Scene GetActiveScene() => active;

        /// <summary>
        /// The switch happens within the call, so GetActiveScene changes at once; Unity completes
        /// LoadScene on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in StandIn.objects.ToList()) Object.Destroy(go);
            active = new Scene { name = sceneName };
        }
    }
}
