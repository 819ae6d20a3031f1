/*
 * Drives an Android ad SDK through one Java object. Init runs once: it attaches this component to
 * the given node and creates that object with the ids from SDKParams and the node's name, which
 * the SDK uses to call the On* methods back. Each Show method parks its callback in one field, and
 * while that field is non-null no further show of that kind can start; it then asks Java to play.
 * The On* handlers end in DoRewardBack or DoAdClose, which empty the field and invoke what was
 * parked.
 */
using System;
using UnityEngine;

/// <summary>
/// 穿山甲 (字节跳动) 广告: 激励视频和全屏视频，id 都取自 SDKParams。
/// Android: Java 类 SDKParams.CSJ_AdsClassName，Init(activity, appId, rewardId, fullScreenId, 接收节点名)、
/// ShowRewardVideo()、ShowFullScreenVideo()。
/// SDK 用 UnitySendMessage(接收节点名, 方法名, 信息) 回调本组件的 On* 方法，回调前一直保留 show 时的回调。
/// 其他平台没有穿山甲广告: Init 不做事，全屏视频当作已关闭，激励视频回 false。
/// </summary>
public class ThirdPartTTAds : MonoBehaviour
{
    private static ThirdPartTTAds g_Instance = null;

    private AndroidJavaObject m_Ads;
    private Action<bool> m_OnRewardAdBack;
    private bool m_Rewarded;
    private Action m_OnAdClose;

    /// <summary>
    /// 在 trans 的节点上挂本组件 (SDK 回调的接收者) 并初始化 SDK; 只做一次，Android 以外不做事
    /// </summary>
    public static void Init(Transform trans)
    {
        if (g_Instance != null || Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        g_Instance = trans.gameObject.AddMissingComponent<ThirdPartTTAds>();
        g_Instance.InitSDK();
    }

    private void InitSDK()
    {
        SDKParams param = SDKParams.GetInstance();
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        m_Ads = new AndroidJavaObject(param.CSJ_AdsClassName);
        // UnitySendMessage finds the receiver by GameObject name, so callbacks reach this
        // component only while the node keeps this name.
        m_Ads.Call("Init", activity, param.CSJ_AppIDAndroid, param.CSJ_RewardIDAndroid, param.CSJ_FullScreenIDAndroid, gameObject.name);
    }

    /// <summary>
    /// 激励视频: 看完后关闭回 true，中途关闭或播放失败回 false。
    /// 没有初始化，或上一个激励视频还没回调，直接回 false
    /// </summary>
    public static void ShowRewardedAd(Action<bool> onRewardAdBack = null)
    {
        if (g_Instance == null || g_Instance.m_OnRewardAdBack != null)
        {
            Debug.Log("ThirdPartTTAds 激励视频不能播放");
            if (onRewardAdBack != null)
            {
                onRewardAdBack(false);
            }
            return;
        }
        // Reset on each show so a completion reported for an earlier video cannot grant this one.
        g_Instance.m_Rewarded = false;
        // Without a caller callback a no-op is parked, so the video still reads as pending until
        // the SDK answers.
        g_Instance.m_OnRewardAdBack = onRewardAdBack ?? delegate { };
        g_Instance.m_Ads.Call("ShowRewardVideo");
    }

    /// <summary>
    /// 全屏视频: 关闭或播放失败后调 onAdClose。没有初始化，或上一个还没关闭，立即调 onAdClose
    /// </summary>
    public static void ShowInterstitialAd(Action onAdClose = null)
    {
        if (g_Instance == null || g_Instance.m_OnAdClose != null)
        {
            if (onAdClose != null)
            {
                onAdClose();
            }
            return;
        }
        g_Instance.m_OnAdClose = onAdClose ?? delegate { };
        g_Instance.m_Ads.Call("ShowFullScreenVideo");
    }

    // ---- SDK 回调 (UnitySendMessage) ----

    /// <summary>
    /// 激励视频播完，可以发奖励 (奖励在关闭时回调)
    /// </summary>
    public void OnRewardVideoComplete(string msg)
    {
        m_Rewarded = true;
    }

    public void OnRewardVideoClose(string msg)
    {
        // Complete then close gives true; close without complete gives false.
        DoRewardBack(m_Rewarded);
    }

    public void OnRewardVideoError(string msg)
    {
        Debug.Log("ThirdPartTTAds 激励视频失败: " + msg);
        DoRewardBack(false);
    }

    public void OnFullScreenVideoClose(string msg)
    {
        DoAdClose();
    }

    public void OnFullScreenVideoError(string msg)
    {
        Debug.Log("ThirdPartTTAds 全屏视频失败: " + msg);
        DoAdClose();
    }

    private void DoRewardBack(bool isRewarded)
    {
        Action<bool> cb = m_OnRewardAdBack;
        // Emptied before the call so the callback may start the next video, and so a second close
        // or error for the same video finds nothing to invoke.
        m_OnRewardAdBack = null;
        if (cb != null)
        {
            cb(isRewarded);
            if (isRewarded)
            {
                // Fires only for a pending callback and a full watch, after the caller's callback
                // has run.
                GameEvents.uiEvent.PlayVideoComplete();
            }
        }
    }

    private void DoAdClose()
    {
        Action cb = m_OnAdClose;
        m_OnAdClose = null;
        if (cb != null)
        {
            cb();
        }
    }
}
