// Stand-in for the Unity engine, not the engine itself: the object model (objects, game objects,
// components, transforms, behaviours, coroutines) and the frame loop that the host in example/
// drives. Nothing is rendered or simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Alive(Object o) => (object)o != null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, b) || (((object)a == null || (object)b == null) && !Alive(a) && !Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only GameObject originals work in this stub; Unity also takes a component, copies its
        /// whole object and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Engine.Clone(original, null, null);
            (copy as GameObject).transform.position = position;
            (copy as GameObject).transform.rotation = rotation;
            return copy;
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            Engine.Clone(original, parent, worldPositionStays);

        public static void Destroy(Object obj, float t = 0)
        {
            if (!obj) return;
            if (t <= 0) Engine.pendingDestroys.Add(obj);
            else Engine.timedDestroys.Add((obj, t));
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            // A component argument is ignored here, while Unity keeps that component's whole
            // object across loads.
            if (obj is GameObject go) Engine.kept.Add(go);
        }

        /// <summary>The components of type T on active objects of the loaded scenes, depth first.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.roots.ToList().SelectMany(r => r.GetComponentsInChildren<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        /// <summary>
        /// Any string is accepted; Unity throws when the tag is not defined.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene) Engine.roots.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed &&
            (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Deactivating calls no OnDisable here, unlike Unity.
            if (active == value) return;
            active = value;
            if (value && activeInHierarchy) Engine.Enable(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!active) return;
            found.AddRange(components.OfType<T>());
            foreach (var child in transform.children) child.gameObject.Collect(found);
        }

        /// <summary>Stand-ins for engine-made components; behaviours get Awake when their object is enabled.</summary>
        public T AddComponent<T>() where T : Component
        {
            var c = Activator.CreateInstance<T>();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Every behaviour with the method gets it, even on an inactive object, and a missing
        /// receiver passes silently; Unity sends nothing to inactive objects and by default logs an
        /// error when no receiver exists.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                b.Send(methodName, value);
        }

        /// <summary>
        /// Only exact names match; Unity's Find also takes a path such as Canvas/score.
        /// </summary>
        public static GameObject Find(string name) => FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == name)?.gameObject;
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindObjectsOfType<Transform>().FirstOrDefault(t => t.tag == tag)?.gameObject;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    /// <summary>Positions add up along the parents; rotation and scale are not composed.</summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            else Engine.roots.Add(gameObject);
            if (worldPositionStays) position = world;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        internal override Component Clone()
        {
            var copy = (MonoBehaviour)base.Clone();
            copy.awoken = copy.started = false;
            return copy;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        /// <summary>Calls a message by reflection; an exception is logged, as the engine does, and play goes on.</summary>
        internal object Send(string name, object arg = null)
        {
            var m = Method(GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Send(methodName), methodName);

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            var c = new Coroutine { routine = routine, owner = this, methodName = methodName, frame = Engine.frameCount };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in Engine.coroutines.Where(c => c.owner == this && c.methodName == methodName))
                c.done = true;
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string methodName;
        internal int frame;
        internal float wait;
        internal bool done;

        internal void Step()
        {
            // Only WaitForSeconds delays; any other yielded value, including a nested IEnumerator
            // or WaitForEndOfFrame, resumes on the next frame, where Unity would run a nested
            // routine first or wait for its instruction.
            if (done || routine == null || !routine.MoveNext()) done = true;
            else wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
        }
    }

    public class YieldInstruction { }

    /// <summary>Counts scaled time.</summary>
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>
    /// The host's side of the stand-in: it registers the build's scenes and the prefabs, then runs
    /// frames. A frame runs Start, Update, coroutines, LateUpdate, due timed destroys, destroys and
    /// a pending scene load, in that order.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<(Object obj, float t)> timedDestroys = new List<(Object, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static IList<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int scene = -1, pendingScene = -1, frameCount;

        /// <summary>True once Application.Quit has run: the host's loop ends.</summary>
        public static bool quit;

        /// <summary>Starts afresh: registers the scenes in build order and the prefabs, names the PlayerPrefs file and loads scene 0.</summary>
        public static void Boot(IList<(string name, Action build)> buildScenes, Action registerPrefabs, string prefsPath)
        {
            roots.Clear(); kept.Clear(); pendingDestroys.Clear(); timedDestroys.Clear(); coroutines.Clear();
            Resources.prefabs.Clear();
            PlayerPrefs.Open(prefsPath);
            Time.timeScale = 1;
            quit = false;
            scenes = buildScenes;
            registerPrefabs();
            Load(0);
        }

        public static void Frame()
        {
            frameCount++;
            var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var b in behaviours)
                if (!b.started && Live(b)) { b.started = true; b.Send("Start"); }
            foreach (var b in behaviours)
                if (Live(b)) b.Send("Update");
            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.owner.destroyed || c.frame == frameCount) continue;
                c.wait -= Time.deltaTime;
                if (c.wait <= 0) c.Step();
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            foreach (var b in behaviours)
                if (Live(b)) b.Send("LateUpdate");
            for (int i = timedDestroys.Count - 1; i >= 0; i--)
            {
                var (obj, t) = timedDestroys[i];
                timedDestroys[i] = (obj, t - Time.deltaTime);
                if (t - Time.deltaTime <= 0) { pendingDestroys.Add(obj); timedDestroys.RemoveAt(i); }
            }
            foreach (var obj in pendingDestroys.ToList()) DestroyNow(obj);
            pendingDestroys.Clear();
            if (pendingScene >= 0) Load(pendingScene);
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static void Load(int index)
        {
            pendingScene = -1;
            foreach (var root in roots.ToList())
                if (!kept.Contains(root)) DestroyNow(root);
            scene = index;
            var before = roots.ToList();
            scenes[index].build();
            foreach (var root in roots.Except(before).ToList())
                if (root.active) Enable(root);
        }

        /// <summary>Awake (once) and OnEnable for the behaviours of an object that has just become active, and of its active children.</summary>
        internal static void Enable(GameObject go)
        {
            if (!go.active) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken) { b.awoken = true; b.Send("Awake"); }
                if (b.enabled) b.Send("OnEnable");
            }
            foreach (var child in go.transform.children.ToList()) Enable(child.gameObject);
        }

        /// <summary>
        /// Destroyed objects get no OnDisable or OnDestroy here, unlike Unity.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                kept.Remove(go);
                foreach (var c in go.components) c.destroyed = true;
            }
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        /// <summary>A deep copy of a prefab's hierarchy; fields that point inside the original point at the copies.</summary>
        internal static T Clone<T>(T original, Transform parent, bool? worldPositionStays) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original as GameObject, map);
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                Remap(c, map);
            copy.name = original.name + "(Clone)";
            roots.Add(copy);
            if (parent != null) copy.transform.SetParent(parent, worldPositionStays.Value);
            if (copy.activeInHierarchy) Enable(copy);
            return copy as T;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, false) { tag = original.tag, active = original.active };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var k = c.Clone();
                k.gameObject = copy;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (var child in original.transform.children)
            {
                var t = CloneTree(child.gameObject, map).transform;
                t.parentTransform = copy.transform;
                copy.transform.children.Add(t);
            }
            return copy;
        }

        /// <summary>
        /// Every field is copied and remapped, private ones included, and lists keep pointing at
        /// the original's objects; Unity resets fields it does not serialize and remaps serialized
        /// lists as well.
        /// </summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out var mapped))
                        f.SetValue(c, mapped);
                    else if (value is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (value is Events.UnityEventBase ev)
                        f.SetValue(c, ev.Copy());
                }
        }
    }
}
