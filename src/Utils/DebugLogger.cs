/*
 * Sends log text to Unity's Debug.Log only while isDebugMode is on. The shared instance comes from
 * Singleton, and MiniSdk.InitMiniSdk sets its flag.
 */
using UnityEngine;

namespace Utils
{
    public class DebugLogger
    {
        /// <summary>
        /// 是否打开日志开关
        /// </summary>
        public bool isDebugMode { get; set;}

        public DebugLogger()
        {
        }

        public static DebugLogger GetInstance()
        {
            return Singleton<DebugLogger>.Instance;
        }

        public void Log(string logContent)
        {
            if (this.isDebugMode)
            {
                Debug.Log(logContent);
            }
        }
    }
}
