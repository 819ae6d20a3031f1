/*
 * Demo screen that drives MiniSdk from three UI buttons and reacts to its events. Start registers
 * the SDK callback, initializes the SDK, then binds Button_1 to Button_3 under Canvas/Container to
 * the banner, interstitial and rewarded video actions. SdkCallback asks to show a banner once one
 * loads. It re-requests interstitials and rewarded videos after they fail to load or close, so the
 * next ad is ready.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Main : MonoBehaviour
{
    private Transform m_btnContainer;

    private Button m_buttonBanner;

    private Button m_buttonInterstitial;

    private Button m_buttonRewardVideo;

    private SDK.MiniSdk m_miniSdk;

    private void Start()
    {
        // MiniSdk must sit on this same GameObject; otherwise GetComponent returns null.
        this.m_miniSdk = base.gameObject.GetComponent<SDK.MiniSdk>();
        // The callback is registered before InitMiniSdk so that the Initialized event and later
        // load events reach SdkCallback.
        m_miniSdk.registerSdkCallback(SdkCallback);
        m_miniSdk.InitMiniSdk();
        // GameObject.Find needs an active object named Canvas with a Container child that holds
        // Button_1 to Button_3.
        this.m_btnContainer = GameObject.Find("Canvas").transform.Find("Container");
        this.m_buttonBanner = m_btnContainer.Find("Button_1").GetComponent<Button>();
        this.m_buttonInterstitial = m_btnContainer.Find("Button_2").GetComponent<Button>();
        this.m_buttonRewardVideo = m_btnContainer.Find("Button_3").GetComponent<Button>();
        this.m_buttonBanner.onClick.AddListener(delegate()
        {
            this.onButtonClick("Button_Banner");
        });
        this.m_buttonInterstitial.onClick.AddListener(delegate()
        {
            this.onButtonClick("Button_Interstitial");
        });
        this.m_buttonRewardVideo.onClick.AddListener(delegate()
        {
            this.onButtonClick("Button_RewardVideo");
        });
    }

    private void SdkCallback(SDK.MiniSdk.SdkEventType sdkEventType)
    {
        Utils.DebugLogger.GetInstance().Log("小游戏SDK 回调:" + sdkEventType);
        switch (sdkEventType)
        {
            case SDK.MiniSdk.SdkEventType.BannerLoadedsuccess:
                this.m_miniSdk.ShowBanner();
                break;
            case SDK.MiniSdk.SdkEventType.BannerLoadedFail:
                // A failed banner load triggers a new CreateBanner. MiniSdk skips that call unless
                // the SDK is initialized and no banner is marked loaded.
                this.m_miniSdk.CreateBanner(SDK.MiniSdk.AdPosition.BottomCenter);
                break;
            case SDK.MiniSdk.SdkEventType.InterstitialLoadedFailed:
                this.m_miniSdk.RequestInterstitialAd();
                break;
            case SDK.MiniSdk.SdkEventType.InterstitialDismissed:
                // Dismissal clears the loaded flag in MiniSdk, so this request passes its
                // not-loaded check and preloads the next interstitial.
                this.m_miniSdk.RequestInterstitialAd();
                break;
            case SDK.MiniSdk.SdkEventType.RewardedVideoLoadedFailed:
                this.m_miniSdk.RequestRewardedVideo();
                break;
            case SDK.MiniSdk.SdkEventType.RewardedVideoClosed:
                this.m_miniSdk.RequestRewardedVideo();
                break;
        }
    }

    private void onButtonClick(string btnName)
    {
        Utils.DebugLogger.GetInstance().Log(btnName);
        switch (btnName)
        {
            case "Button_Banner":
                this.m_miniSdk.CreateBanner(SDK.MiniSdk.AdPosition.BottomCenter);
                break;
            case "Button_Interstitial":
                // Shows an ad when one is ready and otherwise asks for one, so the user must press
                // again after it loads.
                if (this.m_miniSdk.isInterstitialAdLoaded)
                {
                    this.m_miniSdk.ShowInterstitialAd();
                }
                else
                {
                    this.m_miniSdk.RequestInterstitialAd();
                }
                break;
            case "Button_RewardVideo":
                if (this.m_miniSdk.isRewardedAdLoaded)
                {
                    this.m_miniSdk.ShowRewardedVideo();
                }
                else
                {
                    this.m_miniSdk.RequestRewardedVideo();
                }
                break;
        }
    }
}
