// Stand-in for the engine (Unity): objects, game objects, components and their lifecycle.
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
        string objectName = string.Empty;
        /// <summary>A component's name is its game object's.</summary>
        public string name
        {
            get => this is Component c && c.go != null ? c.go.name : objectName;
            set { if (this is Component c && c.go != null) c.go.name = value; else objectName = value; }
        }

        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        /// <summary>Destroys the object now, or after t seconds.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Scene.pendingDestroy.Add((obj, Time.time + t));
            // With t at or below zero the object is destroyed before Destroy returns: OnDisable
            // and OnDestroy run, and it compares equal to null at once. Unity defers the
            // destruction until after the current Update loop.
            if (t <= 0f) Scene.DestroyNow(obj);
        }

        public static Object Instantiate(Object original)
        {
            switch (original)
            {
                case GameObject go: return go.Clone(out _);
                case Component c: c.gameObject.Clone(out var map); return (Object)map[c];
                default: return (Object)original.MemberwiseClone();
            }
        }

        /// <summary>
        /// Does nothing in this stub, so Scene.Clear still destroys the target; Unity moves it to a
        /// scene that survives loading.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object =>
            Scene.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        /// <summary>Every component of that type in the scene; inactive objects' ones too when asked.</summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object =>
            Scene.objects.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        public override string ToString() => name;
    }

    /// <summary>Marks a coroutine started by StartCoroutine.</summary>
    public sealed class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal bool done;
        /// <summary>The frame it last ran in: a yield resumes in a later frame.</summary>
        internal int frame = Time.frameCount;
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T[] GetComponents<T>() => go.components.OfType<T>().ToArray();

        /// <summary>A new component of this type on the cloned object; its fields come in CopyFieldsTo once the whole tree is cloned.</summary>
        internal Component CloneInto(GameObject target, Dictionary<object, object> map)
        {
            var copy = (Component)Activator.CreateInstance(GetType(), true);
            copy.go = target;
            map[this] = copy;
            return copy;
        }

        /// <summary>Copies what the engine serializes: fields of engine types, and public or [SerializeField] fields of scripts,
        /// deeply (arrays, lists, UnityEvents, plain classes); references into the cloned hierarchy go to the copies.</summary>
        internal void CopyFieldsTo(Component copy, Dictionary<object, object> map) => CopyFields(this, copy, typeof(Component), map);

        static void CopyFields(object from, object to, Type stop, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != stop && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static bool Serialized(FieldInfo f) => !f.IsDefined(typeof(NonSerializedAttribute)) && (f.DeclaringType.Assembly == typeof(Object).Assembly
            || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serializable(f.FieldType));

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t == typeof(object)) return false;
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Events.UnityEvent).IsAssignableFrom(t)
                || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(t);
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out var mapped)) return mapped;
            if (v is Object) return v;
            if (v is Array a)
            {
                var arr = (Array)a.Clone();
                for (int i = 0; i < arr.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                return arr;
            }
            var type = v.GetType();
            var copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            if (v is IList list) foreach (var x in list) ((IList)copy).Add(CopyValue(x, map));
            else if (v is IDictionary dict) foreach (DictionaryEntry e in dict) ((IDictionary)copy)[e.Key] = CopyValue(e.Value, map);
            else { map[v] = copy; CopyFields(v, copy, typeof(object), map); }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (go != null && go.activeInHierarchy && awoken) Scene.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        /// <summary>Runs the routine to its first yield now, then steps it each frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Scene.coroutines.Add(co);
            // If the owner's game object is inactive, StepCoroutine marks the routine done without
            // running it and logs nothing; Unity refuses to start it and logs an error.
            Scene.StepCoroutine(co);
            return co;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        /// <summary>
        /// Any string is accepted in this stub, whereas Unity throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { go = this };
            this.components.Add(transform);
            Scene.objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        /// <summary>A game object outside the scene: a prefab as Resources.Load gives it. Nothing of it runs.</summary>
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
        }

        internal bool InScene => Scene.objects.Contains(this);
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy && InScene) Scene.HierarchyActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = type == typeof(Transform) || type == typeof(RectTransform) && transform is RectTransform
                ? transform : (Component)Activator.CreateInstance(type, true);
            if (c == transform) return c;
            if (c is RectTransform rt) { rt.CopyFrom(transform); transform = rt; components[0] = rt; }
            c.go = this;
            components.Add(c);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.type) == null) AddComponent(req.type);
            if (InScene && activeInHierarchy) Scene.Awaken(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(this, list, includeInactive);
            return list.ToArray();
        }

        static void Collect<T>(GameObject g, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !g.activeSelf) return;
            list.AddRange(g.components.OfType<T>());
            foreach (var child in g.transform.children.ToList()) Collect(child.gameObject, list, includeInactive);
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var g in child.gameObject.SelfAndDescendants()) yield return g;
        }

        /// <summary>Copies this game object with its children and components into the scene at its world place, then wakes it.</summary>
        internal GameObject Clone(out Dictionary<object, object> map)
        {
            map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CloneTree(map, null);
            foreach (var pair in map.Where(p => p.Key is Component).ToList()) ((Component)pair.Key).CopyFieldsTo((Component)pair.Value, map);
            copy.name = name + "(Clone)";
            copy.transform.localPosition = transform.position;
            copy.transform.localRotation = transform.rotation;
            foreach (var g in copy.SelfAndDescendants()) Scene.objects.Add(g);
            Scene.AwakenTree(copy);
            return copy;
        }

        GameObject CloneTree(Dictionary<object, object> map, Transform parent)
        {
            var copy = new GameObject(name, true) { tag = tag, layer = layer, active = active };
            map[this] = copy;
            copy.components.Clear();
            foreach (var c in components) copy.components.Add(c.CloneInto(copy, map));
            copy.transform = (Transform)copy.components[0];
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (var child in transform.children)
                child.gameObject.CloneTree(map, copy.transform);
            return copy;
        }
    }

    /// <summary>The loaded scene: every live game object, the coroutines and the frame loop.</summary>
    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static void Send(Component c, string message)
        {
            var type = c.GetType();
            if (!messages.TryGetValue((type, message), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = m;
            }
            if (m == null) return;
            // The method's return value is dropped here, so an IEnumerator Start returns an
            // iterator that never runs; Unity runs such a Start as a coroutine.
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>Awake once, then OnEnable when enabled: what an active game object does for a new component.</summary>
        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (mb.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
        }

        internal static void AwakenTree(GameObject root)
        {
            foreach (var g in root.SelfAndDescendants().ToList())
                if (g.activeInHierarchy) foreach (var c in g.components.ToList()) Awaken(c);
        }

        internal static void HierarchyActiveChanged(GameObject root, bool nowActive)
        {
            foreach (var g in Following(root).ToList())
            {
                foreach (var c in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive) { Awaken(c); continue; }
                    if (c.enabled && c.awoken) Send(c, "OnDisable");
                    foreach (var co in coroutines.Where(x => x.owner == c)) co.done = true;
                }
            }
        }

        /// <summary>The root and the descendants whose own flags are set: those whose activeInHierarchy follows the root's.</summary>
        static IEnumerable<GameObject> Following(GameObject g)
        {
            yield return g;
            foreach (var child in g.transform.children.ToList())
                if (child.gameObject.activeSelf) foreach (var d in Following(child.gameObject)) yield return d;
        }

        internal static void DestroyNow(Object obj)
        {
            pendingDestroy.RemoveAll(p => ReferenceEquals(p.obj, obj));
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (var d in g.SelfAndDescendants().Reverse().ToList())
                {
                    foreach (var c in d.components.ToList())
                    {
                        if (c.awoken && d.activeInHierarchy && ((MonoBehaviour)c).enabled) Send(c, "OnDisable");
                        if (c.awoken) Send(c, "OnDestroy");
                        c.destroyed = true;
                    }
                    d.destroyed = true;
                    objects.Remove(d);
                }
                g.transform.parentT?.children.Remove(g.transform);
            }
            else if (obj is Component c)
            {
                if (c.awoken && c.gameObject.activeInHierarchy && ((MonoBehaviour)c).enabled) Send(c, "OnDisable");
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        /// <summary>The enabled behaviours of active objects (engine ones such as AudioSource too).</summary>
        internal static IEnumerable<Behaviour> Running() =>
            objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).OfType<Behaviour>()
                .Where(b => b.enabled && !b.destroyed);

        static bool Live(Behaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && (!(b is MonoBehaviour m) || m.started);

        internal static void Frame()
        {
            // This frame never sends FixedUpdate, unlike Unity's loop, which calls it on fixed
            // time steps before Update.
            foreach (var b in Running().OfType<MonoBehaviour>().ToList())
                if (!b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start"); }
            foreach (var b in Running().ToList()) if (Live(b)) Send(b, "Update");
            foreach (var co in coroutines.ToList()) if (co.frame < Time.frameCount) StepCoroutine(co);
            coroutines.RemoveAll(c => c.done);
            foreach (var b in Running().ToList()) if (Live(b)) Send(b, "LateUpdate");
            foreach (var p in pendingDestroy.Where(p => p.at <= Time.time).ToList()) DestroyNow(p.obj);
        }

        /// <summary>Resumes a coroutine whose wait is over; a yielded routine runs nested, a WWW waits until done.</summary>
        internal static void StepCoroutine(Coroutine co)
        {
            co.frame = Time.frameCount;
            while (!co.done)
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
                var top = co.stack.Peek();
                var wait = top.Current;
                if (wait is WWW www && !www.isDone) return;
                if (wait is Coroutine other && !other.done) return;
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                // Any other yielded value, whether null or a timed wait, resumes at the next frame
                // in this stub; Unity holds a WaitForSeconds until its seconds have passed.
                return;
            }
        }

        /// <summary>Destroys every object, as loading an empty scene would.</summary>
        internal static void Clear()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
        }
    }

    /// <summary>The host's part (the only member Unity itself lacks): advances the game one frame.</summary>
    public static class Host
    {
        /// <summary>Runs one frame of deltaTime seconds (scaled by Time.timeScale): Start, Update, coroutines, LateUpdate, timed destroys.
        /// While web requests are in flight the frame also takes that much real time, at most, for them to answer.</summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            WWW.WaitForRequests(deltaTime);
            Scene.Frame();
            Input.EndFrame();
        }

        /// <summary>Runs frames of deltaTime seconds until the condition holds or the seconds have passed; says whether it held.</summary>
        public static bool StepUntil(Func<bool> condition, float seconds, float deltaTime = 0.1f)
        {
            for (float t = 0; t <= seconds; t += deltaTime)
            {
                if (condition()) return true;
                Step(deltaTime);
            }
            return condition();
        }

        /// <summary>Quits the application: OnApplicationQuit on every running behaviour.</summary>
        public static void Quit()
        {
            foreach (var b in Scene.Running().OfType<MonoBehaviour>().ToList()) Scene.Send(b, "OnApplicationQuit");
        }
    }
}
