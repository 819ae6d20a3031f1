// Stand-in for the Unity engine: the player loop (lifecycle messages, coroutines, invokes, destroys, time)
// and EngineHost, the stand-in-only API through which the host program and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FrameStep = 1f / 30f;
        public static event Action OnReset;
        public static event Action OnUpdate;

        public static void Reset()
        {
            foreach (GameObject go in Engine.Objects.ToArray()) go.m_Destroyed = true;
            foreach (MonoBehaviour mb in Engine.Behaviours) mb.m_Destroyed = true;
            Engine.Objects.Clear(); Engine.Behaviours.Clear(); Engine.Coroutines.Clear(); Engine.Invokes.Clear();
            Engine.Destroys.Clear(); Engine.AsyncOps.Clear(); Input.s_Touches.Clear();
            Engine.PendingScene = null; Engine.InFrame = false; Engine.Suspended = 0;
            Time.ResetClock();
            Random.Reset();
            Resources.ResetCache();
            Application.ReadSettings();
            PlayerPrefs.Load();
            SceneManagement.SceneManager.ResetState();
            Application.ResetEvents();
            OnReset?.Invoke();
        }
        public static void RegisterScene(string name, Action build) => SceneManagement.SceneManager.s_Builders[name] = build;
        public static void LoadScene(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static List<GameObject> RootObjects() => Engine.Objects.Where(g => !g.m_Destroyed && g.transform.parent is null).ToList();

        public static void Frame()
        {
            Engine.InFrame = true;
            // Each frame advances the clock by the fixed FrameStep, 1/30 s by default, whatever
            // time really passed. Unity measures the real frame time.
            Time.Advance(FrameStep);
            Engine.Phase = 0;
            SceneManagement.SceneManager.Tick();
            Engine.RunStarts();
            Engine.Phase = 1;
            // No FixedUpdate is ever sent and no physics step runs in this loop. Unity calls
            // FixedUpdate on fixed-rate steps before Update.
            Engine.SendAll("Update");
            Engine.RunCoroutines(false);
            Engine.RunInvokes();
            if (OnUpdate != null)
                foreach (Action a in OnUpdate.GetInvocationList())
                {
                    try { a(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            Engine.SendAll("LateUpdate");
            Engine.Phase = 2;
            Engine.RunCoroutines(true);
            Engine.RunDestroys();
            Engine.InFrame = false;
        }
        public static void Wait(float seconds)
        {
            double until = Time.s_Unscaled + seconds - 1e-4;
            while (Time.s_Unscaled < until) Frame();
        }

        public static void SendApplicationPause(bool paused) => Engine.Broadcast("OnApplicationPause", paused);
        public static void SendApplicationFocus(bool focus)
        {
            Engine.Broadcast("OnApplicationFocus", focus);
            Application.RaiseFocus(focus);
        }
        public static void SendApplicationQuit()
        {
            Engine.Broadcast("OnApplicationQuit", null);
            Application.RaiseQuitting();
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();     // live scene objects, creation order
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> Invokes = new List<InvokeEntry>();
        internal static readonly List<(Object obj, double due)> Destroys = new List<(Object, double)>();
        internal static readonly List<AsyncOperation> AsyncOps = new List<AsyncOperation>();
        internal static string PendingScene;
        internal static bool InFrame;
        internal static int Phase;        // 0 start, 1 update, 2 end of frame
        internal static int Suspended;    // > 0 while a scene is built: Awake/OnEnable wait until it is done

        internal sealed class InvokeEntry { public MonoBehaviour Owner; public string Method; public double Due; public float Rate; }

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (s_Methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethodDefinition);
            return s_Methods[key] = m;
        }
        internal static object Call(Object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }
        internal static bool Send(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, hasArg ? 1 : 0);
            if (m == null) return false;
            Call(mb, m, hasArg ? new[] { arg } : null);
            return true;
        }
        internal static bool SendMessageTo(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 1);
            if (m != null && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
            { Call(mb, m, new[] { value }); return true; }
            m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return false;
            Call(mb, m, null);
            return true;
        }
        internal static void Broadcast(string name, object arg)
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Awoken && mb.m_GameObject.activeInHierarchy)
                    if (arg == null) Send(mb, name); else Send(mb, name, arg, true);
        }
        internal static void SendAll(string name)
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Started && mb.m_OnEnabled) Send(mb, name);
        }

        // ---- lifecycle ----
        internal static Component NewComponent(Type type, GameObject go)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour mb && !go.m_IsAsset) Behaviours.Add(mb);
            return c;
        }
        internal static void Refresh(Component c)
        {
            if (c is MonoBehaviour mb) Refresh(mb);
        }
        internal static void Refresh(GameObject go)
        {
            if (Suspended > 0 || go.m_IsAsset) return;
            foreach (GameObject g in go.Subtree(true).ToArray())
                foreach (Component c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb) Refresh(mb);
        }
        // Brings a behaviour's Awake/OnEnable/OnDisable up to its object's state.
        internal static void Refresh(MonoBehaviour mb)
        {
            if (Suspended > 0 || mb.m_Destroyed || mb.m_GameObject is null || mb.m_GameObject.m_IsAsset) return;
            GameObject go = mb.m_GameObject;
            if (go.activeInHierarchy && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
                if (mb.m_Destroyed) return;
            }
            bool want = go.activeInHierarchy && mb.m_Enabled && !go.m_Destroyed;
            if (want && !mb.m_OnEnabled) { mb.m_OnEnabled = true; Send(mb, "OnEnable"); }
            else if (!want && mb.m_OnEnabled) { mb.m_OnEnabled = false; Send(mb, "OnDisable"); }
            if (!go.activeInHierarchy) StopCoroutines(mb);
        }
        internal static void RunStarts()
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
                if (!mb.m_Destroyed && !mb.m_Started && mb.m_OnEnabled)
                {
                    mb.m_Started = true;
                    MethodInfo m = FindMethod(mb.GetType(), "Start", 0);
                    if (m != null && Call(mb, m, null) is IEnumerator co) StartCoroutine(mb, co, null);
                }
        }
        internal static int RootIndex(GameObject go) => Objects.Where(g => g.transform.parent is null).ToList().IndexOf(go);

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (Destroys.Any(d => ReferenceEquals(d.obj, obj) && d.due <= Time.s_Time + t)) return;
            Destroys.Add((obj, Time.s_Time + Math.Max(0f, t)));
        }
        internal static void RunDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var due = Destroys.Where(d => d.due <= Time.s_Time + 1e-4).ToList();
                if (due.Count == 0) return;
                Destroys.RemoveAll(d => d.due <= Time.s_Time + 1e-4);
                foreach (var d in due) DestroyNow(d.obj);
            }
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                GameObject[] all = go.Subtree(true).ToArray();
                MonoBehaviour[] mbs = all.SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).Where(m => !m.m_Destroyed).ToArray();
                foreach (MonoBehaviour mb in mbs) if (mb.m_OnEnabled) { mb.m_OnEnabled = false; Send(mb, "OnDisable"); }
                foreach (MonoBehaviour mb in mbs) if (mb.m_Awoken) Send(mb, "OnDestroy");
                if (go.m_Destroyed) return;
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_Components) Forget(c);
                    g.m_Destroyed = true;
                    Objects.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    if (mb.m_OnEnabled) { mb.m_OnEnabled = false; Send(mb, "OnDisable"); }
                    if (mb.m_Awoken) Send(mb, "OnDestroy");
                }
                c.m_GameObject?.m_Components.Remove(c);
                Forget(c);
            }
            else obj.m_Destroyed = true;
        }
        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb)
            {
                Behaviours.Remove(mb);
                StopCoroutines(mb);
                Invokes.RemoveAll(i => i.Owner == mb);
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) { Debug.LogError("Coroutine routine is null"); return null; }
            if (owner.m_GameObject is null || owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            co.m_Stack.Push(routine);
            Coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutine(Coroutine co)
        {
            if (co.m_Done) return;
            co.m_Done = true;
            Coroutines.Remove(co);
            foreach (Coroutine w in co.m_Waiters.ToArray()) if (!w.m_Done) Step(w);
        }
        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in Coroutines.Where(c => c.m_Owner == mb).ToArray()) StopCoroutine(co);
        }
        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); StopCoroutine(co); return; }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { StopCoroutine(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                if (y is Coroutine other && other.m_Done) continue;
                if (y is Coroutine waitOn) waitOn.m_Waiters.Add(co);
                co.m_Wait = y;
                co.m_ResumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds ws) co.m_ResumeTime = Time.s_Time + ws.m_Seconds;
                if (y is WaitForEndOfFrame) co.m_ResumeFrame = InFrame && Phase < 2 ? Time.frameCount : Time.frameCount + 1;
                return;
            }
        }
        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object y = co.m_Wait;
            if (y is WaitForEndOfFrame) return endOfFrame && Time.frameCount >= co.m_ResumeFrame;
            if (endOfFrame || Time.frameCount < co.m_ResumeFrame) return false;
            return y switch
            {
                WaitForSeconds _ => Time.s_Time + 1e-4 >= co.m_ResumeTime,
                Coroutine c => c.m_Done,
                AsyncOperation op => op.isDone,
                _ => true,
            };
        }
        internal static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in Coroutines.ToArray())
                if (!co.m_Done && Ready(co, endOfFrame)) Step(co);
        }

        // ---- invokes ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            if (FindMethod(mb.GetType(), method, 0) == null)
            {
                Debug.LogError($"Trying to Invoke method: {mb.GetType().Name}.{method} couldn't be called.");
                return;
            }
            Invokes.Add(new InvokeEntry { Owner = mb, Method = method, Due = Time.s_Time + Math.Max(0f, time), Rate = rate });
        }
        internal static void RunInvokes()
        {
            foreach (InvokeEntry e in Invokes.ToArray())
            {
                if (!Invokes.Contains(e) || e.Due > Time.s_Time + 1e-4) continue;
                if (e.Owner.m_Destroyed) { Invokes.Remove(e); continue; }
                if (e.Rate > 0) e.Due += e.Rate; else Invokes.Remove(e);
                Send(e.Owner, e.Method);
            }
        }
    }

    public static class Time
    {
        internal static double s_Time, s_Unscaled, s_LevelLoad;
        public static float time => (float)s_Time;
        public static float unscaledTime => (float)s_Unscaled;
        /// <summary>
        /// This returns simulated unscaled time, so it advances only when Frame runs. In Unity it
        /// is wall-clock time since the player started.
        /// </summary>
        public static float realtimeSinceStartup => (float)s_Unscaled;
        public static float timeSinceLevelLoad => (float)(s_Time - s_LevelLoad);
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// No smoothing is done here: it equals the current deltaTime. Unity averages it over
        /// recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// fixedTime simply follows the frame clock here. In Unity it advances in steps of
        /// fixedDeltaTime.
        /// </summary>
        public static float fixedTime => time;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            // deltaTime is never capped by maximumDeltaTime here, unlike Unity, which clamps it to
            // that value.
            deltaTime = step * timeScale;
            s_Unscaled += step;
            s_Time += deltaTime;
        }
        internal static void ResetClock()
        {
            s_Time = s_Unscaled = s_LevelLoad = 0;
            deltaTime = unscaledDeltaTime = 0;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
