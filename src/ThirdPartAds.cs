#pragma warning disable CS0649
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
#if !UNITY_IOS && !UNITY_EDITOR&&UNITY_ANDROID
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

using Logger;

public class ThirdPartAds : MonoBehaviour
{
    private SDK.MiniSdk m_miniSdk;
    private bool m_Init = false;
    private static ThirdPartAds g_Instance = null;

    private Action m_OnInterstitialAdClose;
    private Action<bool> rewardedAdFinish;

    public static void Init(Transform trans)
    {
        if (g_Instance == null)
        {
            g_Instance = trans.gameObject.AddMissingComponent<ThirdPartAds>();
            g_Instance.InitSDK();
        }
    }

    public static void ShowBanner(SDK.MiniSdk.AdPosition adPos = SDK.MiniSdk.AdPosition.BottomCenter)
    {
        if (g_Instance != null)
        {
            g_Instance._ShowBanner(adPos);
        }
    }

    public static void HideBanner()
    {
        if (g_Instance != null)
        {
            g_Instance._HideBanner();
        }
    }

    public static void ShowInterstitialAd(Action onAdClose = null)
    {


    }

    public static void ShowRewardedAd(Action<bool> onRewardAdBack = null)
    {
        if (g_Instance != null)
        {
            Logger.LogWarp.LogError("ThirdPartAds ShowRewardedAd ShowRewardedAd");
            Debug.Log("ThirdPartAds ShowRewardedAd 2");
            g_Instance._ShowRewardedAd(onRewardAdBack);
        }

    }

    private bool isNeedAds
    {
        get
        {

            return false;
        }
    }

    public void InitSDK()
    {
        m_miniSdk = g_Instance.gameObject.GetComponent<SDK.MiniSdk>();
        if (m_miniSdk == null)
        {
            Debug.LogError("ads SDK配置项不存在");
            return;
        }
        m_miniSdk.registerSdkCallback(SdkCallback);
        m_miniSdk.InitMiniSdk();
    }

    public void _ShowBanner(SDK.MiniSdk.AdPosition adPos = SDK.MiniSdk.AdPosition.BottomCenter)
    {
        if (!m_Init || !isNeedAds)
        {
            Debug.Log("广告还未成功初始化");
            return;
        }
        m_miniSdk.CreateBanner(adPos);
    }

    public void _ShowInterstitialAd( Action onAdClose = null)
    {
        if (!m_Init || !isNeedAds)
        {
            UnityEngine.Debug.Log("插屏广告还未成功初始化");
            if (onAdClose != null)
            {
                onAdClose();
            }
            return;
        }
        if (m_miniSdk.isInterstitialAdLoaded)
        {

            Debug.Log("[插屏广告显示]");
            m_miniSdk.ShowInterstitialAd();
        }


        m_OnInterstitialAdClose = onAdClose;
    }

    public void _HideBanner()
    {
        if (!m_Init || !isNeedAds)
        {
            Debug.Log("广告还未成功初始化");
            DoIntersititialAdBack();
            return;
        }
        m_miniSdk.HideBanner();
    }

    public void _ShowRewardedAd(System.Action<bool> onRewardAdBack = null)
    {
        Utils.DebugLogger.GetInstance().Log("ThirdPartAds _ShowRewardedAd m_Init: "+ m_Init);
        if (!m_Init  )
        {
            Logger.LogWarp.LogError("ThirdPartAds _ShowRewardedAd 广告还未成功初始化");
            if (onRewardAdBack != null)
            {
                onRewardAdBack(false);
            }


            return;
        }
        Utils.DebugLogger.GetInstance().Log("UIWaitAd.isWaitLoadingAd: " + UIWaitAd.isWaitLoadingAd);
        if (UIWaitAd.isWaitLoadingAd )
        {
            Logger.LogWarp.LogError("ThirdPartAds _ShowRewardedAd [广告等待界面显示中]");
            Utils.DebugLogger.GetInstance().Log("[广告等待界面显示中]");
            return;
        }
        rewardedAdFinish = null;
        if (m_miniSdk.isRewardedAdLoaded)
        {
            Utils.DebugLogger.GetInstance().Log("11111111111111");
            Logger.LogWarp.LogError("ThirdPartAds _ShowRewardedAd isRewardedAdLoaded");
            m_miniSdk.ShowRewardedVideo();
            rewardedAdFinish = onRewardAdBack;
        }
        else
        {
            Logger.LogWarp.LogError("ThirdPartAds _ShowRewardedAd !isRewardedAdLoaded");
            StartCoroutine(WaittingAdUpdate(onRewardAdBack));
        }
    }

