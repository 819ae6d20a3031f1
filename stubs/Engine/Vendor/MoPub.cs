// Stand-in for the MoPub Unity SDK (global namespace: MoPubBase, MoPubAndroid, MoPubManager), as called
// by SDK.MiniSdk. No real ads: the SDK reports initialized, every requested ad loads, a shown rewarded
// video reports shown, then the reward, then closed; an interstitial reports shown, then dismissed.
// Answers come on later engine frames, with the ad unit id the caller passed.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ad flows run with no network: showing an ad unit that is not in the loaded set fails with "no ad
/// loaded", and a reset empties that set and drops every event handler. Unlike the SDK,
/// OnAdFailedEvent and OnRewardedVideoFailedEvent are never raised, and settings such as log level,
/// mediated networks, keywords, custom data and banner position either go only to the log or are
/// ignored.
/// </summary>
public class MoPubBase
{
    public enum AdPosition { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

    public enum LogLevel { MPLogLevelDebug = 20, MPLogLevelNone = 70 }

    public struct Reward
    {
        public string Label;
        public int Amount;
    }

    public class MediationSetting : Dictionary<string, object> { }

    public class MediatedNetwork
    {
        public Dictionary<string, object> NetworkConfiguration { get; set; }
        public Dictionary<string, object> MediationSettings { get; set; }
    }

    public class SupportedNetwork
    {
        public class Facebook : MediatedNetwork { }
        public class AdMob : MediatedNetwork { }
    }

    public struct SdkConfiguration
    {
        public string AdUnitId;
        public LogLevel LogLevel;
        public MediatedNetwork[] MediatedNetworks;
    }
}

public static class MoPubAndroid
{
    // Interstitial and rewarded ad units that have loaded and not been shown yet.
    private static readonly HashSet<string> s_Ready = new HashSet<string>();

    static MoPubAndroid()
    {
        EngineHost.OnReset += () => s_Ready.Clear();
    }

    private static void Log(string text)
    {
        Debug.Log("[MoPub] " + text);
    }

    public static void InitializeSdk(MoPubBase.SdkConfiguration sdkConfiguration)
    {
        string adUnitId = sdkConfiguration.AdUnitId;
        Log("InitializeSdk " + adUnitId);
        VendorFrames.Later(() => MoPubManager.RaiseSdkInitialized(adUnitId));
    }

    /// <summary>
    /// The body is empty, so no test device is registered, unlike the SDK, which passes the hashed
    /// id on to the Facebook network.
    /// </summary>
    public static void AddFacebookTestDeviceId(string hashedDeviceId) { }

    public static void LoadBannerPluginsForAdUnits(string[] adUnitIds) { }

    public static void LoadInterstitialPluginsForAdUnits(string[] adUnitIds) { }

    public static void LoadRewardedVideoPluginsForAdUnits(string[] adUnitIds) { }

    /// <summary>No reward list is configured for any ad unit, so the list is empty.</summary>
    public static List<MoPubBase.Reward> GetAvailableRewards(string adUnitId)
    {
        return new List<MoPubBase.Reward>();
    }

    /// <summary>The banner loads on the next frame (MoPub shows a created banner at once).</summary>
    public static void CreateBanner(string adUnitId, MoPubBase.AdPosition position)
    {
        Log("CreateBanner " + adUnitId + " " + position);
        // The reported height is always 50 here, unlike the SDK, which reports the banner's real
        // height in this event.
        VendorFrames.Later(() => MoPubManager.RaiseAdLoaded(adUnitId, 50f));
    }

    public static void DestroyBanner(string adUnitId)
    {
        Log("DestroyBanner " + adUnitId);
    }

    public static void ShowBanner(string adUnitId, bool shouldShow)
    {
        Log((shouldShow ? "ShowBanner " : "HideBanner ") + adUnitId);
    }

    public static void RequestInterstitialAd(string adUnitId, string keywords = "", string userDataKeywords = "")
    {
        Log("RequestInterstitialAd " + adUnitId);
        VendorFrames.Later(() =>
        {
            s_Ready.Add(adUnitId);
            MoPubManager.RaiseInterstitialLoaded(adUnitId);
        });
    }

    public static void ShowInterstitialAd(string adUnitId)
    {
        Log("ShowInterstitialAd " + adUnitId);
        if (!s_Ready.Remove(adUnitId))
        {
            VendorFrames.Later(() => MoPubManager.RaiseInterstitialFailed(adUnitId, "no ad loaded"));
            return;
        }
        VendorFrames.Later(() => MoPubManager.RaiseInterstitialShown(adUnitId));
        VendorFrames.Later(() => MoPubManager.RaiseInterstitialDismissed(adUnitId), 2);
    }

