// Stand-in for the Unity engine: UnityEvent / UnityAction (runtime and persistent, inspector-wired listeners).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public enum UnityEventCallState { Off, EditorAndRuntime, RuntimeOnly }

    [Serializable]
    public abstract class UnityEventBase
    {
        // A persistent listener: what the inspector wires (a target object and a method name).
        internal readonly List<(Object target, string method)> m_Persistent = new List<(Object, string)>();
        internal readonly List<Delegate> m_Calls = new List<Delegate>();

        public int GetPersistentEventCount() => m_Persistent.Count;
        public Object GetPersistentTarget(int index) => m_Persistent[index].target;
        public string GetPersistentMethodName(int index) => m_Persistent[index].method;
        /// <summary>
        /// Ignored here, so every persistent listener keeps running; in Unity, setting a listener
        /// to Off stops it from being called.
        /// </summary>
        public void SetPersistentListenerState(int index, UnityEventCallState state) { }
        public void RemoveAllListeners() => m_Calls.Clear();
        internal void AddPersistentListener(Object target, string method) => m_Persistent.Add((target, method));

        // A fresh event of the same type holding only the persistent listeners, targets mapped (Instantiate).
        internal UnityEventBase ClonePersistent(Func<Object, Object> map)
        {
            var e = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var p in m_Persistent) e.m_Persistent.Add((map(p.target), p.method));
            return e;
        }

        protected void AddCall(Delegate d) { if (d != null) m_Calls.Add(d); }
        protected void RemoveCall(Delegate d) { int i = m_Calls.LastIndexOf(d); if (i >= 0) m_Calls.RemoveAt(i); }
        protected void InvokeAll(object[] args, Action<Delegate> call)
        {
            foreach (var p in m_Persistent.ToArray())
            {
                if (p.target == null) continue;
                MethodInfo m = FindPersistent(p.target.GetType(), p.method, args);
                if (m == null) { Debug.LogWarning($"Persistent listener {p.target.GetType().Name}.{p.method} not found"); continue; }
                try { m.Invoke(p.target, m.GetParameters().Length == 0 ? null : args); }
                catch (TargetInvocationException e) when (e.InnerException != null) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            foreach (Delegate d in m_Calls.ToArray()) call(d);
        }
        static MethodInfo FindPersistent(Type t, string name, object[] args)
        {
            const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            MethodInfo[] ms = t.GetMethods(f).Where(x => x.Name == name).ToArray();
            return ms.FirstOrDefault(x => x.GetParameters().Length == args.Length
                                          && x.GetParameters().Select(p => p.ParameterType).Zip(args, (pt, a) => a == null || pt.IsInstanceOfType(a)).All(b => b))
                   ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddCall(call);
        public void RemoveListener(UnityAction call) => RemoveCall(call);
        public void Invoke() => InvokeAll(Array.Empty<object>(), d => ((UnityAction)d)());
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);
        public void Invoke(T0 a) => InvokeAll(new object[] { a }, d => ((UnityAction<T0>)d)(a));
    }
    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0, T1> call) => RemoveCall(call);
        public void Invoke(T0 a, T1 b) => InvokeAll(new object[] { a, b }, d => ((UnityAction<T0, T1>)d)(a, b));
    }
    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => RemoveCall(call);
        public void Invoke(T0 a, T1 b, T2 c) => InvokeAll(new object[] { a, b, c }, d => ((UnityAction<T0, T1, T2>)d)(a, b, c));
    }
    [Serializable]
    public class UnityEvent<T0, T1, T2, T3> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2, T3> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0, T1, T2, T3> call) => RemoveCall(call);
        public void Invoke(T0 a, T1 b, T2 c, T3 e) => InvokeAll(new object[] { a, b, c, e }, d => ((UnityAction<T0, T1, T2, T3>)d)(a, b, c, e));
    }
}
