/*
 * 第三方SDK管理类
 */
using UnityEngine;

public class ThirdPartMgr {

    /// <summary>
    /// Lazily creates the single instance on the first call.
    /// </summary>
    public static ThirdPartMgr GetInstance()
    {
        if (g_Instance == null)
        {
            g_Instance = new ThirdPartMgr();
        }
        return g_Instance;
    }

    public static void ShowRewardedAd(System.Action<bool> onRewardAdBack = null)
    {
        Debug.Log("ShowRewardedAd " + Application.platform.ToString());
		Logger.LogWarp.Log ("ShowRewardedAd " + Application.platform.ToString());
        // Android routes to ThirdPartTTAds and iPhone routes to ThirdPartAds, passing the caller's
        // callback through unchanged.
        if (Application.platform == RuntimePlatform.Android)
        {
		Logger.LogWarp.Log ("ThirdPartMgr Android ThirdPartTTAds ShowRewardedAd");
            ThirdPartTTAds.ShowRewardedAd(onRewardAdBack);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ThirdPartAds.ShowRewardedAd(onRewardAdBack);
        }
        else{
            // On any other platform, such as the editor, no ad is shown and a supplied callback is
            // told true straight away, as if the reward were earned.
            if (onRewardAdBack != null)
            {
                onRewardAdBack(true);
            }
        }
    }

    public static void ShowInterstitialAd(System.Action onAdClose = null)
    {
        // Interstitials go to ThirdPartTTAds whatever the platform, unlike rewarded ads.
        ThirdPartTTAds.ShowInterstitialAd( onAdClose);
        
    }

    private static ThirdPartMgr g_Instance = null;
}
