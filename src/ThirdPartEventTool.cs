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


    private static Dictionary<string, string> appLogParams = new Dictionary<string, string>();
    private static Dictionary<string, object> tdParams = new Dictionary<string, object>();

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
        TalkingDataGA.OnEvent("GunLevel", tdParams);
        SendEvent("GunLevel" + Level, appLogParams);
    }
    public static void UnitEvent(ThirdPartEventType eType)
    {
        TalkingDataGA.OnEvent(eType.ToString(), tdParams);
        SendEvent(eType.ToString(), appLogParams);
    }
    public static void UnitLevel(int Level, int Stage)
    {
        TalkingDataGA.OnEvent("level_Start_" + Level + "-" + Stage, tdParams);
        SendEvent("level_Start_" + Level + "-" + Stage, appLogParams);
    }
    public static void UnitLevelEnd(int level, int stage, bool isVictory)
    {
        TalkingDataGA.OnEvent("level_End_" + level + "_" + stage + "_" + isVictory.ToString(), tdParams);
        SendEvent("level_End_" + level + "_" + stage + "_" + isVictory.ToString(), appLogParams);
    }
    public static void UnitUseGun(int id)
    {
        TalkingDataGA.OnEvent("Gun" + id, tdParams);
        SendEvent("Gun" + id, appLogParams);
    }

    public static void UnitStartLoading()
    {
        TalkingDataGA.OnEvent("StartLoading", tdParams);
        SendEvent("StartLoading", appLogParams);
    }
    /// <summary>
    /// 活跃统计
    /// </summary>
    public static void UnitEnterGame()
    {
        TalkingDataGA.OnEvent("EnterGame", tdParams);
        SendEvent("EnterGame", appLogParams);
    }

    public static void UnitWatchAd(string point)
    {
        TalkingDataGA.OnEvent("Ad_Start_" + point, tdParams);
        SendEvent("Ad_Start_" + point, appLogParams);
    }

    public static void UnitWatchAdEnd(string point)
    {
        TalkingDataGA.OnEvent("Ad_End_" + point, tdParams);
        SendEvent("Ad_End_" + point, appLogParams);
    }
    /// <summary>
    /// TalkingData 及 AppLog 统计
    /// </summary>
    public static void TD_NormalEvent(ThirdPartEventType eventType)
    {
        string name = eventType.ToString();
        TalkingDataGA.OnEvent(name, tdParams);
        SendEvent(name, appLogParams);
    }
    public static void TD_TypeNumberEvent(ThirdPartEventType eventType, int num)
    {
        string name = string.Format("{0}_{1}", eventType.ToString(), num);
        TalkingDataGA.OnEvent(name, tdParams);
        SendEvent(name, appLogParams);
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
