// Stand-in for the Unity engine (UnityEngine), not Unity's own code: only the members the game's
// scripts call, plus what the host in example/ needs to build scenes, run frames and feed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>
    /// Only Space and Escape exist in this stub, unlike Unity's full key list, so "press" accepts
    /// just these two keys.
    /// </summary>
    public enum KeyCode { Space, Escape }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Object
    {
        public string name { get; set; }

        /// <summary>A copy in the loaded scene: name plus "(Clone)", tag, layer, position and
        /// new components with the original's public and [SerializeField] fields.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            // Unlike Unity, which clones the whole hierarchy, this copies no children and sets no
            // parent, copying only component fields that are public or [SerializeField].
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = original.transform.position;
            copy.SetActive(original.activeSelf);
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var added = copy.AddComponent(component.GetType());
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                            field.SetValue(added, field.GetValue(component));
            }
            return copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // A component passed here is ignored in this stub, unlike Unity, which removes that
            // component.
            if (obj is GameObject gameObject) Engine.destroyed.Add(gameObject);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; }

        /// <summary>A new object goes into the loaded scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>An active object of the loaded scene.</summary>
        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield at once, then a step each frame after
        /// Update; an inactive object starts none, and one that goes inactive stops its own.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (gameObject.activeInHierarchy && routine.MoveNext()) Engine.coroutines.Add((this, routine, Engine.frame));
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;

        internal bool Overlaps(Vector2 point, Vector2 other) =>
            Math.Abs(transform.position.x - point.x) < (size.x + other.x) / 2
            && Math.Abs(transform.position.y - point.y) < (size.y + other.y) / 2;
    }

    public class Camera : Component
    {
        public static Camera main { get; } = new Camera();

        /// <summary>One screen pixel is one world unit.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, 0);
    }

    public static class Physics2D
    {
        /// <summary>The newest active collider under the point on the given layers.</summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask) =>
            Engine.Colliders().LastOrDefault(c => ((1 << c.gameObject.layer) & layerMask) != 0 && c.Overlaps(point, new Vector2(0, 0)));

        /// <summary>
        /// The angle is ignored and every box is axis-aligned, unlike Unity, which rotates the
        /// query box.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle) =>
            Engine.Colliders().Where(c => c.Overlaps(point, size)).ToArray<Collider2D>();
    }

    public static class Time
    {
        public static float deltaTime => Engine.step;
    }

    /// <summary>The host sets what goes down, up and where the mouse is for the next frame.</summary>
    public static class Input
    {
        public static KeyCode? keyDown, keyUp;
        public static bool mouseDown, mouseUp;
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
        public static bool GetKeyDown(string name) => keyDown?.ToString().ToLowerInvariant() == name;
        public static bool GetKeyUp(KeyCode key) => keyUp == key;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
    }

    /// <summary>Ints kept in memory for the run; a missing key reads 0.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        /// <summary>
        /// Values live only in this process, unlike Unity, which keeps PlayerPrefs between runs.
        /// </summary>
        public static int GetInt(string key) => values.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>The host's side of the stand-in: the loaded scene, its builders and the frame.</summary>
    public static class Engine
    {
        public const float step = 1f / 60;
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        public static bool quit;
        internal static string pending;
        internal static int frame;
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, int)>();
        static List<(BoxCollider2D, BoxCollider2D)> contacts = new List<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>Replaces the loaded scene with the one its builder makes.</summary>
        public static void Load(string name)
        {
            scene.Clear();
            destroyed.Clear();
            coroutines.Clear();
            contacts.Clear();
            pending = null;
            sceneName = name;
            scenes[name]();
        }

        /// <summary>Contacts, Start and Update, coroutines, then Destroy and a scene load.</summary>
        public static void Frame()
        {
            frame++;
            Contacts();
            var behaviours = scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                // Only Start, Update and the two trigger messages are ever sent in this stub;
                // Awake, OnEnable and other Unity messages never run.
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
                Call(behaviour, "Update");
            foreach (var coroutine in coroutines.Where(c => c.frame != frame).ToList())
                if (!coroutine.owner.gameObject.activeInHierarchy || !scene.Contains(coroutine.owner.gameObject) || !coroutine.routine.MoveNext())
                    coroutines.Remove(coroutine);
            scene.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            Input.keyDown = Input.keyUp = null;
            Input.mouseDown = Input.mouseUp = false;
            if (pending != null) Load(pending);
        }

        internal static IEnumerable<BoxCollider2D> Colliders() =>
            scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider2D>());

        /// <summary>Pairs whose boxes start to overlap get OnTriggerEnter2D on both objects' scripts;
        /// pairs that stop, OnTriggerExit2D on those still active.</summary>
        static void Contacts()
        {
            var colliders = Colliders().ToList();
            var now = new List<(BoxCollider2D, BoxCollider2D)>();
            // Any two active box colliders count as touching, unlike Unity, which sends trigger
            // messages only when a collider is a trigger and a Rigidbody2D is involved.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].Overlaps(colliders[j].transform.position, colliders[j].size)) now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in contacts.Except(now))
            {
                Send(a, "OnTriggerExit2D", b);
                Send(b, "OnTriggerExit2D", a);
            }
            foreach (var (a, b) in now.Except(contacts))
            {
                Send(a, "OnTriggerEnter2D", b);
                Send(b, "OnTriggerEnter2D", a);
            }
            contacts = now;
        }

        static void Send(Collider2D to, string message, Collider2D other)
        {
            if (to.gameObject.activeInHierarchy && scene.Contains(to.gameObject))
                foreach (var behaviour in to.gameObject.components.OfType<MonoBehaviour>())
                    Call(behaviour, message, other);
        }

        static void Call(MonoBehaviour behaviour, string message, params object[] args) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args.Length == 0 ? null : args);
    }
}
