/*
 * Holds the analytics and ad identifiers as a plain singleton. Init replaces the field initial
 * values with those from the cell SDKParamConfig returns for 1.
 */
using UFrame.Common;
using UnityEngine;

public class SDKParams : Singleton<SDKParams>, ISingleton
{

    /// <summary>
    /// Makes the copy in Init happen once, since Singleton.GetInstance already calls Init when it
    /// creates the instance and later calls return early.
    /// </summary>
    private bool isInit = false; 

    [Header("------TalkingData 参数------")]
    [Header("TalkingData AppID")]
    public string TD_appId = "YOUR_TALKINGDATA_APP_ID";

    [Header("TalkingData ChannelID")]
    public string TD_channelId = "TalkingData";

    [Space, Header("------穿山甲视屏参数------")]
    //穿山甲参数
    public string CSJ_AdsClassName = "com.quararix.toutiaoads.Ads";
    //安卓
    [Header("安卓AppID")]
    public string CSJ_AppIDAndroid = "YOUR_ANDROID_APP_ID"; 
    [Header("安卓奖励视屏")]
    public string CSJ_RewardIDAndroid = "YOUR_ANDROID_REWARD_ID"; 
    [Header("安卓全屏")]
    public string CSJ_FullScreenIDAndroid = "YOUR_ANDROID_FULLSCREEN_ID";
    //IOS
    [Header("IOS AppID")]
    public string CSJ_AppIDIOS = "YOUR_IOS_APP_ID";
    [Header("IOS 奖励视屏")]
    public string CSJ_RewardIDIOS = "YOUR_IOS_REWARD_ID";
    [Header("IOS 全屏")]
    public string CSJ_FullScreenIDIOS = "YOUR_IOS_FULLSCREEN_ID";


    public void Init()
	{
        if (isInit)
            return;

        isInit = true;

        // Every field is replaced from this single cell, so the initial values above apply only
        // until Init runs.
        var cell = Config.SDKParamConfig.getInstace().getCell(1);
        TD_appId = cell.TD_appId;

        TD_channelId = cell.TD_channelId;

        CSJ_AdsClassName = cell.CSJ_AdsClassName;

        CSJ_AppIDAndroid = cell.CSJ_AppIDAndroid;
        CSJ_RewardIDAndroid = cell.CSJ_RewardIDAndroid;
        CSJ_FullScreenIDAndroid = cell.CSJ_FullScreenIDAndroid;

        CSJ_AppIDIOS = cell.CSJ_AppIDIOS;
        CSJ_RewardIDIOS = cell.CSJ_RewardIDIOS;
        CSJ_FullScreenIDIOS = cell.CSJ_FullScreenIDIOS;

    }
}
