// Stand-in helper for the vendor SDK stand-ins (MoPub, Unity IAP): answers that a native SDK would
// send back asynchronously are delivered on a later engine frame (UnityEngine.EngineHost.OnUpdate).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class VendorFrames
    {
        private static readonly List<KeyValuePair<int, Action>> s_Queue = new List<KeyValuePair<int, Action>>();
        private static int s_Frame;

        static VendorFrames()
        {
            EngineHost.OnUpdate += Tick;
            EngineHost.OnReset += () => s_Queue.Clear();
        }

        /// <summary>Runs the action on the frame that comes <paramref name="frames"/> frames from now.</summary>
        public static void Later(Action action, int frames = 1)
        {
            s_Queue.Add(new KeyValuePair<int, Action>(s_Frame + frames, action));
        }

        private static void Tick()
        {
            s_Frame++;
            List<KeyValuePair<int, Action>> due = s_Queue.FindAll(q => q.Key <= s_Frame);
            s_Queue.RemoveAll(q => q.Key <= s_Frame);
            foreach (KeyValuePair<int, Action> q in due)
            {
                q.Value();
            }
        }
    }
}