    public static void RequestRewardedVideo(string adUnitId, List<MoPubBase.MediationSetting> mediationSettings = null,
        string keywords = null, string userDataKeywords = null, double latitude = 99999.0, double longitude = 99999.0,
        string customerId = null)
    {
        Log("RequestRewardedVideo " + adUnitId);
        VendorFrames.Later(() =>
        {
            s_Ready.Add(adUnitId);
            MoPubManager.RaiseRewardedVideoLoaded(adUnitId);
        });
    }

    /// <summary>Shown on the next frame; the reward and then the close come on the frame after.</summary>
    public static void ShowRewardedVideo(string adUnitId, string customData = null)
    {
        Log("ShowRewardedVideo " + adUnitId);
        if (!s_Ready.Remove(adUnitId))
        {
            VendorFrames.Later(() => MoPubManager.RaiseRewardedVideoFailedToPlay(adUnitId, "no ad loaded"));
            return;
        }
        VendorFrames.Later(() => MoPubManager.RaiseRewardedVideoShown(adUnitId));
        VendorFrames.Later(() =>
        {
            // The reward has an empty label and an amount of 0, unlike the SDK, which passes the
            // reward configured for the ad unit.
            MoPubManager.RaiseRewardedVideoReceivedReward(adUnitId, string.Empty, 0f);
            MoPubManager.RaiseRewardedVideoClosed(adUnitId);
        }, 2);
    }
}

public static class MoPubManager
{
    public static event Action<string> OnSdkInitializedEvent;
    public static event Action<string, float> OnAdLoadedEvent;
    public static event Action<string, string> OnAdFailedEvent;
    public static event Action<string> OnInterstitialLoadedEvent;
    public static event Action<string, string> OnInterstitialFailedEvent;
    public static event Action<string> OnInterstitialDismissedEvent;
    public static event Action<string> OnInterstitialShownEvent;
    public static event Action<string> OnRewardedVideoLoadedEvent;
    public static event Action<string, string> OnRewardedVideoFailedEvent;
    public static event Action<string, string> OnRewardedVideoFailedToPlayEvent;
    public static event Action<string> OnRewardedVideoClosedEvent;
    public static event Action<string> OnRewardedVideoShownEvent;
    public static event Action<string, string, float> OnRewardedVideoReceivedRewardEvent;

    static MoPubManager()
    {
        // A reset starts a new world: handlers of the old one's components are dropped.
        EngineHost.OnReset += () =>
        {
            OnSdkInitializedEvent = null; OnAdLoadedEvent = null; OnAdFailedEvent = null;
            OnInterstitialLoadedEvent = null; OnInterstitialFailedEvent = null;
            OnInterstitialDismissedEvent = null; OnInterstitialShownEvent = null;
            OnRewardedVideoLoadedEvent = null; OnRewardedVideoFailedEvent = null;
            OnRewardedVideoFailedToPlayEvent = null; OnRewardedVideoClosedEvent = null;
            OnRewardedVideoShownEvent = null; OnRewardedVideoReceivedRewardEvent = null;
        };
    }

    internal static void RaiseSdkInitialized(string adUnitId) { OnSdkInitializedEvent?.Invoke(adUnitId); }
    internal static void RaiseAdLoaded(string adUnitId, float height) { OnAdLoadedEvent?.Invoke(adUnitId, height); }
    internal static void RaiseInterstitialLoaded(string adUnitId) { OnInterstitialLoadedEvent?.Invoke(adUnitId); }
    internal static void RaiseInterstitialFailed(string adUnitId, string error) { OnInterstitialFailedEvent?.Invoke(adUnitId, error); }
    internal static void RaiseInterstitialShown(string adUnitId) { OnInterstitialShownEvent?.Invoke(adUnitId); }
    internal static void RaiseInterstitialDismissed(string adUnitId) { OnInterstitialDismissedEvent?.Invoke(adUnitId); }
    internal static void RaiseRewardedVideoLoaded(string adUnitId) { OnRewardedVideoLoadedEvent?.Invoke(adUnitId); }
    internal static void RaiseRewardedVideoFailedToPlay(string adUnitId, string error) { OnRewardedVideoFailedToPlayEvent?.Invoke(adUnitId, error); }
    internal static void RaiseRewardedVideoShown(string adUnitId) { OnRewardedVideoShownEvent?.Invoke(adUnitId); }
    internal static void RaiseRewardedVideoClosed(string adUnitId) { OnRewardedVideoClosedEvent?.Invoke(adUnitId); }

    internal static void RaiseRewardedVideoReceivedReward(string adUnitId, string label, float amount)
    {
        OnRewardedVideoReceivedRewardEvent?.Invoke(adUnitId, label, amount);
    }
}
