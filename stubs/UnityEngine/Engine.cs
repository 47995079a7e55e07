// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, MonoBehaviour) and its player loop. Unity is not on this machine: this runs the
// game's own code the way the engine does (messages, activation, cloning, timers, scene loads),
// with only the members that the game calls, and the host entry (Engine) that starts it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        internal virtual bool Dead => destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.Dead, bNull = ReferenceEquals(b, null) || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && Dead;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only GameObjects can be copied here: a component throws InvalidCastException,
            // whereas Unity clones the component's whole object and returns the copy's component.
            return (T)(Object)Engine.Clone((GameObject)(Object)original, parent);
        }

        /// <summary>
        /// Destroys at once, whereas Unity waits until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.all.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = (T)Attach(new T());
            // While a scene is being built, Awake and OnEnable wait until the build ends; Unity's
            // AddComponent at run time calls them at once on an active object.
            if (!Engine.loading && activeInHierarchy)
                Engine.Enable(new List<GameObject> { this });
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
                return default;
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                    return found;
            }
            return default;
        }

        // Searches this object, whatever its state, and the children whose own flag is set.
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>(components.OfType<T>());
            foreach (Transform child in transform.children)
                if (child.gameObject.activeSelf)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            List<GameObject> wasLive = Engine.Live(this);
            activeSelf = value;
            if (value)
                Engine.Enable(Engine.Live(this));
            else
                Engine.Disable(wasLive);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Dead => destroyed || gameObject.destroyed;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform newParent)
        {
            // Keeps localPosition and localScale as they are and sends no OnEnable or OnDisable,
            // whereas Unity's SetParent keeps the world position and activates or deactivates the
            // scripts that move under a parent in the other state.
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Never read here: Start and Update also run on disabled scripts, which Unity skips.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        private volatile bool done;
        public bool isDone { get => done; internal set => done = value; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// The host's side of the engine: scenes registered by build index, the player loop, and
    /// quitting (which saves PlayerPrefs, as Unity does).
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loading;
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static double lastFrame;
        private static int? sceneToLoad;

        /// <summary>The builder creates the scene's objects and sets their fields.</summary>
        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        public static IEnumerable<GameObject> Roots => all.Where(o => o.transform.parent == null).ToList();

        internal static void RequestLoad(int buildIndex) => sceneToLoad = buildIndex;

        private static bool Pending => sceneToLoad != null || invokes.Count > 0 || coroutines.Count > 0
            || Behaviours().Any(b => b.awoken && !b.started);

        /// <summary>Runs frames until nothing waits (at least one frame), or until the limit.</summary>
        public static void RunUntilIdle(float limitSeconds = 60)
        {
            float end = Time.time + limitSeconds;
            do Frame(); while (Pending && Time.time < end);
        }

        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            do Frame(); while (Time.time < end);
        }

        /// <summary>Sends a message (OnMouseDown, ...) to every script on the object.</summary>
        public static void SendMessage(GameObject target, string message)
        {
            // A target with no such method is skipped silently, whereas Unity's SendMessage logs
            // an error when nothing receives it.
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, message);
        }

        /// <summary>Ends the game as quitting the application does: saves and forgets it all.</summary>
        public static void Quit()
        {
            // No OnApplicationQuit is sent, which Unity sends to every script before quitting.
            PlayerPrefs.Save();
            DestroyScene();
            sceneToLoad = null;
            PlayerPrefs.Forget();
        }

        /// <summary>Destroys every object, and with them their invokes and coroutines.</summary>
        private static void DestroyScene()
        {
            foreach (GameObject root in Roots)
                Destroy(root);
            invokes.Clear();
            coroutines.Clear();
        }

        private static List<MonoBehaviour> Behaviours() =>
            all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        private static void Frame()
        {
            Thread.Sleep(15);
            double now = clock.Elapsed.TotalSeconds;
            Time.deltaTime = (float)Math.Min(now - lastFrame, 0.1);
            Time.time += Time.deltaTime;
            lastFrame = now;

            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.awoken && !behaviour.started && !behaviour.Dead)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            // Only Start and Update are sent each frame; FixedUpdate and LateUpdate, which Unity
            // also calls, never run.
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && !behaviour.Dead)
                    Send(behaviour, "Update");
            foreach (var invoke in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (!invoke.owner.Dead)
                    Send(invoke.owner, invoke.method);
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.owner.Dead || !coroutine.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(coroutine);
                else if (Ready(coroutine.routine.Current, coroutine))
                    Step(coroutine);
            }
            if (sceneToLoad is int index)
                LoadNow(index);
        }

        private static bool Ready(object wait, Coroutine coroutine) => wait switch
        {
            WaitForSeconds _ => Time.time >= coroutine.resumeAt,
            AsyncOperation operation => operation.isDone,
            _ => true,
        };

        internal static void Step(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                more = false;
            }
            if (!more)
                coroutines.Remove(coroutine);
            else if (coroutine.routine.Current is WaitForSeconds wait)
                coroutine.resumeAt = Time.time + wait.seconds;
        }

        private static void LoadNow(int index)
        {
            sceneToLoad = null;
            DestroyScene();
            int first = all.Count;
            loading = true;
            try
            {
                scenes[index]();
            }
            finally
            {
                loading = false;
            }
            Enable(all.Skip(first).Where(o => o.activeInHierarchy).ToList());
        }

        internal static List<GameObject> Live(GameObject root)
        {
            var live = new List<GameObject>();
            if (root.activeInHierarchy)
            {
                live.Add(root);
                foreach (Transform child in root.transform.children)
                    live.AddRange(Live(child.gameObject));
            }
            return live;
        }

        // Awake once, then OnEnable, for each script of objects that have just become active.
        internal static void Enable(List<GameObject> objects)
        {
            if (loading)
                return;
            foreach (GameObject o in objects)
                foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToList())
                {
                    if (behaviour.Dead || !o.activeInHierarchy)
                        continue;
                    if (!behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        Send(behaviour, "Awake");
                    }
                    Send(behaviour, "OnEnable");
                }
        }

        internal static void Disable(List<GameObject> objects)
        {
            foreach (GameObject o in objects)
                foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToList())
                    if (behaviour.awoken)
                        Send(behaviour, "OnDisable");
        }

        internal static void Destroy(Object obj)
        {
            if (obj is Component component)
            {
                // A removed component gets no OnDisable or OnDestroy here; Unity sends both to an
                // awake script that is destroyed.
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            var gameObject = (GameObject)obj;
            if (gameObject.destroyed)
                return;
            Disable(Live(gameObject));
            gameObject.transform.SetParent(null);
            foreach (GameObject o in Subtree(gameObject))
            {
                foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
                    Send(behaviour, "OnDestroy");
                o.destroyed = true;
                all.Remove(o);
            }
        }

        private static IEnumerable<GameObject> Subtree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.SelectMany(c => Subtree(c.gameObject)));

        /// <summary>Calls a message by name, private ones too; a throw is logged and play goes on.</summary>
        internal static void Send(MonoBehaviour target, string message)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, message)] = method;
            }
            try
            {
                method?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        // Instantiate: copies the hierarchy with the serialized fields of every component, and
        // points references inside the original at their copies.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject CopyTree(GameObject from, Transform to)
            {
                var copy = new GameObject(from.name) { tag = from.tag, activeSelf = from.activeSelf };
                copy.transform.SetParent(to);
                map[from] = copy;
                foreach (Component component in from.components)
                {
                    Component clone = component is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(component.GetType()));
                    map[component] = clone;
                    pairs.Add((component, clone));
                }
                foreach (Transform child in from.transform.children)
                    CopyTree(child.gameObject, copy.transform);
                return copy;
            }
            GameObject root = CopyTree(original, parent);
            root.name = original.name + "(Clone)";
            foreach (var (from, to) in pairs)
                CopyFields(from, to, from.GetType(), map);
            Enable(Live(root));
            return root;
        }

        private static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            // Readonly fields are copied too, which Unity never serializes.
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(field))
                        field.SetValue(to, MapValue(field.GetValue(from), map));
        }

        /// <summary>What Unity saves of an object: its public fields and those marked SerializeField.</summary>
        internal static bool Serialized(FieldInfo field) =>
            (field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute));

        private static object MapValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case string _:
                    return value;
                case Array array:
                    Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        newArray.SetValue(MapValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list)
                        newList.Add(MapValue(item, map));
                    return newList;
            }
            Type type = value.GetType();
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false))
            {
                object newValue = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, newValue, type, map);
                return newValue;
            }
            // Other values, such as instances of classes not marked Serializable, are shared by
            // reference with the copy, whereas Unity does not serialize such fields.
            return value;
        }
    }
}
