/*
 * Wraps the MoPub Android plugin for one banner, one interstitial and one rewarded video ad unit.
 * InitMiniSdk picks the active unit IDs, seeds per-unit loaded and shown flags and starts MoPub.
 * While the component is enabled it listens to MoPubManager events, updates those flags and
 * forwards each event as an SdkEventType to the single registered callback. The public request and
 * show methods act only after the SDK reports initialization and only when the loaded flag allows
 * it; otherwise they silently do nothing. Expected order: registerSdkCallback, InitMiniSdk, wait
 * for Initialized, then request ads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SDK
{
    public class MiniSdk : MonoBehaviour
    {
        /// <summary>
        /// Events forwarded to the registered callback; each MoPubManager handler below maps to one
        /// value.
        /// </summary>
        public enum SdkEventType
        {
            Initialized,
            BannerLoadedsuccess,
            BannerLoadedFail,
            InterstitialLoadedsuccess,
            InterstitialLoadedFailed,
            InterstitialDismissed,
            InterstitialShown,
            RewardedVideoLoadedsuccess,
            RewardedVideoLoadedFailed,
            RewardedVideoPlayFailed,
            RewardedVideoClosed,
            RewardedVideoShown,
            RewardedVideoReward,
            RewardedVideoReceivedReward
        }

        /// <summary>
        /// CreateBanner casts these values to MoPubBase.AdPosition by underlying integer, so their
        /// order must match that enum; BottomCenter is 5.
        /// </summary>
        public enum AdPosition
        {
            TopLeft,
            TopCenter,
            TopRight,
            Centered,
            BottomLeft,
            BottomCenter,
            BottomRight
        }

        /// <summary>
        /// The active ad unit IDs, taken by InitAdUnit from element 0 of the public arrays.
        /// </summary>
        private string m_bannerAdUnitId;

        private string m_interstitialAdUnitId;

        private string m_rewardedVideoAdUnitId;

        /// <summary>
        /// Stays false until MoPub raises its initialized event. Every request and show method
        /// checks it first, so calls made earlier do nothing.
        /// </summary>
        private bool m_isSdkInit;

        /// <summary>
        /// Holds, per ad unit, whether an ad is loaded and ready. Keys exist only after InitAdUnit,
        /// so indexing before InitMiniSdk throws KeyNotFoundException. Units that share one ID
        /// share one entry.
        /// </summary>
        private Dictionary<string, bool> m_adUnitToLoadedMap = new Dictionary<string, bool>();

        /// <summary>
        /// Shown flag per ad unit; only the banner methods read it.
        /// </summary>
        private Dictionary<string, bool> m_adUnitToShownMap = new Dictionary<string, bool>();

        /// <summary>
        /// Rewards reported for each rewarded video unit, replaced on every load.
        /// </summary>
        private Dictionary<string, List<MoPubBase.Reward>> m_adUnitToRewardsMap = new Dictionary<string, List<MoPubBase.Reward>>();

        /// <summary>
        /// A single listener: registerSdkCallback replaces any earlier one, and every handler skips
        /// the call when it is null.
        /// </summary>
        private Action<SdkEventType> m_sdkCallback;

        public bool isDebugMode = true;

        /// <summary>
        /// Set in the Inspector. A null element 0 makes the map writes in InitAdUnit throw.
        /// </summary>
        public string[] bannerAdUnitIds = new string[2];

        public string[] interstitialAdUnitIds = new string[2];

        public string[] rewardedVideoAdUnitIds = new string[2];

        // Third party configs
        public string appLovinSdkKey;
        public string unityGameId;
        public string facebookPlacementId;
        public string vungleAppId;
        public string adMobAppId;
        public string ironSourceAppKey;

        /// <summary>
        /// Resets the init flag, applies debug mode to the shared logger, seeds the state maps,
        /// builds the network settings, then starts MoPub. Readiness is signalled later through
        /// OnSdkInitializedEvent, not by this method returning.
        /// </summary>
        public void InitMiniSdk()
        {
            Utils.DebugLogger.GetInstance().Log("MiniSDK.InitMiniSdk");
            m_isSdkInit = false;
            Utils.DebugLogger.GetInstance().isDebugMode = this.isDebugMode;
            InitAdUnit();

            // Facebook
            MoPubBase.MediatedNetwork fbNetwork = new MoPubBase.SupportedNetwork.Facebook();
            fbNetwork.NetworkConfiguration = new Dictionary<string, object>(){
                {"placement_id", facebookPlacementId}
            };

            // AdMob
            MoPubBase.MediatedNetwork adMobNetwork = new MoPubBase.SupportedNetwork.AdMob();
            adMobNetwork.MediationSettings = new Dictionary<string, object>()
            {
                { "npa", "1" }
            };
            adMobNetwork.NetworkConfiguration = new Dictionary<string, object>()
            {
                { "app_id", adMobAppId }
            };

            // MoPub logging follows isDebugMode: debug level when on, none when off.
            MoPubBase.LogLevel logLevel = MoPubBase.LogLevel.MPLogLevelNone;
            if (this.isDebugMode) 
            {
                logLevel = MoPubBase.LogLevel.MPLogLevelDebug;
            }
            
            // The configuration is keyed to the rewarded video unit and carries the Facebook
            // network settings built above.
            MoPubAndroid.InitializeSdk(new MoPubBase.SdkConfiguration
            {
                AdUnitId = this.m_rewardedVideoAdUnitId,
                LogLevel = logLevel,
                MediatedNetworks = new MoPubBase.MediatedNetwork[] { fbNetwork }
            });

            MoPubAndroid.AddFacebookTestDeviceId("YOUR_FACEBOOK_TEST_DEVICE_ID");
            // Each format loads its plugins for the single active unit chosen by InitAdUnit.
            MoPubAndroid.LoadBannerPluginsForAdUnits(new string[1] { this.m_bannerAdUnitId });
            MoPubAndroid.LoadInterstitialPluginsForAdUnits(new string[1] { this.m_interstitialAdUnitId });
            MoPubAndroid.LoadRewardedVideoPluginsForAdUnits(new string[1] { this.m_rewardedVideoAdUnitId });
        }

        private void Awake()
        {
        }

        private void Start()
        {
        }

        /// <summary>
        /// Subscribes to MoPubManager's static events while enabled. OnDisable removes the same
        /// handlers, so a disabled or destroyed component is not called and is not subscribed twice
        /// on re-enable.
        /// </summary>
        private void OnEnable()
        {
            MoPubManager.OnSdkInitializedEvent += OnSdkInitializedEvent;
            MoPubManager.OnAdLoadedEvent += OnAdLoadedEvent;
            MoPubManager.OnAdFailedEvent += OnAdFailedEvent;
            MoPubManager.OnInterstitialLoadedEvent += OnInterstitialLoadedEvent;
            MoPubManager.OnInterstitialFailedEvent += OnInterstitialFailedEvent;
            MoPubManager.OnInterstitialDismissedEvent += OnInterstitialDismissedEvent;
            MoPubManager.OnInterstitialShownEvent += OnInterstitialShownEvent;
            MoPubManager.OnRewardedVideoLoadedEvent += OnRewardedVideoLoadedEvent;
            MoPubManager.OnRewardedVideoFailedEvent += OnRewardedVideoFailedEvent;
            MoPubManager.OnRewardedVideoFailedToPlayEvent += OnRewardedVideoFailedToPlayEvent;
            MoPubManager.OnRewardedVideoClosedEvent += OnRewardedVideoClosedEvent;
            MoPubManager.OnRewardedVideoShownEvent += OnRewardedVideoShownEvent;
            MoPubManager.OnRewardedVideoReceivedRewardEvent += OnRewardedVideoReciveRewardEvent;
        }

        private void OnDisable()
        {
            MoPubManager.OnSdkInitializedEvent -= OnSdkInitializedEvent;
            MoPubManager.OnAdLoadedEvent -= OnAdLoadedEvent;
            MoPubManager.OnAdFailedEvent -= OnAdFailedEvent;
            MoPubManager.OnInterstitialLoadedEvent -= OnInterstitialLoadedEvent;
            MoPubManager.OnInterstitialFailedEvent -= OnInterstitialFailedEvent;
            MoPubManager.OnInterstitialDismissedEvent -= OnInterstitialDismissedEvent;
            MoPubManager.OnInterstitialShownEvent -= OnInterstitialShownEvent;
            MoPubManager.OnRewardedVideoLoadedEvent -= OnRewardedVideoLoadedEvent;
            MoPubManager.OnRewardedVideoFailedEvent -= OnRewardedVideoFailedEvent;
            MoPubManager.OnRewardedVideoFailedToPlayEvent -= OnRewardedVideoFailedToPlayEvent;
            MoPubManager.OnRewardedVideoClosedEvent -= OnRewardedVideoClosedEvent;
            MoPubManager.OnRewardedVideoShownEvent -= OnRewardedVideoShownEvent;
            MoPubManager.OnRewardedVideoReceivedRewardEvent -= OnRewardedVideoReciveRewardEvent;
        }

        /// <summary>
        /// Must run before any map is indexed; InitMiniSdk calls it first.
        /// </summary>
        private void InitAdUnit()
        {
            this.m_bannerAdUnitId = bannerAdUnitIds[0];
            this.m_interstitialAdUnitId = interstitialAdUnitIds[0];
            this.m_rewardedVideoAdUnitId = rewardedVideoAdUnitIds[0];
            AddAdUnitsToStateMaps(m_bannerAdUnitId);
            AddAdUnitsToStateMaps(m_interstitialAdUnitId);
            AddAdUnitsToStateMaps(m_rewardedVideoAdUnitId);
        }

        /// <summary>
        /// Uses the indexer, so re-adding an existing unit resets its flags to false instead of
        /// throwing.
        /// </summary>
        private void AddAdUnitsToStateMaps(string adUnit)
        {
            m_adUnitToLoadedMap[adUnit] = false;
            m_adUnitToShownMap[adUnit] = false;
        }

        /// <summary>
        /// Builds a log line and appends the error only when it is non-empty. For example, unit
        /// "abc", action "load banner" and error "timeout" give "Failed to load banner ad unit abc:
        /// timeout".
        /// </summary>
        private void AdFailed(string adUnitId, string action, string error)
        {
            string message = "Failed to " + action + " ad unit " + adUnitId;
            if (!string.IsNullOrEmpty(error))
            {
                message = message + ": " + error;
            }
            Utils.DebugLogger.GetInstance().Log(message);
        }

        /// <summary>
        /// Drops the old entry first, so a null list leaves the unit with no rewards rather than
        /// stale ones.
        /// </summary>
        private void LoadAvailableRewards(string adUnitId, List<MoPubBase.Reward> availableRewards)
        {
            this.m_adUnitToRewardsMap.Remove(adUnitId);
            if (availableRewards != null)
            {
                this.m_adUnitToRewardsMap[adUnitId] = availableRewards;
            }
        }

        //native sdk 回调
        private void OnSdkInitializedEvent(string adUnitId)
        {
            this.m_isSdkInit = true;
            if (this.m_sdkCallback != null)
            {
                this.m_sdkCallback(SdkEventType.Initialized);
            }
        }

        /// <summary>
        /// Marks the unit both loaded and shown before notifying, so listeners see the updated
        /// flags.
        /// </summary>
        private void OnAdLoadedEvent(string adUnitId, float height)
        {
            this.m_adUnitToLoadedMap[adUnitId] = true;
            this.m_adUnitToShownMap[adUnitId] = true;
            if (this.m_sdkCallback != null)
            {
                this.m_sdkCallback(SdkEventType.BannerLoadedsuccess);
            }
        }

        private void OnAdFailedEvent(string adUnitId, string error)
        {
            // Only logs and notifies; the loaded flag stays unchanged, so the caller may retry
            // CreateBanner.
            this.AdFailed(adUnitId, "load banner", error);
            if (this.m_sdkCallback != null)
            {
                this.m_sdkCallback(SdkEventType.BannerLoadedFail);
            }
        }

        private void OnInterstitialLoadedEvent(string adUnitId)
        {
            Utils.DebugLogger.GetInstance().Log("sdk Interstitial Loaded");
            this.m_adUnitToLoadedMap[adUnitId] = true;
            if (this.m_sdkCallback != null)
            {
                this.m_sdkCallback(SdkEventType.InterstitialLoadedsuccess);
            }
        }

        private void OnInterstitialFailedEvent(string adUnitId, string error)
        {
            this.AdFailed(adUnitId, "load interstitial", error);
            if (this.m_sdkCallback != null)
            {
                this.m_sdkCallback(SdkEventType.InterstitialLoadedFailed);
            }
        }

        /// <summary>
        /// Clearing the loaded flag lets RequestInterstitialAd fetch again and makes
        /// ShowInterstitialAd a no-op until a new load.
        /// </summary>
        private void OnInterstitialDismissedEvent(string adUnitId)
        {
            this.m_adUnitToLoadedMap[adUnitId] = false;
            if (this.m_sdkCallback != null)
            {
                this.m_sdkCallback(SdkEventType.InterstitialDismissed);
            }
        }

        private void OnInterstitialShownEvent(string adUnitId)
        {
            if (this.m_sdkCallback != null)
            {
                this.m_sdkCallback(SdkEventType.InterstitialShown);
            }
        }

        private void OnRewardedVideoLoadedEvent(string adUnitId)
        {
            // Rewards are read from the plugin before they are stored, and the loaded flag is set
            // before the callback fires.
            var adUnitReward = MoPubAndroid.GetAvailableRewards(adUnitId);
            this.m_adUnitToLoadedMap[adUnitId] = true;
            this.LoadAvailableRewards(adUnitId, adUnitReward);
            if (this.m_sdkCallback != null)
            {
                this.m_sdkCallback(SdkEventType.RewardedVideoLoadedsuccess);
            }
        }

        private void OnRewardedVideoFailedEvent(string adUnitId, string error)
        {
            this.AdFailed(adUnitId, "load rewarded video", error);
            if (this.m_sdkCallback != null)
            {
                this.m_sdkCallback(SdkEventType.RewardedVideoLoadedFailed);
            }
        }

        private void OnRewardedVideoFailedToPlayEvent(string adUnitId, string error)
        {
            this.AdFailed(adUnitId, "play rewarded video", error);
            if (this.m_sdkCallback != null)
            {
                this.m_sdkCallback(SdkEventType.RewardedVideoPlayFailed);
            }
        }

        /// <summary>
        /// As with interstitial dismissal, clearing the flag re-enables RequestRewardedVideo and
        /// blocks ShowRewardedVideo until an ad reloads.
        /// </summary>
        private void OnRewardedVideoClosedEvent(string adUnitId)
        {
            this.m_adUnitToLoadedMap[adUnitId] = false;
            if (this.m_sdkCallback != null)
            {
                this.m_sdkCallback(SdkEventType.RewardedVideoClosed);
            }
        }

        private void OnRewardedVideoShownEvent(string adUnitId)
        {
            if (this.m_sdkCallback != null)
            {
                this.m_sdkCallback(SdkEventType.RewardedVideoShown);
            }
        }

        /// <summary>
        /// The reward name and amount are not forwarded; the listener only learns that a reward
        /// occurred.
        /// </summary>
        private void OnRewardedVideoReciveRewardEvent(string adUnitId, string param, float val)
        {
            if (this.m_sdkCallback != null)
            {
                this.m_sdkCallback(SdkEventType.RewardedVideoReward);
            }
        }

        public void registerSdkCallback(Action<SdkEventType> callback)
        {
            this.m_sdkCallback = callback;
        }

        /// <summary>
        /// Requests a banner only after init and only when none is loaded. A loaded banner must be
        /// removed with DestroyBanner before a new one can be created.
        /// </summary>
        public void CreateBanner(AdPosition adPos = AdPosition.BottomCenter)
        {
            Utils.DebugLogger.GetInstance().Log("--------");
            if (this.m_isSdkInit && !this.m_adUnitToLoadedMap[this.m_bannerAdUnitId])
            {
                Utils.DebugLogger.GetInstance().Log("requesting banner with AdUnit: " + this.m_bannerAdUnitId);
                // The cast maps by integer value; for example, BottomCenter (5) becomes the MoPub
                // position with value 5.
                MoPubAndroid.CreateBanner(this.m_bannerAdUnitId, (MoPubBase.AdPosition)adPos);
            }
            Utils.DebugLogger.GetInstance().Log("--------");
        }

        /// <summary>
        /// Destroys only a loaded banner and clears both flags, so CreateBanner can request again.
        /// </summary>
        public void DestroyBanner()
        {
            if (this.m_isSdkInit && this.m_adUnitToLoadedMap[this.m_bannerAdUnitId])
            {
                MoPubAndroid.DestroyBanner(this.m_bannerAdUnitId);
                this.m_adUnitToLoadedMap[this.m_bannerAdUnitId] = false;
                this.m_adUnitToShownMap[this.m_bannerAdUnitId] = false;
            }
        }

        /// <summary>
        /// Shows only a loaded banner that is not already marked shown, then marks it shown.
        /// HideBanner reverses this with the same plugin call and false.
        /// </summary>
        public void ShowBanner()
        {
            if (this.m_isSdkInit && this.m_adUnitToLoadedMap[this.m_bannerAdUnitId] && !this.m_adUnitToShownMap[this.m_bannerAdUnitId])
            {
                MoPubAndroid.ShowBanner(this.m_bannerAdUnitId, true);
                this.m_adUnitToShownMap[this.m_bannerAdUnitId] = true;
            }
        }

        public void HideBanner()
        {
            if (this.m_isSdkInit && this.m_adUnitToLoadedMap[this.m_bannerAdUnitId] && this.m_adUnitToShownMap[this.m_bannerAdUnitId])
            {
                MoPubAndroid.ShowBanner(this.m_bannerAdUnitId, false);
                this.m_adUnitToShownMap[this.m_bannerAdUnitId] = false;
            }
        }

        /// <summary>
        /// Skips when an interstitial is already loaded, so no second request goes out until
        /// dismissal clears the flag.
        /// </summary>
        public void RequestInterstitialAd()
        {
            if (this.m_isSdkInit && !this.m_adUnitToLoadedMap[this.m_interstitialAdUnitId])
            {
                Utils.DebugLogger.GetInstance().Log("requesting interstitial with AdUnit: " + this.m_interstitialAdUnitId);
                MoPubAndroid.RequestInterstitialAd(this.m_interstitialAdUnitId, string.Empty, string.Empty);
            }
        }
    
        /// <summary>
        /// Does nothing if no ad is loaded. The loaded flag is cleared later by the dismissed
        /// event, not here.
        /// </summary>
        public void ShowInterstitialAd()
        {
            if (this.m_isSdkInit && this.m_adUnitToLoadedMap[this.m_interstitialAdUnitId])
            {
                MoPubAndroid.ShowInterstitialAd(this.m_interstitialAdUnitId);
            }
        }

        public void RequestRewardedVideo()
        {
            if (this.m_isSdkInit && !this.m_adUnitToLoadedMap[this.m_rewardedVideoAdUnitId])
            {
                Utils.DebugLogger.GetInstance().Log("requesting rewarded video with AdUnit: [" + this.m_rewardedVideoAdUnitId + "]");
                MoPubAndroid.RequestRewardedVideo(this.m_rewardedVideoAdUnitId, null, null, null, 99999.0, 99999.0, null);
            }
        }

        /// <summary>
        /// Debug.Log here bypasses DebugLogger, so this line prints regardless of isDebugMode.
        /// </summary>
        public void ShowRewardedVideo()
        {
            Debug.Log("miniSdk ShowRewardedVideo");
            if (this.m_isSdkInit && this.m_adUnitToLoadedMap[this.m_rewardedVideoAdUnitId])
            {
                MoPubAndroid.ShowRewardedVideo(this.m_rewardedVideoAdUnitId, null);
            }
        }

        /// <summary>
        /// These getters index the map directly and do not check m_isSdkInit, so they throw
        /// KeyNotFoundException before InitMiniSdk has run.
        /// </summary>
        public bool isBannerAdLoaded
        {
            get { return this.m_adUnitToLoadedMap[this.m_bannerAdUnitId];}
        }
        public bool isInterstitialAdLoaded
        {
            get { return this.m_adUnitToLoadedMap[this.m_interstitialAdUnitId];}
        }
        public bool isRewardedAdLoaded
        {
            get { return this.m_adUnitToLoadedMap[this.m_rewardedVideoAdUnitId];}
        }
    }
}
