// Stand-in for the Unity engine's object model: GameObjects, components, the Transform hierarchy,
// the script lifecycle (Awake, OnEnable, Start, Update ... by method name), Instantiate, Destroy,
// Invoke and coroutines. Engine runs the frames for the host; nothing here renders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Keeps Unity's object model in memory: each GameObject holds its components in a list, and
    /// Engine calls script methods by name through cached reflection. Engine.Refresh sends Awake,
    /// OnEnable and OnDisable whenever activity, enabling, parenting or components change, but does
    /// nothing while Engine.Build or Instantiate is running. Each Engine.Frame advances Time, then
    /// runs Start, FixedUpdate, Update, due Invokes, coroutines, the frameTick hook, LateUpdate and
    /// due destroys, then clears Input and loads any pending scene.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (!a ? null : a) is null ? !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Engine.Copy(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Copy(original, parent, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Copy(original, null, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Engine.Copy(original, parent, (position, rotation));

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj) Engine.destroyQueue.Add((obj, Time.time + t));
        }

        /// <summary>
        /// This stub marks the root of whatever tree the object is in. Unity applies
        /// DontDestroyOnLoad only to root objects and warns when it is given a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            go.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.Live())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T t) return t;
            return null;
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This stub only constructs the object. Unity also calls a ScriptableObject's Awake and
        /// OnEnable when it is created with CreateInstance, which never happens here.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true, keep, asset;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.all.Add(this);
            foreach (var t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene
        {
            get
            {
                var root = transform.root.gameObject;
                return !root.asset && !root.destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Engine.Refresh(this);
        }

        public bool CompareTag(string t) => tag == t;

        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            Attach(c);
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            Engine.Refresh(this);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault(c => !(c as Object).destroyed);
        public T[] GetComponents<T>() => components.OfType<T>().Where(c => !(c as Object).destroyed).ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeSelfValue) return;
            found.AddRange(go.components.OfType<T>().Where(c => !(c as Object).destroyed));
            foreach (var child in go.transform.children.ToList()) Collect(child.gameObject, includeInactive, found);
        }

        /// <summary>Delivers a message to every script on this object, as Unity's SendMessage does.</summary>
        public void SendMessage(string method, object arg = null)
        {
            // A method that no script defines is skipped silently. Unity's SendMessage reports an
            // error by default when nothing receives the message.
            foreach (var mb in components.OfType<MonoBehaviour>().ToList()) Engine.Call(mb, method, arg);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type t) => gameObject.GetComponent(t);
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true, awoken, onEnableCalled, started;
        public bool enabled
        {
            get => enabledValue;
            set { enabledValue = value; Engine.Refresh(gameObject); }
        }
        public bool isActiveAndEnabled => enabledValue && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// The routine starts even if the object is inactive. It runs to its first yield, and the
        /// next Frame drops it. Unity refuses to start a coroutine on an inactive object and logs
        /// an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void Invoke(string method, float time) => Engine.invokes.Add(new Engine.Invocation(this, method, Time.time + time, -1f));
        public void InvokeRepeating(string method, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invocation(this, method, Time.time + time, repeatRate));
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float waitUntil;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentValue;
            set => SetParent(value, true);
        }

        /// <summary>
        /// With worldPositionStays, only the world position and rotation are kept; localScale is
        /// left unchanged. Unity also adjusts localScale so that the world scale is kept.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentValue?.children.Remove(this);
            parentValue = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            Engine.Refresh(gameObject);
        }

        public Transform root => parentValue == null ? this : parentValue.root;
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];

        public Vector3 position
        {
            get => parentValue == null ? localPosition : parentValue.TransformPoint(localPosition);
            set => localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentValue == null ? localRotation : parentValue.rotation * localRotation;
            set => localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x != 0 ? v.x / s.x : 0, s.y != 0 ? v.y / s.y : 0, s.z != 0 ? v.z / s.z : 0);
        }

        public void LookAt(Transform target)
        {
            Vector3 dir = target.position - position;
            if (dir.magnitude > 1e-5f) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.gameObject.destroyed);
                if (t == null) return null;
            }
            return t;
        }

        public bool IsChildOf(Transform p) => this == p || (parentValue != null && parentValue.IsChildOf(p));
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// These are plain stored fields: nothing reads them to lay out or position anything,
        /// unlike Unity's RectTransform.
        /// </summary>
        public Vector2 anchorMin, anchorMax, pivot, anchoredPosition, sizeDelta;
    }

    /// <summary>Runs the frames: the engine's loop, driven by the host.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int loading;
        internal static string pendingScene;

        /// <summary>Builds a scene by name; the host sets it.</summary>
        public static Action<string> sceneBuilder;
        /// <summary>Errors the scripts threw, as Unity would log them.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        public static bool quitRequested;
        public static event Action<float> frameTick;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
            public Invocation(MonoBehaviour o, string m, float d, float r) { owner = o; method = m; due = d; repeat = r; }
        }

        public static IEnumerable<GameObject> Live() => all.Where(g => !g.destroyed && g.inScene).ToList();

        /// <summary>Everything built inside runs no Awake or OnEnable until the whole build is done.</summary>
        public static void Build(Action build)
        {
            loading++;
            try { build(); }
            finally { loading--; }
            foreach (var go in Live()) if (go.transform.parent == null) Refresh(go);
        }

        /// <summary>Marks an object tree as an asset (a prefab): no lifecycle, not found in the scene.</summary>
        public static T Asset<T>(T go) where T : GameObject
        {
            go.asset = true;
            return go;
        }

        public static void Reset()
        {
            foreach (var go in all) go.destroyed = true;
            foreach (var c in all.SelectMany(g => g.components)) c.destroyed = true;
            all.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            routines.Clear();
            errors.Clear();
            pendingScene = null;
            quitRequested = false;
            Time.time = Time.deltaTime = Time.fixedTime = 0f;
            Input.Clear();
            PlayerPrefs.Reload();
        }

        public static void LoadScene(string scene)
        {
            foreach (var go in Live().Where(g => g.transform.parent == null && !g.keep)) Kill(go);
            sceneBuilder?.Invoke(scene);
        }

        internal static void Refresh(GameObject go)
        {
            if (loading > 0 || go.destroyed || !go.inScene) return;
            bool active = go.activeInHierarchy;
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                if (b.destroyed) continue;
                if (active && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (active && b.enabledValue && !b.onEnableCalled && b.awoken && !b.destroyed)
                {
                    b.onEnableCalled = true;
                    Call(b, "OnEnable");
                }
                else if ((!active || !b.enabledValue) && b.onEnableCalled)
                {
                    b.onEnableCalled = false;
                    Call(b, "OnDisable");
                }
            }
            foreach (var child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        internal static bool Call(object target, string method, object arg = null)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = target.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == method && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = m;
            }
            if (m == null) return false;
            try
            {
                var result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator e && target is MonoBehaviour mb) StartRoutine(mb, e);
            }
            catch (TargetInvocationException ex)
            {
                Report(ex.InnerException, $"{target.GetType().Name}.{method}");
            }
            return true;
        }

        /// <summary>Logs what a script threw and goes on, as Unity does.</summary>
        internal static void Report(Exception e, string where)
        {
            errors.Add(e);
            Console.WriteLine($"Exception in {where}: {e}");
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                while (c.stack.Count > 0)
                {
                    var top = c.stack.Peek();
                    if (!top.MoveNext())
                    {
                        c.stack.Pop();
                        continue;
                    }
                    // A yielded Coroutine object, such as the result of StartCoroutine, is neither
                    // of these types, so it only waits one frame, like null. Unity waits until
                    // that coroutine has finished.
                    if (top.Current is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
                    else if (top.Current is IEnumerator inner)
                    {
                        c.stack.Push(inner);
                        continue;
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                Report(ex, "a coroutine of " + c.owner.GetType().Name);
                c.stack.Clear();
            }
            routines.Remove(c);
        }

        static IEnumerable<MonoBehaviour> Running() =>
            Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(b => b.enabledValue && b.awoken && !b.destroyed).ToList();

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.fixedTime = Time.time;
            foreach (var b in Running().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            // FixedUpdate runs exactly once per frame, and Time.fixedTime equals Time.time. Unity
            // runs it on a fixed timestep, zero or more times per frame.
            foreach (var b in Running()) Call(b, "FixedUpdate");
            foreach (var b in Running().Where(b => b.started)) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                if (i.repeat >= 0) i.due += i.repeat;
                else invokes.Remove(i);
                if (i.owner) Call(i.owner, i.method);
                else invokes.Remove(i);
            }
            foreach (var c in routines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) routines.Remove(c);
                else if (c.waitUntil <= Time.time) Step(c);
            }
            frameTick?.Invoke(dt);
            foreach (var b in Running().Where(b => b.started)) Call(b, "LateUpdate");
            foreach (var d in destroyQueue.Where(d => d.time <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                Kill(d.obj);
            }
            Input.Clear();
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        /// <summary>
        /// Destroyed scripts get OnDisable, directly or through SetActive(false), but never
        /// OnDestroy, which Unity calls on each destroyed MonoBehaviour.
        /// </summary>
        static void Kill(Object obj)
        {
            if (!obj) return;
            if (obj is Component c)
            {
                if (c is Behaviour b && b.onEnableCalled) Call(b, "OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)obj;
            go.SetActive(false);
            foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            foreach (var comp in go.components) comp.destroyed = true;
            go.destroyed = true;
            all.Remove(go);
        }

        internal static T Copy<T>(T original, Transform parent, (Vector3 pos, Quaternion rot)? pose) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy;
            loading++;
            try
            {
                copy = CopyTree(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from) CopyFields(from, pair.Value, map);
                copy.name = source.name + "(Clone)";
                copy.transform.SetParent(parent, false);
                if (pose.HasValue)
                {
                    copy.transform.position = pose.Value.pos;
                    copy.transform.rotation = pose.Value.rot;
                }
            }
            finally { loading--; }
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.tag = source.tag;
            go.activeSelfValue = source.activeSelfValue;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (var child in source.transform.children.Where(t => !t.gameObject.destroyed))
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serialized(f.FieldType))
                        f.SetValue(to, Map(f.GetValue(from), map));
            if (from is Behaviour b) ((Behaviour)to).enabledValue = b.enabledValue;
        }

        static bool Serialized(Type t) => !typeof(Delegate).IsAssignableFrom(t) && (t.IsValueType || t == typeof(string) || t.IsArray
            || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false)
            || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)));

        static object Map(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Map(a.GetValue(i), map), i);
                    return arr;
                case IList list when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in list) nl.Add(Map(item, map));
                    return nl;
                case UnityEventBase ev: return ev.CopyMapped(o => (Object)Map(o, map));
            }
            if (v.GetType().IsValueType || !v.GetType().IsDefined(typeof(SerializableAttribute), false)) return v;
            var clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
            // Only public fields of a nested [Serializable] object are deep-copied. Its private
            // [SerializeField] fields keep what MemberwiseClone gave them, so references stay
            // shared with the original. Unity serializes those fields too.
            foreach (var f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (!f.IsNotSerialized) f.SetValue(clone, Map(f.GetValue(v), map));
            return clone;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName, fileName;
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
