#pragma warning disable CS0649
using System.Collections.Generic;
using UnityEngine;
#if !UNITY_IOS && !UNITY_EDITOR&& UNITY_ANDROID
using com.adjust.sdk;
using TalkingData;
using UnityEngine.Purchasing;
using Com.Adjust.Sdk;
#endif
#if UNITY_IOS && !UNITY_EDITOR
using com.adjust.sdk;
using TalkingData;
using UnityEngine.Purchasing;
using Com.Adjust.Sdk;
#endif


public class ThirdPartEventTool 
{
    const string szEventID = "YOUR_EVENT_ID";
    const string szAppleID = "YOUR_APPLE_APP_ID";


    private static Dictionary<string, string> dic = new Dictionary<string, string>();
    private static Dictionary<string, object> dic2 = new Dictionary<string, object>();

    static bool IsEventInit = false;
    public ThirdPartEventTool()
    {        
    }


    /// <summary>
    /// 第三方统计初始化
    /// </summary>
    public static void Init(Transform trans = null)
    {
        IsEventInit = true;
        AppLog.Init();
        UnitEnterGame();
    }
    

    public static void UnitGunLevel(int Level)
    {
        TalkingDataGA.OnEvent("GunLevel", dic2);
        SendEvent("GunLevel" + Level, dic);
    }
    public static void UnitEvent(ThirdPartEventType eType)
    {
        TalkingDataGA.OnEvent(eType.ToString(), dic2);
        SendEvent(eType.ToString(), dic);
    }
    public static void UnitLevel(int Level, int Stage)
    {
        TalkingDataGA.OnEvent("level_Start_" + Level + "-" + Stage, dic2);
        SendEvent("level_Start_" + Level + "-" + Stage, dic);
    }
    public static void UnitLevelEnd(int level, int stage, bool isVictory)
    {
        TalkingDataGA.OnEvent("level_End_" + level + "_" + stage + "_" + isVictory.ToString(), dic2);
        SendEvent("level_End_" + level + "_" + stage + "_" + isVictory.ToString(), dic);
    }
    public static void UnitUseGun(int id)
    {
        TalkingDataGA.OnEvent("Gun" + id, dic2);
        SendEvent("Gun" + id, dic);
    }

    public static void UnitStartLoading()
    {
        TalkingDataGA.OnEvent("StartLoading", dic2);
        SendEvent("StartLoading", dic);
    }
    /// <summary>
    /// 活跃统计
    /// </summary>
    public static void UnitEnterGame()
    {
        TalkingDataGA.OnEvent("EnterGame", dic2);
        SendEvent("EnterGame", dic);
    }

    public static void UnitWatchAd(string point)
    {
        TalkingDataGA.OnEvent("Ad_Start_" + point, dic2);
        SendEvent("Ad_Start_" + point, dic);
    }

    public static void UnitWatchAdEnd(string point)
    {
        TalkingDataGA.OnEvent("Ad_End_" + point, dic2);
        SendEvent("Ad_End_" + point, dic);
    }
    /// <summary>
    /// TalkingData 及 AppLog 统计
    /// </summary>
    public static void TD_NormalEvent(ThirdPartEventType eventType)
    {
        string name = eventType.ToString();
        TalkingDataGA.OnEvent(name, dic2);
        SendEvent(name, dic);
    }
    public static void TD_TypeNumberEvent(ThirdPartEventType eventType, int num)
    {
        string name = string.Format("{0}_{1}", eventType.ToString(), num);
        TalkingDataGA.OnEvent(name, dic2);
        SendEvent(name, dic);
    }

    private static void SendEvent(ThirdPartEventType eType, Dictionary<string, string> paramDict)
    {
        AppLog.OnEvent(eType.ToString(), paramDict);
    }
    private static void SendEvent(string eEvent, Dictionary<string, string> paramDict)
    {
        AppLog.OnEvent(eEvent, paramDict);
    }

}
