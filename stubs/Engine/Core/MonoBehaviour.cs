// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_OnEnabled, m_Started;
        public bool useGUILayout { get; set; } = true;
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1) ?? Engine.FindMethod(GetType(), methodName, 1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return Engine.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Mine()) if (c.m_Routine == routine) Engine.StopCoroutine(c); }
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.m_Owner == this) Engine.StopCoroutine(routine); }
        public void StopCoroutine(string methodName) { foreach (Coroutine c in Mine()) if (c.m_MethodName == methodName) Engine.StopCoroutine(c); }
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        IEnumerable<Coroutine> Mine() => Engine.Coroutines.Where(c => c.m_Owner == this).ToArray();

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0f) throw new UnityException("Invoke repeat rate has to be larger than 0.00001F");
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }
        public void CancelInvoke() => Engine.Invokes.RemoveAll(i => i.Owner == this);
        public void CancelInvoke(string methodName) => Engine.Invokes.RemoveAll(i => i.Owner == this && i.Method == methodName);
        public bool IsInvoking() => Engine.Invokes.Any(i => i.Owner == this);
        public bool IsInvoking(string methodName) => Engine.Invokes.Any(i => i.Owner == this && i.Method == methodName);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal object m_Wait;          // what the top of the stack yielded
        internal int m_ResumeFrame;      // null / unknown yields: the next frame
        internal double m_ResumeTime;    // WaitForSeconds(Realtime)
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double m_Until = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_Until < 0) m_Until = Time.s_Unscaled + waitTime;
                if (Time.s_Unscaled + 1e-4 < m_Until) return true;
                m_Until = -1;
                return false;
            }
        }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    // Scene loads: progress runs to 0.9 over a few frames, then the scene activates when allowed.
    public class AsyncOperation : YieldInstruction
    {
        internal int m_Frames;
        internal Action m_Activate;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
        /// <summary>
        /// This stub invokes only the handlers attached before Finish runs, so a handler added
        /// afterwards never runs. Unity calls such a late handler at once, and the gap matters here
        /// because UnityWebRequest.SendWebRequest calls Finish before it returns.
        /// </summary>
        public event Action<AsyncOperation> completed;
        /// <summary>
        /// Progress goes straight to 1 here, with none of Unity's pause at 0.9, and
        /// allowSceneActivation is not checked.
        /// </summary>
        internal void Finish() { isDone = true; progress = 1f; completed?.Invoke(this); }
    }
}
