/*
 * Starts the app: it logs loading events, sets up the ad and analytics libraries, opens the
 * loading page and keeps this object alive across scene loads.
 */
using UnityEngine;
using Config;

public class Login : MonoBehaviour {

	void Start () {
        
        const string PLAYER_DATA_FLAG = "PlayerData";
        // An empty saved PlayerData string marks a first launch, which adds first_start_loading
        // before the start_loading sent on every launch.
        string playerData = PlayerPrefs.GetString (PLAYER_DATA_FLAG);
        if (string.IsNullOrEmpty (playerData))
        {
            ThirdPartEventTool.TD_NormalEvent (ThirdPartEventType.first_start_loading);
        }
        ThirdPartEventTool.TD_NormalEvent (ThirdPartEventType.start_loading);

        InitThirdPart();
		PageMgr.ShowPage<UILoading>();
        DontDestroyOnLoad(this.gameObject);
	}

    // Update is called once per frame
    void Update()
    {

    }

	/// <summary>
	/// ThirdPartAds is set up only on Android and iOS players. The event tool, ThirdPartTTAds and
	/// TalkingDataGA are set up on every platform.
	/// </summary>
	private void InitThirdPart()
	{
        //字节跳动广告
        if (Application.platform == RuntimePlatform.Android)
        {
            // Ad init runs on Android and iOS; iOS rewarded ads go through ThirdPartAds.
            ThirdPartAds.Init(transform);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ThirdPartAds.Init(transform);
        }
        // 字节跳动事件初始化
        ThirdPartEventTool.Init(transform);
        ThirdPartTTAds.Init(transform); 
		TalkingDataGA.Init();
	}
	 
}
