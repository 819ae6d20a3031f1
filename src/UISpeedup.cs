/*
 * Lets the player buy speed-up time by watching an ad or spending diamonds. Each purchase adds the
 * configured time, scaled by the PowerUp07 buff, to the player's stored buff time, capped at
 * twelve purchases' worth. A repeating one-second timer under a fixed key then keeps the
 * remaining-time label current while the page is shown. Each purchase also recomputes the main
 * menu's earnings text from its gun items.
 */
using Game;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISpeedup : UIPage
{
    /// <summary>
    /// The cap is bucketCount purchases: with 300 s per purchase, this page never raises the stored
    /// time above 3600 s.
    /// </summary>
    public const int bucketCount = 12;

    private Button _btnClose;
    private Button _btnVideo;
    private Button _btnDiamond;
    private Text _NumText;
    private Text m_ConsumeDiamondText;

    /// <summary>
    /// Holds the cap. UpdateReward recomputes it, so any buff change since Awake is picked up.
    /// </summary>
    private float m_CurSpeedTime;
    /// <summary>
    /// A single key, so Destroy and AddTimerRepeat act on the same timer from every method.
    /// </summary>
    private string speedTimeKey = "speedTimeKey";

    #region 经典UI框架自带函数

    public UISpeedup() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UiSpeedup";
        topmode = UITopMode.AddTop;
    }

    public override void Awake(GameObject go)
    {
        float speedtime = Config.globalConfig.getInstace().SpeedAddTime * (1f + PowerUpMgr.GetPowerUpBuff(PowerUpMgr.PowerUpEnum.PowerUp07));
        m_CurSpeedTime = speedtime * bucketCount;

        base.Awake(go);
        registerCompents();

        InitUI();
    }

    #endregion 经典UI框架自带函数

    #region 注册控件

    private void registerCompents()
    {
        _btnClose = RegistBtnAndClick("Image/closebutton", onBtnClose);
        _btnVideo = RegistBtnAndClick("Image/buttons/videobutton", onBtnVideo);
        _btnDiamond = RegistBtnAndClick("Image/buttons/diamondbutton", onBtnDiamond);
        _NumText = RegistCompent<Text>("Image/num");
        m_ConsumeDiamondText = RegistCompent<Text>("Image/buttons/diamondbutton/Text");
    }

    #endregion 注册控件

    #region 初始化数据

    private void InitUI()
    {
        int ConsumeSpeedDiamond = Config.globalConfig.getInstace().SpeedConsumeDiamond;
        bool isFull = Global.gPlayerData.JudgeDiamondIsFull(ConsumeSpeedDiamond);
        m_ConsumeDiamondText.text = ConsumeSpeedDiamond.ToString();
    }

    private void UpdateTime()
    {
        // The int cast shows whole seconds. Once the time is at or below zero, the label is pinned
        // to 0 and the timer removes itself.
        _NumText.text = CSUtils.ChageSecondsToMinutes((int)Global.gPlayerData.iOwnSpeedBuffTime);
        if (Global.gPlayerData.iOwnSpeedBuffTime <= 0f)
        {
            _NumText.text = CSUtils.ChageSecondsToMinutes(0);
            TimerMgr.Instance.Destroy(speedTimeKey);
        }
    }

    #endregion 初始化数据

    #region 按键

    #region 广告奖励

    private void onBtnVideo(string obj)
    {
        ThirdPartEventTool.UnitWatchAd("speedup_video");
        ThirdPartMgr.ShowRewardedAd(PlayComplete);
    }

    private void PlayComplete(bool isSuc)
    {
        Debug.Log("UISpeedUp.PlayComplete: " + isSuc);
        if (isSuc)
        {
            ThirdPartEventTool.UnitWatchAdEnd("speedup_video");
            UpdateReward();
        }
        else
        {
            Debug.Log("加速广告播放失败");
        }
    }

    #endregion 广告奖励

    #region 钻石

    private void onBtnDiamond(string obj)
    {
        Debug.Log("onBtnDiamond");
        int ConsumeSpeedDiamond = Config.globalConfig.getInstace().SpeedConsumeDiamond;
        if (Global.gPlayerData.iOwnDiamond >= ConsumeSpeedDiamond)
        {
            Global.gPlayerData.ConsumeDiamond(ConsumeSpeedDiamond);

            UpdateReward();
        }
        else
        {
            // On Android, or when the diamond shop is disabled, a short prompt appears instead of
            // the shop page.
            if (Application.platform == RuntimePlatform.Android || !GameDefine.EnableDiamondShop)
            {
                UIRoot.CreatePromptText("UIPrefab/titleText", "钻石不足！");
            }
            else
            {
                PageMgr.ShowPage<UIDiamondShop>();
            }
        }
        // The configured diamond price is re-read after every click, whatever the outcome.
        InitUI();
    }

    #endregion 钻石

    #region 奖励处理

    private void UpdateReward()
    {
        float speedtime = Config.globalConfig.getInstace().SpeedAddTime * (1f + PowerUpMgr.GetPowerUpBuff(PowerUpMgr.PowerUpEnum.PowerUp07));
        // Example: with 200 s stored and 300 s per purchase, the result is 500 s. At 3500 s the
        // sum would be 3800, which is cut to the 3600 s cap.
        Global.gPlayerData.iOwnSpeedBuffTime += speedtime;
        m_CurSpeedTime = speedtime * bucketCount;
        if (Global.gPlayerData.iOwnSpeedBuffTime > m_CurSpeedTime)
        {
            Global.gPlayerData.iOwnSpeedBuffTime = m_CurSpeedTime;
        }

        GameEvents.uiEvent.RefreshSpeedTime();
        if (Global.gPlayerData.iOwnSpeedBuffTime > 0)
        {
            UpdateTime();
            // The old timer is destroyed before a new one is added, so repeated purchases keep a
            // single timer under the key.
            TimerMgr.Instance.Destroy(speedTimeKey);
            TimerMgr.Instance.AddTimerRepeat(speedTimeKey, 1f, UpdateTime);
        }

        // Looks up the main menu page in PageMgr.allPages by type name to recompute earnings from
        // its current gun items.
        UIMainMenu menu = PageMgr.allPages[typeof(UIMainMenu).Name] as UIMainMenu;
        List<GunItem> mGunItemList = menu.mergeGunMgr._curItemList;
        GameEvents.uiEvent.RefreshEarningsText(PowerUpMgr.getEarnings(mGunItemList));

        SoundMgr.Inst.PlaySound("ui_get_reward");
    }
    #endregion
    private void onBtnClose(string obj)
    {
        PageMgr.ClosePage<UISpeedup>();
        // Closing also brings up the main menu page.
        PageMgr.ShowPage<UIMainMenu>();
    }

    #endregion 按键

    public override void Refresh()
    {
        base.Refresh();
        _NumText.text = CSUtils.ChageSecondsToMinutes((int)Global.gPlayerData.iOwnSpeedBuffTime);
        if (Global.gPlayerData.iOwnSpeedBuffTime > 0)
        {
            TimerMgr.Instance.AddTimerRepeat(speedTimeKey, 1f, UpdateTime);
        }
    }

    #region 经典UI框架自带函数

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();
        // Removing the timer on hide stops the label updates; Refresh starts the timer again when
        // time remains.
        TimerMgr.Instance.Destroy(speedTimeKey);
    }

    #endregion 经典UI框架自带函数
}