    IEnumerator WaittingAdUpdate(Action<bool> cb)
    {
        PageMgr.ShowPage<UIWaitAd>();
        Utils.DebugLogger.GetInstance().Log("[广告等待界面Open]");
        Logger.LogWarp.LogError("ThirdPartAds WaittingAdUpdate [广告等待界面Open]");
        
        float t = 0;
        bool isEnd = false;
        while (t < Config.globalConfig.getInstace().WaitingUITime + 2)
        {
            t += Time.deltaTime;
            if (m_miniSdk.isRewardedAdLoaded)
            {
                Logger.LogWarp.LogError("ThirdPartAds WaittingAdUpdate [广告加载完成]");
                isEnd = true;
                t = 9999999;
            }
            yield return null;
        }

        if (!isEnd)
        {
            PageMgr.GetPage<UIWaitAd>().HideAndShowText();
            if (cb != null)
            {
                cb(false);
            }
        }
        else
        {
            rewardedAdFinish = cb;
            Logger.LogWarp.LogError("ThirdPartAds WaittingAdUpdate ShowRewardedVideo");
            m_miniSdk.ShowRewardedVideo();
            PageMgr.GetPage<UIWaitAd>().Hide();
            Debug.Log("[广告等待界面Close]");
        }
    }


    private void SdkCallback(SDK.MiniSdk.SdkEventType sdkEventType)
    {
        Utils.DebugLogger.GetInstance().Log("小游戏SDK 回调: " + sdkEventType);
        Logger.LogWarp.Log("小游戏SDK 回调:" + sdkEventType.ToString());
        switch (sdkEventType)
        {


            case SDK.MiniSdk.SdkEventType.Initialized:
                m_Init = true;
                m_miniSdk.RequestRewardedVideo();
                break;
            case SDK.MiniSdk.SdkEventType.BannerLoadedsuccess:
                m_miniSdk.ShowBanner();
                break;
            case SDK.MiniSdk.SdkEventType.BannerLoadedFail:
                m_miniSdk.CreateBanner(SDK.MiniSdk.AdPosition.BottomCenter);
                break;
            case SDK.MiniSdk.SdkEventType.InterstitialLoadedsuccess:
                Debug.Log("[插屏广告加载成功] InterstitialLoadedsuccess");
                break;
            case SDK.MiniSdk.SdkEventType.InterstitialLoadedFailed:
                Utils.DebugLogger.GetInstance().Log("[插屏广告加载失败] InterstitialLoadedFailed");
                DoIntersititialAdBack();
                break;
            case SDK.MiniSdk.SdkEventType.InterstitialDismissed:
                DoIntersititialAdBack();
                break;
            case SDK.MiniSdk.SdkEventType.InterstitialShown:
                break;
            case SDK.MiniSdk.SdkEventType.RewardedVideoLoadedsuccess:
                Utils.DebugLogger.GetInstance().Log("[广告加载成功] RewardedVideoLoadedsuccess");

                break;
            case SDK.MiniSdk.SdkEventType.RewardedVideoLoadedFailed:
                Utils.DebugLogger.GetInstance().Log("[广告] RewardedVideoLoadedFailed");
                m_miniSdk.RequestRewardedVideo();
                break;
            case SDK.MiniSdk.SdkEventType.RewardedVideoPlayFailed://播放视频失败，重新加载视频
                Utils.DebugLogger.GetInstance().Log("[广告加载失败，重新加载]");
                m_miniSdk.RequestRewardedVideo();
                if (rewardedAdFinish != null)
                {
                    rewardedAdFinish(false);
                    rewardedAdFinish = null;
                }
                break;
            case SDK.MiniSdk.SdkEventType.RewardedVideoClosed:
                m_miniSdk.RequestRewardedVideo();
                Utils.DebugLogger.GetInstance().Log("[广告] RewardedVideoClosed");
                if (rewardedAdFinish != null)
                {
                    rewardedAdFinish(false);
                    rewardedAdFinish = null;
                }
                break;
            case SDK.MiniSdk.SdkEventType.RewardedVideoShown:

                break;
            case SDK.MiniSdk.SdkEventType.RewardedVideoReward:
            case SDK.MiniSdk.SdkEventType.RewardedVideoReceivedReward:
                Utils.DebugLogger.GetInstance().Log("[广告] RewardedVideoReceivedReward");
                if (rewardedAdFinish != null)
                {
                    rewardedAdFinish(true);
                    GameEvents.uiEvent.PlayVideoComplete();
                    rewardedAdFinish = null;
                }

                break;
        }

    }

    private void DoIntersititialAdBack( )
    {
        if (m_OnInterstitialAdClose != null)
        {
            m_OnInterstitialAdClose();
            m_OnInterstitialAdClose = null;

        }
    }


   
}
