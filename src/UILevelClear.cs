/*
 * A stage-clear reward page. Refresh handles the guide-specific video button, sets the stage text
 * and computes the reward from the CYlevelbonus row. The reward is a gun level plus money equal to
 * the earnings data × 60 × money_mount. The multiplier _bonusScale starts at 1, becomes 3 after
 * paying diamonds and 4 after a rewarded video. Every path runs OnAcceptReward → doGetReward,
 * which adds the scaled money and, outside the guide, requests one gun per multiplier unit. It
 * then closes this page and UIGameLayer and shows UIMainMenu.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class UILevelClear : UIPage
{
	private Button m_AcceptButton;
	private Button m_VideoButton;
	private Button m_DiamondButton;
	private Image _imgBonusMan;
    private Text _textStageId;
    private Text _textNameNum;
    private Text _textBonusLevel;
    private Text _textBonusMoney;

    /// <summary>
    /// Both fields are reset by InitRewardInfo on each Refresh, so a multiplier from an earlier
    /// showing does not carry over.
    /// </summary>
    private int _bonusManId;
    private int _bonusScale;

	private MoneyData m_curMoneyData;

	public UILevelClear() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UILevelClear";
    }

    public override void Active()
    {
        base.Active();
        SoundMgr.Inst.PlaySound("win");
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Awake(GameObject go)
	{
		base.Awake(go);
        m_AcceptButton = RegistBtnAndClick("base/buttons/acceptbtn", OnAcceptReward);
        m_DiamondButton = RegistBtnAndClick("base/buttons/diamondbutton", OnDiamondClick);
        m_VideoButton = RegistBtnAndClick("base/buttons/videobutton", OnVideoClick);
		_imgBonusMan = this.RegistCompent<Image>("base/man");
        _textNameNum = this.RegistCompent<Text>("base/man/txt_name_num");
        _textBonusLevel = this.RegistCompent<Text>("base/man/imgLvBg/lv_text");
        _textStageId = this.RegistCompent<Text>("base/stageText");
        _textBonusMoney = this.RegistCompent<Text>("base/coinIcon/bonusnum");
	}

	public override void Refresh()
	{
		base.Refresh();
        // On stage 1 during guide step 2, the video option is hidden and the guide moves on.
        if(Global.gPlayerData.iPassStage == 1 && Global.gPlayerData.getIsGuideSetp(2))
        {
            m_VideoButton.gameObject.SetActive(false);
            GuideMgr.Inst.nextGuide();
        }
        else
        {
            m_VideoButton.gameObject.SetActive(true);
        }
        SetStageText();
        InitRewardInfo();
    }

	protected override void onClosed()
    {
    }

    private void SetStageText()
    {
        int stageNum = Global.gPlayerData.iUnlockStage;
        Global.SetText(_textStageId, string.Format("恭喜完成第" + stageNum + "关"), null, false);
        // The finish-stage analytics event uses iUnlockStage, the same number shown in the text.
        ThirdPartEventTool.TD_TypeNumberEvent(ThirdPartEventType.finishstage, Global.gPlayerData.iUnlockStage);        
    }

    private Config.CYlevelbonusCell GetRewardData()
    {
        int rewardIndex = Global.gPlayerData.iMaxLockedGunId;
        var config = Config.CYlevelbonusConfig.getInstace();
        // The row index is clamped to the row count. For example, iMaxLockedGunId 40 with 30 rows
        // reads row 30.
        rewardIndex = Mathf.Min(rewardIndex, config.RowNum);
        return config.getCell(rewardIndex);
    }

    void InitRewardInfo() {
        var bonusData = GetRewardData();
        int manLevel = bonusData.man_level;
        int money_mount = bonusData.money_mount;
        Config.gunCell nameData = Config.gunConfig.getInstace().getCell(manLevel);

        _bonusScale = 1;
        _bonusManId = manLevel;

        _textBonusLevel.text = "" + manLevel; 
        _textNameNum.text = nameData.name + "x" + _bonusScale;

        string spriteName = string.Format("{0:S}{1:D2}", "UIAtlas/man/", manLevel);
        _imgBonusMan.sprite = Game.ResourceMgr.LoadSprite(spriteName);
        _imgBonusMan.SetNativeSize();

        MoneyData earnBonus = PowerUpMgr.getEarningMoneyData();
        // For example, earnings data of 5 with money_mount 2 gives 5 × 60 × 2 = 600. The label
        // shows this amount before any multiplier.
        MoneyData moneyData = earnBonus * 60f * money_mount;
        m_curMoneyData = moneyData;
        _textBonusMoney.text = moneyData.getShowLabel();
    }

    void doGetReward() {
        // The stored money is scaled here, so 600 with the video multiplier of 4 pays 2400.
        m_curMoneyData *= _bonusScale;
        // The previous total is captured before the add so the refresh callback gets both the old
        // value and the amount gained.
        MoneyData oldMoney = Global.gPlayerData.nOwnMoney;
        Global.gPlayerData.nOwnMoney += m_curMoneyData;
        if (GameEvents.uiEvent.RefreshOwnMoneyText != null) {
            GameEvents.uiEvent.RefreshOwnMoneyText(oldMoney, m_curMoneyData);
        }

        // No guns are created during the guide. Otherwise one CreateGun request is made per
        // multiplier unit, so a multiplier of 3 requests three guns of manId.
        if (Global.gPlayerData.getIsGuide() == false){
            int manId = _bonusManId;
            int createNum = _bonusScale;
            for (int i = 0; i < createNum; i ++) {
                GameEvents.uiEvent.CreateGun(manId, CreateGunType.UFOFreeGuns, (GunItem item) =>
                {
                    //生产失败直接补一个活动枪
					if (item == null)
					{
						//生产枪总数++
						Global.gPlayerData.iUFOFreeGuns++;
                        // When creation fails, manId is stored on the main menu's
                        // mergeGunMgr.delayCreateGunId, if that page exists.
                        UIMainMenu menu = PageMgr.allPages["UIMainMenu"] as UIMainMenu;
                        if (menu != null) {
                            menu.mergeGunMgr.delayCreateGunId = manId;
                        }
					}
                });
            }
        }

        SoundMgr.Inst.PlaySound("ui_get_reward");
    }
	private void OnAcceptReward(string obj)
    {
        doGetReward();
        // In the guide, with UIGuide showing, the guide is paused and the guide_step3 event is
        // logged after the reward is paid.
        if(Global.gPlayerData.getIsGuide() && PageMgr.isPageVisible<UIGuide>())
        {
            GuideMgr.Inst.pauseGuide();
            ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.guide_step3);
        }
        PageMgr.ClosePage<UILevelClear>();
        PageMgr.ClosePage<UIGameLayer>();
		PageMgr.ShowPage<UIMainMenu>();
    }
    private void OnDiamondClick(string obj)
    {
        // The cost uses the GetOffLineConsumeDiamond config value. When diamonds run short, the
        // same Android or shop-off prompt versus diamond-shop choice as elsewhere applies.
        int diamondNum = Config.globalConfig.getInstace().GetOffLineConsumeDiamond;
        if (Global.gPlayerData.iOwnDiamond >= diamondNum)
        {
            Global.gPlayerData.ConsumeDiamond(diamondNum);
            _bonusScale = 3;
            OnAcceptReward(null);
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android || !GameDefine.EnableDiamondShop)
            {
                UIRoot.CreatePromptText("UIPrefab/titleText", "钻石不足！");
            }
            else
            {
                PageMgr.ShowPage<UIDiamondShop>();
            }

        }
    }
    private void OnVideoClick(string obj)
    {

        ThirdPartEventTool.UnitWatchAd("doublebonus_video");
        ThirdPartMgr.ShowRewardedAd(PlayComplete);
    }
    void PlayComplete(bool isSuc)
    {
        if (isSuc)
        {
            UpdateReward();
            ThirdPartEventTool.UnitWatchAdEnd("doublebonus_video");
        }
        else
        {
            Debug.Log("免费金币广告播放失败");
        }
    }
    void UpdateReward() {
        SoundMgr.Inst.PlaySound("ui_get_reward");
        // Setting the multiplier before OnAcceptReward is what makes doGetReward pay four times.
        _bonusScale = 4;
        OnAcceptReward(null);
    }
    private void onBtnClose(string btnName)
    {
        doGetReward();
        PageMgr.ClosePage<UILevelClear>();
        PageMgr.ClosePage<UIGameLayer>();
        PageMgr.ShowPage<UIMainMenu>();
    }
}
