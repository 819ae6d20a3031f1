using UnityEngine;

namespace Logger
{
    /// <summary>
    /// 日志包装: 统一经由 Debug 输出，调用处写 Logger.LogWarp.Log / LogError。
    /// </summary>
    public static class LogWarp
    {
        public static void Log(string msg)
        {
            Debug.Log(msg);
        }

        public static void LogError(string msg)
        {
            Debug.LogError(msg);
        }
    }
}
