/*
 * Runs and stops coroutines for code that has no MonoBehaviour by routing them through one shared
 * RunCoroutine singleton. It also hands out a single cached WaitForEndOfFrame.
 */
using UFrame.Common;
using UnityEngine;
using System.Collections;

namespace UFrame.Util.CoroutineUtil
{
    public class RunCoroutine : SingletonMonoSelfAdd<RunCoroutine>
    {
        public static Coroutine Run(IEnumerator routine)
        {
            return GetInstance("RunCoroutine").StartCoroutine(routine);
        }

        public static void Stop(Coroutine runCrt)
        {
            if (runCrt == null) return;
            GetInstance("RunCoroutine").StopCoroutine(runCrt);
        }

        static WaitForEndOfFrame waitForEndOfFrame = null;
        public static WaitForEndOfFrame WaitForEndOfFrame
        {
            get {
                // Created on first use, then reused, so every yield shares one instance.
                if (waitForEndOfFrame == null) waitForEndOfFrame = new WaitForEndOfFrame();
                return waitForEndOfFrame;
            }
        }

    }
}
