// Stand-in for the analytics SDKs: TalkingData (TalkingDataGA), ByteDance AppLog and the namespaces of
// TalkingData and Adjust (imported only by device builds). Every event is written to the console with
// its name and parameters.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TalkingDataGA
{
    public static void Init()
    {
        Debug.Log("[TalkingData] Init");
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        Debug.Log("[TalkingData] OnEvent " + actionId + " " + AnalyticsText.Params(parameters));
    }
}

public static class AppLog
{
    public static void Init()
    {
        Debug.Log("[AppLog] Init");
    }

    public static void OnEvent(string eventName, Dictionary<string, string> parameters)
    {
        Debug.Log("[AppLog] OnEvent " + eventName + " " + AnalyticsText.Params(parameters));
    }
}

internal static class AnalyticsText
{
    public static string Params<T>(Dictionary<string, T> parameters)
    {
        if (parameters == null)
        {
            return "{}";
        }
        return "{" + string.Join(", ", parameters.Select(kv => kv.Key + "=" + kv.Value)) + "}";
    }
}

namespace TalkingData
{
    internal static class TalkingDataNamespace { }
}

namespace com.adjust.sdk
{
    internal static class AdjustNamespace { }
}

namespace Com.Adjust.Sdk
{
    internal static class AdjustNamespace { }
}
