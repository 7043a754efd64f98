// Stand-in for the Unity engine: the player's frame loop (Host, not Unity API) and Time.
// Host.Frame runs one frame as Unity's player does: Start, physics, Update, coroutines, Invoke, animation events, LateUpdate,
// end-of-frame coroutines, then the Destroy()s that are due.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Host
    {
        public static float MinFrameSeconds = 1f / 60f;
        /// <summary>Called with a scene's name when it loads (after the old scene's objects are gone); builds its root object.</summary>
        public static Func<string, GameObject> SceneBuilder;
        public static string DataPath = Path.Combine(Environment.CurrentDirectory, "Assets");
        public static bool QuitRequested { get; private set; }
        internal static event Action Quitting;

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static double s_LastFrameStart = -1;
        static bool s_InFrame, s_InEndOfFrame;

        // The player's runtime has the Windows code pages (Big5, GB2312 ...); on .NET they come from CodePagesEncodingProvider.
        static Host() { System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance); }

        class InvokeEntry
        {
            public MonoBehaviour owner; public string name; public MethodInfo method;
            public float at, rate; public bool repeat, dead;
        }

        // ------------------------------------------------------------------ frames
        /// <summary>Runs one frame; waits first so that frames are at least MinFrameSeconds apart.</summary>
        public static void Frame()
        {
            if (s_InFrame) return;
            s_InFrame = true;
            try
            {
                double now = s_Clock.Elapsed.TotalSeconds;
                if (s_LastFrameStart >= 0)
                {
                    double wait = s_LastFrameStart + MinFrameSeconds - now;
                    if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
                    now = s_Clock.Elapsed.TotalSeconds;
                }
                double dt = s_LastFrameStart < 0 ? MinFrameSeconds : now - s_LastFrameStart;
                s_LastFrameStart = now;
                Time.Advance((float)dt);

                foreach (var op in s_Operations.ToArray()) Guard(() => op.m_Step?.Invoke(op));
                s_Operations.RemoveAll(o => o.m_Done);

                var list = s_Behaviours.ToArray();
                foreach (var mb in list) if (mb.m_Live && !mb.m_Started) DoStart(mb);
                // Physics advances once per frame by the scaled deltaTime, and no FixedUpdate
                // message is ever sent; Unity instead runs zero or more fixed steps of
                // fixedDeltaTime per frame and calls FixedUpdate on each behaviour at every step.
                Guard(() => Physics2D.Step(Time.deltaTime));
                foreach (var mb in list)
                {
                    if (!mb.m_Live) continue;
                    if (!mb.m_Started) DoStart(mb);
                    if (mb.m_Live) Call(mb, "Update");
                }
                StepCoroutines(false);
                RunInvokes();
                Guard(Animator.Step);
                foreach (var mb in list) if (mb.m_Live && mb.m_Started) Call(mb, "LateUpdate");
                s_InEndOfFrame = true;
                StepCoroutines(true);
                s_InEndOfFrame = false;
                RunDestroys();
                Guard(Input.EndFrame);
                s_Objects.RemoveAll(g => g.m_Destroyed);
                s_Behaviours.RemoveAll(b => b.m_Destroyed);
            }
            finally { s_InFrame = false; s_InEndOfFrame = false; }
        }

        /// <summary>Runs frames until done() is true or the real time is up; returns done().</summary>
        public static bool RunUntil(Func<bool> done, float seconds)
        {
            double end = s_Clock.Elapsed.TotalSeconds + seconds;
            while (!done())
            {
                if (s_Clock.Elapsed.TotalSeconds >= end) return done();
                Frame();
            }
            return true;
        }

        public static void RunFor(float seconds)
        {
            double end = s_Clock.Elapsed.TotalSeconds + seconds;
            do Frame(); while (s_Clock.Elapsed.TotalSeconds < end);
        }

        /// <summary>Makes the first scene: sets the active scene's name and calls SceneBuilder (no old scene is unloaded).</summary>
        public static GameObject StartScene(string name)
        {
            SceneManagement.SceneManager.s_Active = new SceneManagement.Scene(name);
            return BuildScene(name);
        }

        internal static void LoadScene(string name, SceneManagement.LoadSceneMode mode)
        {
            if (mode == SceneManagement.LoadSceneMode.Single)
                foreach (var root in Roots()) if (!root.m_DontDestroy) DestroyNow(root);
            var scene = new SceneManagement.Scene(name);
            if (mode == SceneManagement.LoadSceneMode.Single) SceneManagement.SceneManager.s_Active = scene;
            BuildScene(scene.name);
        }

        static GameObject BuildScene(string name)
        {
            if (SceneBuilder == null) return null;
            var root = SceneBuilder(name);
            if (root) MakePlaceholder(root);
            return root;
        }

        /// <summary>Marks an object and everything below it as a placeholder (a scene object whose art isn't here).</summary>
        public static void MakePlaceholder(GameObject root)
        {
            foreach (var go in Subtree(root)) go.m_Placeholder = true;
        }

        /// <summary>The device going to the background (true) or coming back: OnApplicationPause, OnApplicationFocus.</summary>
        public static void ApplicationPause(bool paused)
        {
            Broadcast("OnApplicationPause", paused);
            Broadcast("OnApplicationFocus", !paused);
        }

        /// <summary>Application.Quit: OnApplicationQuit to every behaviour, then QuitRequested is true.</summary>
        public static void RequestQuit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            Guard(() => Quitting?.Invoke());
            Broadcast("OnApplicationQuit", null);
        }

        /// <summary>Destroys every object, clears queues and caches, Time back to 0 (for tests).</summary>
        public static void Reset()
        {
            foreach (var root in Roots()) DestroyNow(root);
            s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear();
            s_PendingDestroy.Clear(); s_Operations.Clear();
            Resources.ClearCache();
            SceneManagement.SceneManager.s_Active = new SceneManagement.Scene("");
            QuitRequested = false;
            s_LastFrameStart = -1;
            Time.ResetTime();
        }

        // ------------------------------------------------------------------ objects
        internal static void Register(GameObject go) { s_Objects.Add(go); }
        internal static void RegisterBehaviour(MonoBehaviour mb) { s_Behaviours.Add(mb); }
        internal static void AddOperation(AsyncOperation op) { s_Operations.Add(op); }

        internal static List<GameObject> Roots()
        {
            return s_Objects.FindAll(g => !g.m_Destroyed && !g.m_IsAsset && g.m_Transform.m_Parent == null);
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject>();
            void Walk(Transform t) { list.Add(t.m_GameObject); foreach (var c in t.m_Children.ToArray()) Walk(c); }
            if (root != null && root.m_Transform != null) Walk(root.m_Transform);
            return list;
        }

        /// <summary>After an active flag or a parent changed: Awake/OnEnable what became active, OnDisable what did not.</summary>
        internal static void Refresh(GameObject root)
        {
            foreach (var go in Subtree(root))
            {
                if (go.m_Destroyed) continue;
                foreach (var c in go.m_Components.ToArray())
                {
                    if (c is Animator an) an.Activate(go.activeInHierarchy);
                    if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                    if (go.activeInHierarchy) Awaken(mb);
                    else
                    {
                        UpdateEnabled(mb);
                        StopCoroutines(mb, co => true);
                    }
                }
            }
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
            if (!mb.m_Awoken) { mb.m_Awoken = true; Call(mb, "Awake"); }
            UpdateEnabled(mb);
        }

        internal static void UpdateEnabled(MonoBehaviour mb)
        {
            bool want = mb.m_Enabled && mb.m_Awoken && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy && !mb.m_GameObject.m_Dying;
            if (want && !mb.m_Live) { mb.m_Live = true; Call(mb, "OnEnable"); }
            else if (!want && mb.m_Live) { mb.m_Live = false; Call(mb, "OnDisable"); }
        }

        static void DoStart(MonoBehaviour mb)
        {
            mb.m_Started = true;
            Call(mb, "Start");
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void RunDestroys()
        {
            foreach (var p in s_PendingDestroy.ToArray())
            {
                if (p.Value > Time.time) continue;
                s_PendingDestroy.Remove(p);
                DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_Live) { mb.m_Live = false; Call(mb, "OnDisable"); }
                    if (mb.m_Awoken) Call(mb, "OnDestroy");
                    Forget(mb);
                }
                c.m_Destroyed = true;
                c.m_GameObject?.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_Dying) return;
            var all = Subtree(go);
            foreach (var g in all) g.m_Dying = true;
            foreach (var g in all)
                foreach (var c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_Live) { mb.m_Live = false; Call(mb, "OnDisable"); }
            foreach (var g in all)
                foreach (var c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy");
            foreach (var g in all)
            {
                foreach (var c in g.m_Components)
                {
                    if (c is MonoBehaviour mb) Forget(mb);
                    c.m_Destroyed = true;
                }
                g.m_Destroyed = true;
                // a destroyed object leaves its parent: the root, and any part an OnDestroy moved out of the hierarchy
                var p = g.m_Transform.m_Parent;
                if (p != null && (g == go || !p.m_GameObject.m_Dying)) p.m_Children.Remove(g.m_Transform);
            }
        }

        static void Forget(MonoBehaviour mb)
        {
            StopCoroutines(mb, co => true);
            CancelInvokes(mb, null);
        }

        // ------------------------------------------------------------------ messages
        /// <summary>The most derived method of that name (private too), preferring the given parameter count (0 or 1).</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (s_Methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo best = null;
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n > 1) continue;
                    if (best == null || n == argCount) best = m;
                }
                if (best != null) { found = best; break; }
            }
            s_Methods[key] = found;
            return found;
        }

        static object Run(MonoBehaviour mb, MethodInfo m, object arg)
        {
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
                args = new[] { arg == null && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : arg };
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        /// <summary>Calls a message if the behaviour has it; a message that returns IEnumerator runs as a coroutine.</summary>
        static void Call(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return;
            if (Run(mb, m, null) is IEnumerator e) StartCoroutine(mb, e, null);
        }

        /// <summary>StartCoroutine(string): the method's result, not started.</summary>
        internal static object CallMethod(MonoBehaviour mb, string name, object value)
        {
            var m = FindMethod(mb.GetType(), name, value != null ? 1 : 0);
            return m == null ? null : Run(mb, m, value);
        }

        internal static bool SendTo(GameObject go, string name, object value)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                var m = FindMethod(mb.GetType(), name, value != null ? 1 : 0);
                if (m == null) continue;
                any = true;
                if (Run(mb, m, value) is IEnumerator e) StartCoroutine(mb, e, null);
            }
            return any;
        }

        static void Broadcast(string name, object value)
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Awoken || !mb.m_GameObject.activeInHierarchy) continue;
                var m = FindMethod(mb.GetType(), name, value != null ? 1 : 0);
                if (m != null) Run(mb, m, value);
            }
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        // ------------------------------------------------------------------ coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!mb || !mb.m_GameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the the game object '" + mb?.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = mb, m_Routine = routine, m_MethodName = methodName };
            s_Coroutines.Add(co);
            Resume(co);
            return co;
        }

        static void Resume(Coroutine co)
        {
            bool more;
            try { more = co.m_Routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (co.m_Done) return;
            if (!more) { co.m_Done = true; return; }
            object y = co.m_Routine.Current;
            co.m_Child = null;
            co.m_WaitOn = null;
            co.m_ReadyFrame = Time.frameCount + 1;
            co.m_Wait = Coroutine.Wait.NextFrame;
            switch (y)
            {
                case null: break;
                case WaitForSeconds w:
                    co.m_Wait = Coroutine.Wait.Seconds;
                    co.m_ResumeAt = Time.time + w.m_Seconds;
                    break;
                case WaitForEndOfFrame _:
                    co.m_Wait = Coroutine.Wait.EndOfFrame;
                    co.m_ReadyFrame = s_InEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                    break;
                case Coroutine c:
                    co.m_Wait = Coroutine.Wait.On; co.m_WaitOn = c;
                    break;
                case AsyncOperation a:
                    co.m_Wait = Coroutine.Wait.On; co.m_WaitOn = a;
                    break;
                case IEnumerator e:
                    var child = StartCoroutine(co.m_Owner, e, null);
                    co.m_Child = child;
                    co.m_Wait = Coroutine.Wait.On; co.m_WaitOn = child;
                    break;
                default:
                    if (y.GetType().GetProperty("isDone")?.PropertyType == typeof(bool)) { co.m_Wait = Coroutine.Wait.On; co.m_WaitOn = y; }
                    break;
            }
        }

        static bool Finished(object w)
        {
            switch (w)
            {
                case null: return true;
                case Coroutine c: return c.m_Done;
                case AsyncOperation a: return a.isDone;
                default: return (bool)w.GetType().GetProperty("isDone").GetValue(w);
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (!co.m_Owner || !co.m_Owner.m_GameObject.activeInHierarchy) { co.m_Done = true; continue; }
                bool ready;
                switch (co.m_Wait)
                {
                    case Coroutine.Wait.NextFrame: ready = !endOfFrame && Time.frameCount >= co.m_ReadyFrame; break;
                    case Coroutine.Wait.Seconds: ready = !endOfFrame && Time.frameCount >= co.m_ReadyFrame && Time.time >= co.m_ResumeAt; break;
                    case Coroutine.Wait.EndOfFrame: ready = endOfFrame && Time.frameCount >= co.m_ReadyFrame; break;
                    default:
                        try { ready = !endOfFrame && Finished(co.m_WaitOn); }
                        catch (Exception e) { Debug.LogException(e); ready = true; }
                        break;
                }
                if (ready) Resume(co);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (var co in s_Coroutines.ToArray())
                if (co.m_Owner == (object)mb && !co.m_Done && which(co)) Stop(co);
        }

        static void Stop(Coroutine co)
        {
            co.m_Done = true;
            if (co.m_Child != null) Stop(co.m_Child);
        }

        // ------------------------------------------------------------------ Invoke
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeatRate)
        {
            var m = FindMethod(mb.GetType(), name, 0);
            if (m == null || m.GetParameters().Length != 0)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            s_Invokes.Add(new InvokeEntry
            {
                owner = mb, name = name, method = m, at = Time.time + time, rate = repeatRate, repeat = repeatRate >= 0f
            });
        }

        static void RunInvokes()
        {
            foreach (var e in s_Invokes.ToArray())
            {
                if (e.dead) continue;
                if (!e.owner) { e.dead = true; continue; }
                if (Time.time < e.at) continue;
                if (e.repeat) e.at += Math.Max(e.rate, 0f);
                else e.dead = true;
                Run(e.owner, e.method, null);
            }
            s_Invokes.RemoveAll(e => e.dead);
        }

        internal static void CancelInvokes(MonoBehaviour mb, string name)
        {
            foreach (var e in s_Invokes) if (e.owner == (object)mb && (name == null || e.name == name)) e.dead = true;
        }

        internal static bool IsInvoking(MonoBehaviour mb, string name)
        {
            return s_Invokes.Exists(e => !e.dead && e.owner == (object)mb && (name == null || e.name == name));
        }
    }

    public static class Time
    {
        static float s_Time, s_DeltaTime, s_Unscaled;
        static int s_FrameCount;

        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        public static float unscaledDeltaTime { get { return s_Unscaled; } }
        /// <summary>
        /// The clock here starts when the Host class is first initialized, not when the process
        /// starts as in Unity, so realtimeSinceStartup counts only from Host's first use.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)Host.s_Clock.Elapsed.TotalSeconds; } }
        public static int frameCount { get { return s_FrameCount; } }
        /// <summary>
        /// Unity rejects a timeScale below 0 or above 100 with an error; this setter takes any
        /// value, and a negative one makes deltaTime negative so that Advance moves time backward.
        /// </summary>
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get { return fixedDeltaTime > 0f ? (float)Math.Floor(s_Time / fixedDeltaTime) * fixedDeltaTime : s_Time; } }
        public static float maximumDeltaTime { get; set; } = 1f / 3f;

        internal static void Advance(float realDelta)
        {
            s_FrameCount++;
            s_Unscaled = Math.Min(realDelta, maximumDeltaTime);
            s_DeltaTime = s_Unscaled * timeScale;
            s_Time += s_DeltaTime;
        }

        internal static void ResetTime()
        {
            s_Time = s_DeltaTime = s_Unscaled = 0f;
            s_FrameCount = 0;
            timeScale = 1f;
        }
    }
}
