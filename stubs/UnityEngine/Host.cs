// Stand-in for the Unity engine's player loop, with the host side that Unity's editor and player
// would do: running frames, input, engine messages, scene builders and a reset. Host is not Unity
// API; the example and the tests call it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static List<Invocation> invokes = new List<Invocation>();
        static string pendingLevel;
        static bool building;

        class Invocation { public MonoBehaviour target; public string method; public float time; }

        /// <summary>Every Debug.Log line and every exception a script threw, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Raised by Reset, for stand-ins that keep static state.</summary>
        public static event Action Resetting;

        /// <summary>Registers the code that builds a scene's objects, run when it loads.</summary>
        public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

        /// <summary>A new prefab asset: outside the scene, no Awake and no frames until instantiated.</summary>
        public static GameObject NewAsset(string name)
        {
            GameObject g = new GameObject(name);
            g.isAsset = true;
            return g;
        }

        /// <summary>Every object of the running scene, inactive ones too, in creation order.</summary>
        public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => g.inScene).ToArray(); }

        /// <summary>Loads a scene now, as Application.LoadLevel does at the end of a frame.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject g in SceneObjects())
                if (g.transform.parent == null && !g.transform.root.gameObject.keepOnLoad) DestroyNow(g);
            Application.loadedLevelName = name;
            int first = objects.Count;
            building = true;
            try
            {
                if (builders.TryGetValue(name, out Action build)) build();
            }
            finally { building = false; }
            foreach (GameObject g in objects.Skip(first).ToArray())
                if (g.inScene && g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray()) Wake(c);
        }

        /// <summary>Runs one frame of the given length: Starts, Updates, Invokes, OnGUI, then the end of frame.</summary>
        public static void Frame(float seconds = 1f / 60)
        {
            // FixedUpdate and LateUpdate are never called here, unlike Unity's loop, which calls
            // both.
            Time.Advance(seconds);
            Input.BeginFrame();
            AudioSource.Tick(seconds);
            RunStarts();
            foreach (MonoBehaviour b in Running())
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update");
            RunInvokes();
            // OnGUI runs once per frame with whatever Event.current holds. Unity calls it at least
            // twice per frame, once for a Layout event and once for Repaint, and again for each
            // input event.
            foreach (MonoBehaviour b in Running())
                if (b.isActiveAndEnabled && !b.destroyed) Call(b, "OnGUI");
            Event.current = new Event { type = EventType.Repaint };
            Input.EndFrame();
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
        }

        public static void Frames(int count, float seconds = 1f / 60)
        {
            for (int i = 0; i < count; i++) Frame(seconds);
        }

        /// <summary>That key is down for the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.pending.Add(key); }
        public static void HoldButton(string name) { Input.buttons.Add(name); }
        public static void ReleaseButton(string name) { Input.buttons.Remove(name); }

        /// <summary>The event the next OnGUI calls see.</summary>
        public static void SetGuiEvent(EventType type, Vector2 delta, string label = null)
        {
            Event.current = new Event { type = type, delta = delta, label = label };
        }

        /// <summary>Delivers an engine message (OnTriggerEnter, OnBecameVisible, ...) to an object's scripts.</summary>
        public static void Send(GameObject target, string message, object argument = null)
        {
            target.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Destroys every object and clears all engine state, for a clean start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            builders.Clear();
            pendingLevel = null;
            Log.Clear();
            Exceptions.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Resources.cache.Clear();
            Random.InitState(1);
            Application.loadedLevelName = string.Empty;
            SystemInfo.graphicsShaderLevel = 50;
            Event.current = new Event { type = EventType.Repaint };
            Resetting?.Invoke();
        }

        internal static void Register(GameObject g) { objects.Add(g); }

        internal static void QueueDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        internal static void RequestLevel(string name)
        {
            if (builders.ContainsKey(name)) pendingLevel = name;
            else Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build settings");
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                if (g.inScene && g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour b && b.awoken && !b.destroyed) list.Add(b);
            return list;
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in Running())
                {
                    if (b.started || !b.isActiveAndEnabled || b.destroyed) continue;
                    b.started = true;
                    any = true;
                    Call(b, "Start");
                }
            }
        }

        static void RunInvokes()
        {
            List<Invocation> due = invokes.Where(i => i.time <= Time.time + 1e-5f).OrderBy(i => i.time).ToList();
            invokes = invokes.Except(due).ToList();
            foreach (Invocation i in due)
            {
                if (i.target.destroyed) continue;
                MethodInfo m = Find(i.target.GetType(), i.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
                else Invoke(i.target, m, null);
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            invokes.Add(new Invocation { target = target, method = method, time = Time.time + time });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && i.method == method);
        }

        /// <summary>A script added to an active scene object wakes at once, unless a scene is being built.</summary>
        internal static void Added(Component c)
        {
            if (c is MonoBehaviour && !building && c.owner.inScene && c.owner.activeInHierarchy) Wake(c);
        }

        internal static void ActivationChanged(GameObject g, bool wasActive)
        {
            if (building || !g.inScene) return;
            bool now = g.activeInHierarchy;
            if (now && !wasActive) Activate(g);
            else if (!now && wasActive) Deactivate(g);
        }

        /// <summary>Awake (once) and OnEnable for every active script of this object and its children.</summary>
        internal static void Activate(GameObject g)
        {
            if (!g.activeInHierarchy || g.destroyed) return;
            foreach (Component c in g.components.ToArray()) Wake(c);
            foreach (Transform child in g.transform.children.ToArray()) Activate(child.gameObject);
        }

        static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b) || c.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.owner.activeInHierarchy) Call(b, "OnEnable");
        }

        static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b && b.awoken && b.enabled && !b.destroyed) Call(b, "OnDisable");
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        static void DestroyNow(Object obj)
        {
            // A Transform passed here stays in place with no message, where Unity's Destroy logs
            // an error for it.
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                if (g.inScene && g.activeInHierarchy) Deactivate(g);
                DestroyTree(g);
                g.transform.parentTransform?.children.Remove(g.transform);
                g.transform.parentTransform = null;
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b && b.awoken && b.enabled && c.owner.activeInHierarchy) Call(b, "OnDisable");
                if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
                c.destroyed = true;
                c.owner.components.Remove(c);
            }
            else if (!(obj is Component)) obj.destroyed = true;
        }

        static void DestroyTree(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b && b.awoken && !b.destroyed) Call(b, "OnDestroy");
            foreach (Transform child in g.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in g.components) c.destroyed = true;
            g.destroyed = true;
            objects.Remove(g);
        }

        internal static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            return m;
        }

        /// <summary>The method SendMessage calls: one taking the value, else one taking nothing.</summary>
        internal static MethodInfo FindMessage(Type type, string name, object value)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
                }
            }
            return Find(type, name);
        }

        internal static void Call(Component c, string name)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m != null) Invoke(c, m, null);
        }

        /// <summary>Runs a script's method; what it throws is logged, as Unity's console does, and the frame goes on.</summary>
        internal static void Invoke(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void LogException(Exception e)
        {
            Exceptions.Add(e);
            Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }
    }
}
