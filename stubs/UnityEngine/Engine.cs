// Stand-in for the Unity engine's API: the player loop (scenes, frames, lifecycle, invokes, coroutines, triggers)
// that the host drives, plus Time, Application, Input and Screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float Step = 0.02f;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static string ResourcesFolder;
        public static Action<string> Log = s => Console.WriteLine(s);
        public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
        public static int ScreenWidth = 960, ScreenHeight = 640;
        public static bool QuitRequested;
        public static string LastOpenedUrl;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<long> touching = new HashSet<long>();
        internal static int sceneDepth, prefabDepth, frameCount;
        internal static double time, realTime, levelLoadTime, fixedTime;
        internal static float fixedStep = Step;
        internal static float timeScale = 1f;
        internal static string loadedLevelName = "";
        internal static Vector3 mousePosition, lastMousePosition;
        internal static bool mouseHeld, mouseDown, mouseUp;
        internal static Touch[] touches = new Touch[0];

        // ---- scenes and prefabs ----
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static bool HasScene(string name) { return name != null && scenes.ContainsKey(name); }
        public static void LoadScene(string name) { Load(name, false); }
        public static void RegisterPrefab(string resourcePath, GameObject prefab) { prefabs[resourcePath] = prefab; }

        public static GameObject BuildPrefab(Func<GameObject> build)
        {
            prefabDepth++;
            try { return build(); }
            finally { prefabDepth--; }
        }

        internal static void QueueLoad(string name, bool additive)
        {
            if (HasScene(name)) pendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
            else Debug.LogError("Level '" + name + "' couldn't be loaded");
        }

        static void Load(string name, bool additive)
        {
            if (!HasScene(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
            if (!additive)
            {
                foreach (var g in objects.ToArray())
                    if (!g.destroyed && (object)g.transform.parentT == null && !g.dontDestroy) DestroyNow(g, true);
                Compact();
                loadedLevelName = name;
                levelLoadTime = time;
            }
            sceneDepth++;
            try { scenes[name](); }
            finally
            {
                if (--sceneDepth == 0)
                {
                    var list = pendingAwake.ToArray();
                    pendingAwake.Clear();
                    foreach (var b in list) if (!b.destroyed && b.go.activeInHierarchy) Awake(b);
                }
            }
        }

        public static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed).ToArray(); }

        // ---- input ----
        public static void SetMouse(Vector3 screenPos, bool leftButtonDown)
        {
            mousePosition = screenPos;
            if (leftButtonDown && !mouseHeld) mouseDown = true;
            if (!leftButtonDown && mouseHeld) mouseUp = true;
            mouseHeld = leftButtonDown;
        }
        public static void SetTouches(params Touch[] touches) { Engine.touches = touches ?? new Touch[0]; }

        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); pendingAwake.Clear(); pendingDestroy.Clear(); pendingLoads.Clear();
            invokes.Clear(); coroutines.Clear(); touching.Clear();
            sceneDepth = prefabDepth = frameCount = 0;
            time = realTime = levelLoadTime = 0;
            timeScale = 1f;
            fixedTime = 0; fixedStep = Step;
            mousePosition = lastMousePosition = Vector3.zero; mouseHeld = mouseDown = mouseUp = false; touches = new Touch[0];
            GUI.Clear();
            Resources.Clear();
            loadedLevelName = "";
            Platform = RuntimePlatform.WindowsPlayer;
            QuitRequested = false;
            LastOpenedUrl = null;
            AudioListener.volume = 1f;
            Random.seed = 12345;
        }

        // ---- the frame ----
        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / Step - 1e-4);
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Frame()
        {
            // Every frame advances a fixed 0.02 s of unscaled time, so deltaTime and
            // realtimeSinceStartup move in exact steps, unlike Unity's measured frame times.
            time += Step * timeScale;
            realTime += Step;
            frameCount++;
            foreach (var b in behaviours.ToArray())
            {
                if (b.started || !Live(b)) continue;
                if (!b.awoken) Awake(b);
                b.started = true;
                Call(b, "Start");
            }
            // The physics steps due by the frame's end: one a frame while Time.fixedDeltaTime is a frame's length.
            for (; fixedTime + fixedStep <= realTime + 1e-6; fixedTime += fixedStep)
            {
                // The steps are counted against unscaled time, so FixedUpdate keeps running when
                // timeScale is 0, where Unity stops it.
                Phase("FixedUpdate");
                Triggers();
            }
            Phase("Update");
            RunInvokes();
            RunCoroutines();
            Phase("LateUpdate");
            GUI.Records.Clear();
            foreach (var b in behaviours.ToArray())
            {
                // OnGUI runs once per frame here. Unity may call it several times a frame, once
                // per GUI event such as layout and repaint.
                if (!b.started || !Live(b) || FindMethod(b.GetType(), "OnGUI", 0) == null) continue;
                GUI.Begin(b);
                Call(b, "OnGUI");
            }
            GUI.Begin(null);
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o, true);
            }
            Compact();
            var loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (var l in loads) Load(l.Key, l.Value);
            mouseDown = mouseUp = false;
            lastMousePosition = mousePosition;
            touches = new Touch[0];
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.m_Enabled && b.go.activeInHierarchy; }

        static void Phase(string method)
        {
            foreach (var b in behaviours.ToArray()) if (b.started && Live(b)) Call(b, method);
        }

        // ---- lifecycle ----
        internal static void ComponentAdded(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null || c.go.isAsset) return;
            behaviours.Add(b);
            if (sceneDepth > 0) pendingAwake.Add(b);
            else if (c.go.activeInHierarchy) Awake(b);
        }

        // New clones from Instantiate: register their behaviours, then Awake them as the engine does.
        internal static void Introduce(List<GameObject> created)
        {
            if (created[0].isAsset) return;
            var list = new List<MonoBehaviour>();
            foreach (var g in created) foreach (var c in g.components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            behaviours.AddRange(list);
            if (sceneDepth > 0) { pendingAwake.AddRange(list); return; }
            foreach (var b in list) if (!b.destroyed && b.go.activeInHierarchy) Awake(b);
        }

        internal static void AwakeTree(GameObject g)
        {
            if (g.isAsset || sceneDepth > 0 || !g.activeInHierarchy) return;
            foreach (var c in g.components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b != null && !b.awoken && !b.destroyed && g.activeInHierarchy) Awake(b);
            }
            foreach (var t in g.transform.children.ToArray()) AwakeTree(t.go);
        }

        static void Awake(MonoBehaviour b) { b.awoken = true; Call(b, "Awake"); }

        static void Compact()
        {
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static void DestroyNow(Object o, bool notify)
        {
            // Destroying a Transform is silently ignored here, whereas Unity refuses it with an
            // error.
            if (Object.IsNull(o) || o is Transform) return;
            var g = o as GameObject;
            if (g == null)
            {
                var c = o as Component;
                if (c != null)
                {
                    if (notify && c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy");
                    if ((object)c.go != null) c.go.components.RemoveAll(x => ReferenceEquals(x, c));
                }
                o.destroyed = true;
                return;
            }
            var all = new List<GameObject>();
            Gather(g.transform, all);
            if (notify)
                foreach (var x in all)
                    foreach (var c in x.components.ToArray())
                        if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) Call((MonoBehaviour)c, "OnDestroy");
            foreach (var x in all) { x.destroyed = true; foreach (var c in x.components) c.destroyed = true; }
            g.transform.Link(null);
        }
        static void Gather(Transform t, List<GameObject> all) { all.Add(t.go); foreach (var c in t.children) Gather(c, all); }

        // ---- reflection: script methods are found by name, private too, on the class and its bases ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameters) { found = m; break; }
            return methodCache[key] = found;
        }

        internal static Type FindType(string name)
        {
            Type found;
            if (typeCache.TryGetValue(name, out found)) return found;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                found = types.FirstOrDefault(t => t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));
                if (found != null) break;
            }
            return typeCache[name] = found;
        }

        internal static void Call(MonoBehaviour b, string method)
        {
            var m = FindMethod(b.GetType(), method, 0);
            if (m == null) return;
            var routine = Call(b, m, null) as IEnumerator;
            if (routine != null) StartCoroutine(b, routine);
        }

        // Calls a script method; an exception is logged and the frame goes on, as in the engine.
        internal static object Call(object target, MethodInfo m, object arg)
        {
            try
            {
                var ps = m.GetParameters();
                if (ps.Length == 0) return m.Invoke(target, null);
                if (arg == null && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
                return m.Invoke(target, new[] { arg });
            }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (Exception e) { LogException(e); }
            return null;
        }
        internal static void LogException(Exception e) { if (Log != null) Log("Error: " + e); }

        internal static void Send(GameObject g, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            if (!g.destroyed && g.activeInHierarchy)
                foreach (var c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour) || c.destroyed) continue;
                    var t = c.GetType();
                    var m = FindMethod(t, name, value != null ? 1 : 0) ?? FindMethod(t, name, value != null ? 0 : 1);
                    if (m == null) continue;
                    received = true;
                    Call(c, m, value);
                }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- Invoke and coroutines (game time) ----
        internal class Invocation { public MonoBehaviour owner; public string name; public double due; public float rate; public bool dead; }

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float rate)
        {
            if (FindMethod(owner.GetType(), name, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new Invocation { owner = owner, name = name, due = time + delay, rate = rate });
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.dead) continue;
                if (i.owner.destroyed) { i.dead = true; continue; }
                if (i.due > time + 1e-4) continue;
                if (i.rate > 0) i.due += i.rate; else i.dead = true;
                Call(i.owner, i.name);
            }
            invokes.RemoveAll(i => i.dead);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner };
            r.stack.Push(routine);
            coroutines.Add(r);
            Advance(r);
            return r;
        }

        static void RunCoroutines()
        {
            foreach (var r in coroutines.ToArray())
            {
                if (r.done) continue;
                if (r.owner.destroyed || !r.owner.go.activeInHierarchy) { r.done = true; continue; }
                if (r.lastFrame == frameCount || r.waitUntil > time + 1e-4 || (r.waitFor != null && !r.waitFor.done)) continue;
                Advance(r);
            }
            coroutines.RemoveAll(r => r.done);
        }

        // Runs the coroutine to its next yield: null and others wait a frame, WaitForSeconds waits game time.
        static void Advance(Coroutine r)
        {
            r.lastFrame = frameCount;
            r.waitFor = null;
            r.waitUntil = 0;
            while (true)
            {
                var top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); r.done = true; return; }
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) { r.done = true; return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) r.waitUntil = time + ((WaitForSeconds)y).seconds;
                else if (y is Coroutine) r.waitFor = (Coroutine)y;
                return;
            }
        }

        // ---- triggers: overlapping world boxes of colliders on active objects ----
        static void Triggers()
        {
            // Unlike Unity, neither isTrigger nor a Rigidbody is required: any enabled colliders
            // on different active objects whose boxes overlap will touch. OnTriggerExit is never
            // sent.
            var cols = new List<Collider>();
            var receivers = new List<Collider>();
            foreach (var g in objects)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                bool receives = g.components.Any(c => c is MonoBehaviour &&
                    (FindMethod(c.GetType(), "OnTriggerEnter", 1) != null || FindMethod(c.GetType(), "OnTriggerStay", 1) != null));
                foreach (var c in g.components)
                {
                    var col = c as Collider;
                    if (col == null || !col.enabled) continue;
                    cols.Add(col);
                    if (receives) receivers.Add(col);
                }
            }
            var now = new HashSet<long>();
            foreach (var a in receivers)
                foreach (var b in cols)
                {
                    if (ReferenceEquals(a.go, b.go)) continue;
                    long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
                    if (now.Contains(key) || a.destroyed || b.destroyed || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add(key);
                    if (!touching.Contains(key)) { SendTrigger(a.go, "OnTriggerEnter", b); SendTrigger(b.go, "OnTriggerEnter", a); }
                    SendTrigger(a.go, "OnTriggerStay", b);
                    SendTrigger(b.go, "OnTriggerStay", a);
                }
            touching = now;
        }

        static void SendTrigger(GameObject g, string name, Collider other)
        {
            foreach (var c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                var m = FindMethod(c.GetType(), name, 1);
                if (m != null) Call(c, m, other);
            }
        }
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get { return Engine.Step * Engine.timeScale; } }
        public static float fixedDeltaTime { get { return Engine.fixedStep; } set { Engine.fixedStep = value; } }
        public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelLoadTime); } }
        public static int frameCount { get { return Engine.frameCount; } }
        public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
        public static float realtimeSinceStartup { get { return (float)Engine.realTime; } }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return Engine.Platform; } }
        public static string loadedLevelName { get { return Engine.loadedLevelName; } }
        public static bool runInBackground { get; set; }
        public static void LoadLevel(string name) { Engine.QueueLoad(name, false); }
        public static void LoadLevelAdditive(string name) { Engine.QueueLoad(name, true); }
        /// <summary>
        /// The returned operation reports isDone at once, though the level loads only at the end of
        /// the frame. In Unity it stays false until loading finishes.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name) { Engine.QueueLoad(name, false); return new AsyncOperation(); }
        public static void OpenURL(string url) { Engine.LastOpenedUrl = url; Debug.Log("OpenURL: " + url); }
        public static void Quit()
        {
            // Unlike Unity, nothing shuts down here. QuitRequested is set and OnApplicationQuit is
            // called on awoken behaviours.
            Engine.QuitRequested = true;
            foreach (var b in Engine.behaviours.ToArray()) if (!b.destroyed && b.awoken) Engine.Call(b, "OnApplicationQuit");
        }
    }

    public static class Screen
    {
        public static int width { get { return Engine.ScreenWidth; } }
        public static int height { get { return Engine.ScreenHeight; } }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Engine.mousePosition; } }
        /// <summary>
        /// Only button 0 is tracked, so buttons 1 and 2 always read false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && (Engine.mouseHeld || Engine.mouseDown); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouseUp; }
        public static int touchCount { get { return Engine.touches.Length; } }
        public static Touch[] touches { get { return (Touch[])Engine.touches.Clone(); } }
        public static Touch GetTouch(int index) { return Engine.touches[index]; }
        // "Mouse X" / "Mouse Y": the mouse's move since the last frame, in pixels.
        public static float GetAxis(string axisName)
        {
            Vector3 move = Engine.mousePosition - Engine.lastMousePosition;
            // Any other axis name reads 0 here, where Unity reads the axes set up in its Input
            // Manager. The mouse values are raw pixels, not scaled by an axis sensitivity.
            return axisName == "Mouse X" ? move.x : axisName == "Mouse Y" ? move.y : 0f;
        }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class AsyncOperation : YieldInstruction { public bool isDone { get { return true; } } }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double waitUntil;
        internal Coroutine waitFor;
        internal int lastFrame;
        internal bool done;
    }
}
