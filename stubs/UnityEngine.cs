// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events, UnityEngine.SceneManagement, UnityEngine.Rendering). It is not the engine:
// it is a plain runtime that runs the game's scripts outside Unity. EngineLoop is the host side:
// the start program builds each scene's objects, and EngineLoop runs the frame loop (Awake, Start,
// Update, LateUpdate, coroutines, moving rigidbodies, trigger messages). Rendering and audio only
// keep the values the scripts set; nothing is drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: scene loading, the frame loop, the log.</summary>
    public static class EngineLoop
    {
        public const float FrameStep = 1f / 60f;

        /// <summary>Builds the named scene's objects; set by the start program.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Receives each Debug.Log line.</summary>
        public static Action<string> Log = Console.WriteLine;
        public static string CurrentScene = "";
        public static bool QuitRequested;
        public static int FrameCount;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<Component> loadQueue = new List<Component>();
        static readonly HashSet<long> triggerPairs = new HashSet<long>();
        static readonly Dictionary<string, bool[]> legacyButtons = new Dictionary<string, bool[]>();
        static readonly Dictionary<string, int[]> legacyButtonFrames = new Dictionary<string, int[]>();
        static string pendingScene;
        static bool loading;

        /// <summary>Asks for a scene; it loads at the end of the current frame.</summary>
        public static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Replaces the scene now: every object not kept by DontDestroyOnLoad goes.</summary>
        public static void LoadSceneNow(string name)
        {
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.persistent && !go.destroyed)
                    DestroyNow(go);
            triggerPairs.Clear();
            CurrentScene = name;
            loading = true;
            try { SceneBuilder?.Invoke(name); }
            finally { loading = false; }
            Component[] queued = loadQueue.ToArray();
            loadQueue.Clear();
            foreach (Component c in queued)
                if (!c.destroyed && c.gameObject.activeInHierarchy) WakeUp(c);
        }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Frame()
        {
            FrameCount++;
            Time.BeginFrame();
            // Physics moves here once per frame by that frame's scaled time, and no FixedUpdate
            // message is ever sent. Unity instead steps physics at a fixed timestep, which can run
            // zero or several times per frame, and calls FixedUpdate before each step.
            Physics.Step(Time.deltaTime);
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    object r = Send(mb, "Start");
                    if (r is IEnumerator e) mb.StartCoroutine(e);
                }
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.update != null && mb.isActiveAndEnabled) Call(mb.update);
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.lastStep < FrameCount) c.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.lateUpdate != null && mb.isActiveAndEnabled) Call(mb.lateUpdate);
            for (int i = 0; i < destroyQueue.Count; i++)
                if (destroyQueue[i].Value <= Time.time)
                {
                    Object o = destroyQueue[i].Key;
                    destroyQueue.RemoveAt(i--);
                    DestroyNow(o);
                }
            if (pendingScene != null) LoadSceneNow(pendingScene);
        }

        /// <summary>Runs frames for the given seconds of unscaled time, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / FrameStep);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>Destroys everything and starts time again; for a fresh run in one process.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); components.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear(); loadQueue.Clear();
            triggerPairs.Clear(); legacyButtons.Clear(); legacyButtonFrames.Clear();
            pendingScene = null; QuitRequested = false; CurrentScene = ""; FrameCount = 0; lastInputFrame = -1;
            Time.Reset();
            EventSystem.current = null;
        }

        /// <summary>Marks a GameObject as a prefab: a template outside the scene that Instantiate clones.</summary>
        public static T Prefab<T>(T original) where T : Object
        {
            GameObject go = original is Component c ? c.gameObject : original as GameObject;
            go.isAsset = true;
            return original;
        }

        /// <summary>Every live GameObject, prefabs and DontDestroyOnLoad objects included, in creation order.</summary>
        public static List<GameObject> Objects() { return objects.Where(o => !o.destroyed).ToList(); }

        public static bool IsPrefab(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent) if (t.gameObject.isAsset) return true;
            return false;
        }

        public static bool IsKept(GameObject go)
        {
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject.persistent;
        }

        /// <summary>A legacy Input button (such as "Submit") pressed or released by the host.</summary>
        public static void SetLegacyButton(string name, bool down)
        {
            if (!legacyButtons.TryGetValue(name, out bool[] held)) { held = new bool[1]; legacyButtons[name] = held; legacyButtonFrames[name] = new int[2]; }
            if (held[0] == down) return;
            held[0] = down;
            legacyButtonFrames[name][down ? 0 : 1] = FrameCount + 1;
            lastInputFrame = FrameCount + 1;
        }

        /// <summary>The frame that sees the host's last press or release.</summary>
        internal static int lastInputFrame = -1;

        internal static bool LegacyButtonUp(string name)
        {
            return legacyButtonFrames.TryGetValue(name, out int[] f) && f[1] == FrameCount;
        }

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        static MonoBehaviour[] Behaviours()
        {
            return behaviours.ToArray();
        }

        static void Call(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static Action Message(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMessage(mb.GetType(), name);
            return m == null || m.GetParameters().Length > 0 || m.ReturnType != typeof(void) ? null : (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Added(Component c)
        {
            components.Add(c);
            if (c is Collider col) Physics.colliders.Add(col);
            if (c is Rigidbody rb) Physics.bodies.Add(rb);
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                mb.update = Message(mb, "Update");
                mb.lateUpdate = Message(mb, "LateUpdate");
            }
        }

        internal static void Arrived(Component c)
        {
            if (loading) loadQueue.Add(c);
            else if (!c.destroyed && c.gameObject.activeInHierarchy) WakeUp(c);
        }

        internal static void WakeUp(Component c)
        {
            if (!(c is Behaviour b) || b.awake) return;
            b.awake = true;
            Send(b, "Awake");
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        /// <summary>Awake on first activation; OnEnable or OnDisable as the hierarchy turns on or off.</summary>
        internal static void Activation(GameObject go, bool on)
        {
            if (loading) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b)) continue;
                if (on)
                {
                    if (!b.awake) WakeUp(b);
                    else if (b.enabled) Send(b, "OnEnable");
                }
                else
                {
                    if (b.awake && b.enabled) Send(b, "OnDisable");
                    if (b is MonoBehaviour mb) mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activation(child.gameObject, on);
        }

        internal static void Destroy(Object o, float delay)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            // Destroying a prefab is silently ignored here. Unity logs an error that destroying
            // assets is not permitted.
            if (o is GameObject go && go.isAsset) return;
            destroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                go.destroyed = true;
                go.transform.destroyed = true;
                components.Remove(go.transform);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                // Destroying a Transform here destroys its whole GameObject. Unity refuses with an
                // error and leaves the object in place.
                if (c is Transform && !c.gameObject.destroyed) { DestroyNow(c.gameObject); return; }
                if (c is Behaviour b && b.awake)
                {
                    if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
                    Send(b, "OnDestroy");
                }
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                components.Remove(c);
                if (c is MonoBehaviour gone) behaviours.Remove(gone);
                if (c is Collider col) Physics.colliders.Remove(col);
                if (c is Rigidbody rb) Physics.bodies.Remove(rb);
            }
            else o.destroyed = true;
        }

        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        /// <summary>Calls a message method (public or private, as Unity finds them by name) and logs what it throws.</summary>
        internal static object Send(Component target, string message, object arg = null)
        {
            MethodInfo m = FindMessage(target.GetType(), message);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static MethodInfo FindMessage(Type type, string message)
        {
            if (!messageCache.TryGetValue(type, out var map)) messageCache[type] = map = new Dictionary<string, MethodInfo>();
            if (map.TryGetValue(message, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == message && mi.GetParameters().Length <= 1);
                if (found != null) break;
            }
            return map[message] = found;
        }

        internal static void Trigger(Collider a, Collider b, bool overlapping)
        {
            long key = ((long)Math.Min(a.id, b.id) << 32) | (uint)Math.Max(a.id, b.id);
            bool was = triggerPairs.Contains(key);
            if (overlapping == was) return;
            if (overlapping) triggerPairs.Add(key); else triggerPairs.Remove(key);
            // Only Enter and Exit messages are sent, when a pair starts or stops overlapping.
            // Unlike Unity, no OnTriggerStay is sent for the frames in between.
            string message = overlapping ? "OnTriggerEnter" : "OnTriggerExit";
            SendTrigger(a, b, message);
            SendTrigger(b, a, message);
        }

        static void SendTrigger(Collider self, Collider other, string message)
        {
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (GameObject go in targets)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy && !other.destroyed) Send(mb, message, other);
        }

        /// <summary>A pair whose collider was switched off or destroyed is forgotten without an exit.</summary>
        internal static void KeepTriggers(Collider[] live)
        {
            var ids = new HashSet<int>(live.Select(c => c.id));
            triggerPairs.RemoveWhere(k => !ids.Contains((int)(k >> 32)) || !ids.Contains((int)(k & 0xffffffff)));
        }
    }

    public class Object
    {
        static int nextId = 1;
        internal readonly int id = nextId++;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { EngineLoop.Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { EngineLoop.Destroy(obj, t); }
        public static void DestroyObject(Object obj) { EngineLoop.Destroy(obj, 0); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go == null) return;
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            // A child or its component marks its root as kept, so the whole tree survives scene
            // loads. Unity's DontDestroyOnLoad works only on root GameObjects and warns when given
            // anything else.
            t.gameObject.persistent = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in EngineLoop.components)
                if (c is T found && !c.destroyed && c.gameObject.activeInHierarchy) return found;
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, position, rotation, parent);
        }
    }

    /// <summary>Instantiate: copies a GameObject with its children and components, pointing references
    /// into the original's own parts at the clone's.</summary>
    static class Cloner
    {
        public static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            Transform t = copy.transform;
            if (parent != null) t.SetParentRaw(parent);
            if (position.HasValue) t.position = position.Value;
            else t.position = source.transform.position;
            t.rotation = rotation ?? source.transform.rotation;
            foreach (var pair in map.ToArray())
                if (pair.Value is Component c && !(c is Transform)) EngineLoop.Arrived(c);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.activeSelf = source.activeSelf;
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.inert = true;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.SetParentRaw(copy.transform);
                cc.transform.localPosition = child.localPosition;
                cc.transform.localRotation = child.localRotation;
                cc.transform.localScale = child.localScale;
            }
            copy.inert = false;
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform) return;
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t.Assembly != typeof(Object).Assembly && !Serialized(f)) continue;
                    if (f.Name == "awake" || f.Name == "started" || f.Name == "update" || f.Name == "lateUpdate") continue;
                    f.SetValue(to, Remap(f.GetValue(from), map, 0));
                }
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute))) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField));
        }

        static object Remap(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || depth > 8) return value;
            if (value is Object uo) return map.TryGetValue(uo, out Object m) ? m : value;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate) return value;
            if (value is Array arr)
            {
                Array copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(Remap(item, map, depth + 1));
                return copy;
            }
            if (type.IsValueType || type.IsDefined(typeof(SerializableAttribute)))
            {
                object copy = type.IsValueType ? value : typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object fv = f.GetValue(copy);
                    if (fv is Object || fv is IList || (fv != null && !fv.GetType().IsPrimitive && fv.GetType().IsValueType && !fv.GetType().IsEnum))
                        f.SetValue(copy, Remap(fv, map, depth + 1));
                }
                return copy;
            }
            // Any other object, such as an instance of a class not marked Serializable, ends up
            // shared by the original and the clone. Unity does not copy such a field on
            // Instantiate at all.
            return value;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent, isAsset, inert;
        bool active = true;
        Transform ourTransform;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            EngineLoop.Register(this);
            inert = true;
            ourTransform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            ourTransform.gameObject = this;
            this.components.Add(ourTransform);
            EngineLoop.Added(ourTransform);
            inert = false;
            foreach (Type t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform { get { return ourTransform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } internal set { active = value; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed || inert) return false;
                Transform p = ourTransform.parent;
                if (p == null) return !isAsset;
                return p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) EngineLoop.Activation(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            EngineLoop.Added(c);
            if (!inert) EngineLoop.Arrived(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default(T);
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in ourTransform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, found, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = ourTransform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>The first active GameObject with this name.</summary>
        public static GameObject Find(string name)
        {
            // The name is matched whole, so a path such as "Parent/Child" finds nothing here.
            // Unity's GameObject.Find also accepts such a path.
            foreach (GameObject go in EngineLoop.objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awake;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awake && !destroyed && gameObject.activeInHierarchy) EngineLoop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal Action update, lateUpdate;

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name); return null; }
            return StartCoroutine((IEnumerator)m.Invoke(this, null), methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine, methodName);
            EngineLoop.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in EngineLoop.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in EngineLoop.coroutines) if (c.owner == this) c.done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: a stack of iterators, so a yielded IEnumerator runs nested.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int lastStep = -1;
        float resumeAt = float.MinValue;
        Coroutine waitingFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal void Step()
        {
            lastStep = EngineLoop.FrameCount;
            if (done) return;
            if (owner.destroyed) { done = true; return; }
            if (Time.time < resumeAt) return;
            if (waitingFor != null && !waitingFor.done) return;
            waitingFor = null;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is WaitForSeconds w) { resumeAt = Time.time + w.seconds; return; }
                if (y is Coroutine other) { if (other.done) continue; waitingFor = other; return; }
                return;
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale;
                for (Transform p = parentTransform; p != null; p = p.parentTransform) s = Vector3.Scale(s, p.localScale);
                return s;
            }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public int childCount { get { return children.Count; } }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (was != gameObject.activeInHierarchy) EngineLoop.Activation(gameObject, !was);
        }

        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        internal void SetParentRaw(Transform p)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 r = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentTransform == null ? r : parentTransform.TransformPoint(r);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            Vector3 r = Quaternion.Inverse(localRotation) * (local - localPosition);
            return new Vector3(Div(r.x, localScale.x), Div(r.y, localScale.y), Div(r.z, localScale.z));
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }
}

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 one { get { return new Vector2(1, 1); } }
        public static Vector2 up { get { return new Vector2(0, 1); } }
        public static Vector2 right { get { return new Vector2(1, 0); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public float sqrMagnitude { get { return x * x + y * y; } }
        public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
        public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }

        /// <summary>The unsigned angle in degrees between two directions.</summary>
        public static float Angle(Vector2 from, Vector2 to)
        {
            float d = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
            if (d < 1e-15f) return 0;
            return (float)Math.Acos(Mathf.Clamp(Dot(from, to) / d, -1, 1)) * Mathf.Rad2Deg;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 1e-10f; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public override bool Equals(object o) { return o is Vector2 v && v.x == x && v.y == y; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            if (m <= maxDistanceDelta || m < 1e-6f) return target;
            return current + d / m * maxDistanceDelta;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v.x == x && v.y == y && v.z == z; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>Rotates by z, then x, then y degrees, as Unity does.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            Quaternion qx = Axis(new Vector3(1, 0, 0), x), qy = Axis(new Vector3(0, 1, 0), y), qz = Axis(new Vector3(0, 0, 1), z);
            return qy * qx * qz;
        }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        static Quaternion Axis(Vector3 a, float degrees)
        {
            double h = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(h);
            return new Quaternion(a.x * s, a.y * s, a.z * s, (float)Math.Cos(h));
        }

        public Vector3 eulerAngles
        {
            get
            {
                double sx = 2 * (w * x - y * z);
                double ex = Math.Abs(sx) >= 1 ? Math.PI / 2 * Math.Sign(sx) : Math.Asin(sx);
                double ey = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                double ez = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
            }
        }

        static float Wrap(double radians)
        {
            double d = radians * 180.0 / Math.PI % 360.0;
            if (d < 0) d += 360.0;
            if (d > 359.9995) d = 0;
            return (float)d;
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }

        public override string ToString() { return eulerAngles.ToString(); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public static Color HSVToRGB(float h, float s, float v)
        {
            h = (h % 1 + 1) % 1 * 6;
            int i = (int)Math.Floor(h);
            float f = h - i, p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
            switch (i % 6)
            {
                case 0: return new Color(v, t, p);
                case 1: return new Color(q, v, p);
                case 2: return new Color(p, v, t);
                case 3: return new Color(p, q, v);
                case 4: return new Color(t, p, v);
                default: return new Color(v, p, q);
            }
        }

        public static bool operator ==(Color x, Color y) { return Math.Abs(x.r - y.r) < 1e-5f && Math.Abs(x.g - y.g) < 1e-5f && Math.Abs(x.b - y.b) < 1e-5f && Math.Abs(x.a - y.a) < 1e-5f; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public static Color operator *(Color c, float d) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
        public override bool Equals(object o) { return o is Color c && c == this; }
        public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1; }
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Rad2Deg = 57.29578f;
        public const float Deg2Rad = PI / 180f;

        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int f) { return Math.Abs(f); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return Clamp(value, 0, 1); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        /// <summary>The shortest difference between two angles in degrees, from -180 to 180.</summary>
        public static float DeltaAngle(float current, float target)
        {
            float d = (target - current) % 360;
            if (d > 180) d -= 360;
            if (d < -180) d += 360;
            return d;
        }

        public static float MoveTowards(float current, float target, float maxDelta) { return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta; }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
        public static float Sign(float f) { return f >= 0 ? 1 : -1; }
        public static bool Approximately(float a, float b) { return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), 1.1e-44f * 8); }
    }

    /// <summary>Unity's Random on a System.Random; the GAME_RANDOM_SEED setting fixes the seed for repeatable runs.</summary>
    public static class Random
    {
        static System.Random rng = NewGenerator();

        static System.Random NewGenerator()
        {
            string seed = Environment.GetEnvironmentVariable("GAME_RANDOM_SEED");
            return int.TryParse(seed, out int s) ? new System.Random(s) : new System.Random();
        }

        /// <summary>
        /// Even with the same seed, System.Random gives a different sequence from Unity's
        /// generator. Runs are repeatable here but do not match Unity's numbers.
        /// </summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }

        /// <summary>An int from min up to but not including max; min when max is not above it.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static float value { get { return (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24)); } }
    }

    public static class Time
    {
        static float scale = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get { return EngineLoop.FrameStep; } }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get { return EngineLoop.FrameCount; } }
        public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }

        internal static void BeginFrame()
        {
            // Every frame lasts exactly 1/60 s times timeScale, whatever real time passes. Unity
            // measures each frame's real duration.
            deltaTime = EngineLoop.FrameStep * scale;
            time += deltaTime;
            unscaledTime += EngineLoop.FrameStep;
        }

        internal static void Reset() { scale = 1; deltaTime = 0; time = 0; unscaledTime = 0; }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineLoop.Log?.Invoke(message?.ToString() ?? "Null"); }
        public static void LogError(object message) { EngineLoop.Log?.Invoke("Error: " + message); }
        /// <summary>The exception and where in the scripts it was thrown.</summary>
        public static void LogException(Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => !l.Contains(" System.")) ?? "";
            LogError(e.GetType().Name + ": " + e.Message + " " + at.Trim());
        }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        /// <summary>
        /// This is never read. Frames here always step by EngineLoop.FrameStep, unlike Unity, where
        /// this value sets the frame rate.
        /// </summary>
        public static int targetFrameRate = -1;
        public static string loadedLevelName { get { return EngineLoop.CurrentScene; } }
        public static void LoadLevel(string name) { EngineLoop.RequestScene(name); }
        public static void Quit() { EngineLoop.QuitRequested = true; }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public override string ToString() { return width + " x " + height; }
    }

    /// <summary>A screen with a few fixed resolutions; SetResolution keeps the chosen one.</summary>
    public static class Screen
    {
        /// <summary>
        /// These three sizes are the whole list here. Unity lists the modes the monitor supports.
        /// </summary>
        static readonly Resolution[] fixedResolutions =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 },
        };
        static Resolution current = fixedResolutions[fixedResolutions.Length - 1];

        public static Resolution[] resolutions { get { return (Resolution[])fixedResolutions.Clone(); } }
        public static Resolution currentResolution { get { return current; } }
        public static int width { get { return current.width; } }
        public static int height { get { return current.height; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The fullscreen flag is ignored, and currentResolution becomes the requested size. In
            // Unity, currentResolution in windowed mode reports the desktop's resolution, not the
            // window's.
            current = new Resolution { width = width, height = height };
        }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    /// <summary>Legacy input: the mouse position and the buttons the host presses (such as "Submit").</summary>
    public static class Input
    {
        /// <summary>
        /// This holds only what the host sets, and scripts can also set it. In Unity it is
        /// read-only and follows the real mouse.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// An unknown button name gives false here. Unity throws an ArgumentException for a button
        /// not set up in its input settings.
        /// </summary>
        public static bool GetButtonUp(string buttonName) { return EngineLoop.LegacyButtonUp(buttonName); }
    }

    public static class LayerMask
    {
        /// <summary>
        /// Only the names in this table resolve to a layer, and any other name gives -1.
        /// </summary>
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ball", "Player" };

        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    /// <summary>Resources.Load gives a blank placeholder clip named by its path.</summary>
    public static class Resources
    {
        /// <summary>
        /// Every call returns a new, empty AudioClip, whatever the path or the type wanted, and
        /// never null. Unity returns the stored asset of its real type, the same object on each
        /// call, or null when nothing is at the path.
        /// </summary>
        public static Object Load(string path) { return new AudioClip { name = path }; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    // Rendering, audio and effects: they keep the values set on them and draw or play nothing.
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetColor(string name, Color value) { values[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { values[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, even with no clip set. In Unity it turns
        /// false when the clip ends, and Play without a clip does not start playback.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public static Camera current { get { return null; } }
        /// <summary>
        /// The world position is returned unchanged. Unity projects it through the camera into
        /// pixel coordinates.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        /// <summary>
        /// This is true whenever the renderer is enabled and its object is active. Unity's
        /// isVisible is true only while some camera actually sees the renderer.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public static class RectTransformUtility
    {
        /// <summary>With no camera or layout, the screen point is the local point.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect == null ? screenPoint : (Vector2)rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }
    public class Cloth : Component { }
    public class CanvasRenderer : Component { }

    public class TextMesh : Component
    {
        public string text;
        public int fontSize;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public Color startColor = Color.white;
        /// <summary>
        /// No particles are made, and nothing tracks particle counts.
        /// </summary>
        public void Emit(int count) { }
        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    /// <summary>Rigidbodies move their transform by velocity each frame; drag slows them; a kinematic body stays.</summary>
    public class Rigidbody : Component
    {
        /// <summary>
        /// There is no gravity, mass, angular velocity or sleep here: a body keeps its velocity,
        /// minus drag, until a script or a wall changes it. Unity applies gravity to a rigidbody by
        /// default.
        /// </summary>
        public Vector3 velocity;
        public float drag;
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }

        internal virtual Bounds3 WorldBounds()
        {
            Vector3 p = transform.TransformPoint(center);
            return new Bounds3(p, p);
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float WorldRadius()
        {
            Vector3 s = transform.lossyScale;
            return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }

        internal override Bounds3 WorldBounds()
        {
            Vector3 p = transform.TransformPoint(center);
            float r = WorldRadius();
            return new Bounds3(p - Vector3.one * r, p + Vector3.one * r);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Bounds3 WorldBounds()
        {
            Bounds3 b = new Bounds3(new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), new Vector3(float.MinValue, float.MinValue, float.MinValue));
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + new Vector3(((i & 1) == 0 ? -0.5f : 0.5f) * size.x, ((i & 2) == 0 ? -0.5f : 0.5f) * size.y, ((i & 4) == 0 ? -0.5f : 0.5f) * size.z);
                b.Add(transform.TransformPoint(corner));
            }
            return b;
        }
    }

    /// <summary>A capsule along its direction axis (0 x, 1 y, 2 z).</summary>
    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        public int direction = 1;

        internal void Segment(out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = transform.lossyScale;
            float[] sc = { Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z) };
            r = radius * Math.Max(sc[(direction + 1) % 3], sc[(direction + 2) % 3]);
            float half = Math.Max(0, height / 2 - radius);
            Vector3 axis = direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward;
            a = transform.TransformPoint(center + axis * half);
            b = transform.TransformPoint(center - axis * half);
        }

        internal override Bounds3 WorldBounds()
        {
            Segment(out Vector3 a, out Vector3 b, out float r);
            Bounds3 box = new Bounds3(a, a);
            box.Add(b);
            box.min -= Vector3.one * r;
            box.max += Vector3.one * r;
            return box;
        }
    }

    internal struct Bounds3
    {
        public Vector3 min, max;
        public Bounds3(Vector3 min, Vector3 max) { this.min = min; this.max = max; }

        public void Add(Vector3 p)
        {
            min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
            max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
        }

        public bool Overlaps(Bounds3 o)
        {
            return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
        }

        public Vector3 Closest(Vector3 p)
        {
            return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
        }
    }

    /// <summary>Moves rigidbodies, keeps them out of walls, and finds where a trigger overlaps another collider.</summary>
    internal static class Physics
    {
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();

        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in bodies.ToArray())
            {
                if (rb.destroyed || rb.isKinematic || !rb.gameObject.activeInHierarchy) continue;
                rb.velocity = rb.velocity * Mathf.Clamp01(1 - rb.drag * dt);
                rb.transform.position += rb.velocity * dt;
            }
            Collider[] live = colliders.Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToArray();
            var withBody = new Rigidbody[live.Length];
            var bounds = new Bounds3[live.Length];
            for (int i = 0; i < live.Length; i++) { withBody[i] = live[i].attachedRigidbody; bounds[i] = live[i].WorldBounds(); }
            Collide(live, withBody, bounds);
            EngineLoop.KeepTriggers(live);
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (withBody[i] == null && withBody[j] == null) continue;
                    if (withBody[i] == withBody[j]) continue;
                    bool overlap = bounds[i].Overlaps(bounds[j]) && Overlap(a, b, bounds[i], bounds[j]);
                    if (a.destroyed || b.destroyed) continue;
                    EngineLoop.Trigger(a, b, overlap);
                }
        }

        /// <summary>A moving body's solid collider that overlaps a solid box with no rigidbody (a
        /// wall) is pushed back out across x or z, and stops moving into it.</summary>
        static void Collide(Collider[] live, Rigidbody[] withBody, Bounds3[] bounds)
        {
            for (int i = 0; i < live.Length; i++)
            {
                Rigidbody rb = withBody[i];
                if (rb == null || rb.isKinematic || live[i].isTrigger) continue;
                for (int j = 0; j < live.Length; j++)
                {
                    // Only a solid box with no rigidbody blocks a moving body. Two rigidbodies
                    // pass through each other, and no OnCollisionEnter, OnCollisionStay or
                    // OnCollisionExit message is ever sent, unlike Unity.
                    if (withBody[j] != null || live[j].isTrigger || !(live[j] is BoxCollider)) continue;
                    Bounds3 a = bounds[i], w = bounds[j];
                    if (!a.Overlaps(w)) continue;
                    float left = a.max.x - w.min.x, right = w.max.x - a.min.x, back = a.max.z - w.min.z, front = w.max.z - a.min.z;
                    float x = Math.Min(left, right), z = Math.Min(back, front);
                    Vector3 v = rb.velocity;
                    if (x < z)
                    {
                        float push = left < right ? -left : right;
                        rb.transform.position += new Vector3(push, 0, 0);
                        if (v.x * push < 0) v.x = 0;
                    }
                    else
                    {
                        float push = back < front ? -back : front;
                        rb.transform.position += new Vector3(0, 0, push);
                        if (v.z * push < 0) v.z = 0;
                    }
                    rb.velocity = v;
                    bounds[i] = live[i].WorldBounds();
                }
            }
        }

        static bool Overlap(Collider a, Collider b, Bounds3 ba, Bounds3 bb)
        {
            // A box is tested by its world axis-aligned bounds, so a rotated box counts as larger
            // than it is. For example, two boxes whose corners only come near each other can count
            // as overlapping here. Unity tests the box's real oriented shape.
            if (a is BoxCollider && b is BoxCollider) return true;
            if (a is BoxCollider || (!(b is BoxCollider) && a is CapsuleCollider && b is SphereCollider)) { var t = a; a = b; b = t; var tb = ba; ba = bb; bb = tb; }
            Shape(a, out Vector3 a0, out Vector3 a1, out float ar);
            if (b is BoxCollider)
            {
                Vector3 mid = (bb.min + bb.max) / 2;
                Vector3 p = ClosestOnSegment(a0, a1, mid);
                return (bb.Closest(p) - p).sqrMagnitude <= ar * ar;
            }
            Shape(b, out Vector3 b0, out Vector3 b1, out float br);
            return SegmentDistance(a0, a1, b0, b1) <= ar + br;
        }

        static void Shape(Collider c, out Vector3 p0, out Vector3 p1, out float r)
        {
            if (c is CapsuleCollider cap) { cap.Segment(out p0, out p1, out r); return; }
            p0 = p1 = c.transform.TransformPoint(c.center);
            r = c is SphereCollider s ? s.WorldRadius() : 0;
        }

        static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ab = b - a;
            float len = ab.sqrMagnitude;
            if (len < 1e-9f) return a;
            return a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len);
        }

        static float SegmentDistance(Vector3 a0, Vector3 a1, Vector3 b0, Vector3 b1)
        {
            float best = float.MaxValue;
            // The distance between two capsule segments is estimated from nine sample points along
            // each segment, so it can come out slightly larger than the true distance. A pair that
            // just touches may miss a trigger that Unity's exact test would fire.
            for (int i = 0; i <= 8; i++)
            {
                Vector3 p = Vector3.Lerp(a0, a1, i / 8f);
                best = Math.Min(best, (ClosestOnSegment(b0, b1, p) - p).magnitude);
                Vector3 q = Vector3.Lerp(b0, b1, i / 8f);
                best = Math.Min(best, (ClosestOnSegment(a0, a1, q) - q).magnitude);
            }
            return best;
        }
    }
}

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        /// <summary>
        /// Instantiate copies this list into the clone's event, so a clone keeps listeners added at
        /// run time. Unity copies only listeners set up in the editor. There is also no
        /// RemoveListener or RemoveAllListeners here, unlike Unity's UnityEvent.
        /// </summary>
        List<Action> listeners = new List<Action>();
        public void AddListener(Action call) { listeners.Add(call); }
        public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        List<Action<T0>> listeners = new List<Action<T0>>();
        public void AddListener(Action<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (Action<T0> a in listeners.ToArray()) a(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1>
    {
        List<Action<T0, T1>> listeners = new List<Action<T0, T1>>();
        public void AddListener(Action<T0, T1> call) { listeners.Add(call); }
        public void Invoke(T0 arg0, T1 arg1) { foreach (Action<T0, T1> a in listeners.ToArray()) a(arg0, arg1); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Hands the scene's name to the host, which builds it at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { EngineLoop.RequestScene(sceneName); }
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>Only imported by the scripts; this keeps the namespace.</summary>
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.EventSystems
{
    public enum MoveDirection { Left, Up, Right, Down, None }

    public class AbstractEventData
    {
        public bool used { get; private set; }
        public virtual void Use() { used = true; }
    }

    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
        public MoveDirection moveDir { get; set; }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public GameObject pointerEnter { get; set; }
        public Vector2 position { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour { }

    public abstract class BaseInputModule : UIBehaviour
    {
        public abstract bool ShouldActivateModule();
    }

    public class StandaloneInputModule : BaseInputModule
    {
        public float inputActionsPerSecond = 10;

        /// <summary>Active in a frame that has input (a button pressed or released).</summary>
        public override bool ShouldActivateModule() { return enabled && EngineLoop.lastInputFrame == EngineLoop.FrameCount; }
    }

    /// <summary>Keeps the selected object; the scene's last enabled EventSystem is current.</summary>
    public class EventSystem : UIBehaviour
    {
        GameObject selected;

        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get { return selected == null ? null : selected; } }
        public BaseInputModule currentInputModule { get { return GetComponent<BaseInputModule>(); } }

        /// <summary>
        /// Only the reference is stored. Unity also sends OnDeselect to the old object and OnSelect
        /// to the new one.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }

        void OnEnable() { current = this; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; } = new Material();
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class RawImage : MaskableGraphic
    {
        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }
    }

    public struct Navigation
    {
        public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }

        public Mode mode { get; set; }
        public Selectable selectOnUp { get; set; }
        public Selectable selectOnDown { get; set; }
        public Selectable selectOnLeft { get; set; }
        public Selectable selectOnRight { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; } = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, colorMultiplier = 1, fadeDuration = 0.1f };
        /// <summary>
        /// New selectables here default to Explicit navigation with no neighbours. Unity's default
        /// is Automatic, which finds neighbours by layout.
        /// </summary>
        public Navigation navigation { get; set; } = new Navigation { mode = Navigation.Mode.Explicit };
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    /// <summary>A slider whose value stays within min and max; a change calls onValueChanged.</summary>
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float current;
        float min;
        float max = 1;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public bool wholeNumbers;
        public float minValue { get { return min; } set { min = value; Set(current); } }
        public float maxValue { get { return max; } set { max = value; Set(current); } }
        public float value { get { return current; } set { Set(value); } }

        void Set(float v)
        {
            v = Mathf.Clamp(v, min, max);
            if (wholeNumbers) v = Mathf.RoundToInt(v);
            if (v == current) return;
            current = v;
            onValueChanged.Invoke(v);
        }
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }

    /// <summary>A text field; what is typed also shows in its text component.</summary>
    public class InputField : Selectable
    {
        string typed = "";

        public Text textComponent;
        public bool isFocused { get; set; }

        public string text
        {
            get { return typed; }
            set { typed = value ?? ""; if (textComponent != null) textComponent.text = typed; }
        }
    }
}
