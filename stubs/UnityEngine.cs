// A plain stand-in for the Unity engine (namespace UnityEngine), not a rebuilt engine: the frame
// loop, the scene's objects and the messages that the game's scripts rely on. It simulates no
// physics and draws nothing; the start and the tests deliver collisions, triggers, animation events
// and button messages with SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's part: the objects of the scene and the frame loop that sends them their messages.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Repeating> repeating = new List<Repeating>();
        static readonly Dictionary<Object, float> doomed = new Dictionary<Object, float>(ReferenceEqualityComparer.Instance);

        /// <summary>
        /// Plays one frame: Start, FixedUpdate, Update, the InvokeRepeating calls that are due, OnGUI,
        /// then the Destroy calls that are due.
        /// </summary>
        public static void Play(float seconds)
        {
            Time.deltaTime = seconds;
            // The clock advances by the frame length given, not by elapsed real time as in Unity,
            // so InvokeRepeating and timed Destroy fall due at fixed points.
            Time.realtimeSinceStartup += seconds;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            // FixedUpdate is sent exactly once per frame, just before Update, whatever the frame
            // length; Unity runs it zero or more times per frame at its fixed timestep.
            foreach (var message in new[] { "FixedUpdate", "Update" })
                foreach (var behaviour in Behaviours().Where(b => b.started))
                    Send(behaviour, message);
            foreach (var call in repeating.ToList())
            {
                while (call.owner && call.due <= Time.realtimeSinceStartup)
                {
                    call.due += call.rate;
                    Send(call.owner, call.method);
                }
            }
            GUI.drawn.Clear();
            foreach (var behaviour in Behaviours().Where(b => b.started))
                Send(behaviour, "OnGUI");
            foreach (var pair in doomed.Where(p => p.Value <= Time.realtimeSinceStartup).ToList())
                DestroyNow(pair.Key);
            Input.keysDown.Clear();
            GUI.click = null;
        }

        /// <summary>Takes an object that the start made out of the scene, to serve as a prefab.</summary>
        public static void Prefab(GameObject prefab)
        {
            foreach (var go in prefab.Hierarchy())
                scene.Remove(go);
        }

        /// <summary>Destroys the whole scene and sets the clock, input, level and physics settings back.</summary>
        public static void Reset()
        {
            foreach (var go in scene.ToList())
                DestroyNow(go);
            repeating.Clear();
            doomed.Clear();
            Time.realtimeSinceStartup = 0;
            Input.axes.Clear();
            Application.loadedLevelName = "";
            Application.quitCalled = false;
            Physics2D.ignored.Clear();
        }

        static List<MonoBehaviour> Behaviours() =>
            scene.SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        /// <summary>Calls a message by name, private ones included, as the engine does.</summary>
        internal static void Send(object target, string message, object argument = null)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(target, method.GetParameters().Length == 1 ? new[] { argument } : null);
        }

        sealed class Repeating
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
        }

        internal static void Repeat(MonoBehaviour owner, string method, float time, float rate) =>
            repeating.Add(new Repeating { owner = owner, method = method, due = Time.realtimeSinceStartup + time, rate = rate });

        internal static void Destroy(Object target, float t)
        {
            if (!target)
                return;
            float when = Time.realtimeSinceStartup + t;
            doomed[target] = doomed.TryGetValue(target, out var earlier) ? Math.Min(earlier, when) : when;
        }

        static void DestroyNow(Object target)
        {
            doomed.Remove(target);
            if (target.destroyed)
                return;
            target.destroyed = true;
            if (target is GameObject go)
            {
                foreach (var child in go.transform.children.ToList())
                    DestroyNow(child.gameObject);
                foreach (var behaviour in go.components.OfType<MonoBehaviour>())
                {
                    if (behaviour.enabled)
                        Send(behaviour, "OnDisable");
                    Send(behaviour, "OnDestroy");
                }
                foreach (var component in go.components)
                    component.destroyed = true;
                go.transform.parent = null;
                scene.Remove(go);
            }
        }
    }

    public class Object
    {
        internal bool destroyed;

        public string name;

        /// <summary>
        /// Copies a GameObject with its children and components, points the copy's references into
        /// the copied hierarchy at the copies, and puts it into the scene.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject is accepted here, while Unity also clones a component. Only public
            // instance fields are carried to the copy, so private fields marked SerializeField
            // start at their defaults. No Awake is sent to the clone; Unity sends it.
            var source = (GameObject)original;
            var copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = source.Copy(copies);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            foreach (var pair in copies.Where(p => p.Key is Component))
            {
                foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    var value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value is Object known && copies.TryGetValue(known, out var twin) ? twin : value);
                }
            }
            foreach (var go in copy.Hierarchy())
            {
                Engine.scene.Add(go);
                foreach (var behaviour in go.components.OfType<MonoBehaviour>())
                    Engine.Send(behaviour, "OnEnable");
            }
            return copy;
        }

        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);

        /// <summary>Live objects of the scene that carry a component of the type.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.scene.SelectMany(go => go.components.OfType<T>()).ToArray();

        static bool Gone(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !Gone(o);

        public override bool Equals(object o) => o is Object other ? this == other : o is null && Gone(this);

        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = (T)Attach(new T());
            // Only OnEnable is sent; Unity calls Awake first, and this stub never sends Awake at
            // all.
            Engine.Send(component, "OnEnable");
            return component;
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component =>
            Hierarchy().Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// A method name that no behaviour has is silently skipped, whereas Unity's SendMessage
        /// logs an error by default when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                Engine.Send(behaviour, methodName, value);
        }

        /// <summary>
        /// A tag that is not defined simply matches nothing and gives null here; Unity throws for
        /// an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(go => go.tag == tag);

        /// <summary>This object and all below it, depth first.</summary>
        internal IEnumerable<GameObject> Hierarchy() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(child => child.gameObject.Hierarchy()));

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer };
            Engine.scene.Remove(copy);
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.localScale = transform.localScale;
            copy.transform.position = transform.position;
            foreach (var component in components.Where(c => !(c is Transform)))
                copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            foreach (var child in transform.children)
                child.gameObject.Copy(copies).transform.parent = copy.transform;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public AudioSource audio => GetComponent<AudioSource>();
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public Collider2D collider2D => GetComponent<Collider2D>();
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        bool isEnabled = true;

        /// <summary>Turning a behaviour off or on sends it OnDisable or OnEnable.</summary>
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Repeat(this, methodName, time, repeatRate);
    }

    /// <summary>
    /// Position and scale, kept relative to the parent, so that a child follows its parent and is
    /// mirrored by a negative scale. There is no rotation.
    /// </summary>
    public sealed class Transform : Component
    {
        Vector3 localPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);

        Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                var scale = parent.lossyScale;
                var offset = value - parent.position;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public void Translate(Vector3 translation) => position += translation;
    }

    public class Camera : Component
    {
        public float aspect;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Plays nothing: keeps the clips played.</summary>
    public class AudioSource : Component
    {
        public List<AudioClip> played { get; } = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class Collider2D : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 center;
    }

    /// <summary>The contact that the start or a test delivers: the other object.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        /// <summary>Changes velocity as one 0.02 s physics step of a body of mass 1 would.</summary>
        public void AddForce(Vector2 force) => velocity = velocity + force * 0.02f;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        /// <summary>A box collider on a layer of the mask that the circle touches, else null.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Object.FindObjectsOfType<BoxCollider2D>().FirstOrDefault(box =>
            {
                var c = (Vector2)box.transform.position + box.center;
                float dx = Math.Max(Math.Abs(point.x - c.x) - box.size.x / 2, 0);
                float dy = Math.Max(Math.Abs(point.y - c.y) - box.size.y / 2, 0);
                // Only BoxCollider2D is tested. The box size is not scaled by the transform, and a
                // collider whose enabled is false still counts; Unity scales colliders and ignores
                // disabled ones.
                return (layerMask & (1 << box.gameObject.layer)) != 0 && dx * dx + dy * dy <= radius * radius;
            });

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore)
                ignored.Add(pair);
            else
                ignored.Remove(pair);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) =>
            ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
    }
}
