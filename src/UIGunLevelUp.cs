/*
 * A pop-up that upgrades one gun by upLv levels, paid for by a rewarded ad or by diamonds. Refresh
 * reads the page data, shows the current and upgraded gun side by side, and shows or hides the
 * diamond button. Both payment paths end in UpdateReward, which applies the upgrade to the stored
 * GunItem and closes the page. item and upLv are set only in RefreshUI, so Refresh must run with
 * page data before any button can do its work.
 */
using Config;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGunLevelUp : UIPage
{
	public UIGunLevelUp() : base(UIType.PopUp, UIMode.DoTween, UICollider.None)
	{
		uiPath = "UIPrefab/Uigunlevelup";
		this.topmode = UITopMode.AddTop;
	}
	Button _btnClose;
	Button _btnVideo;
	Button _btnDiamond;

	Image _curImage;
	Image _UpLevelImage;
	Text _DiamondText;
	Text _gunText;
	Text _gunhighText;

	Text _gunlv1;
	Text _gunlv2;

	/// <summary>
	/// Both fields are filled from m_data in RefreshUI and read by UpdateReward.
	/// </summary>
	GunItem item;
	int upLv;
	public override void Awake(GameObject go)
	{
		base.Awake(go);
		registerCompents();
	}


	void registerCompents()
	{
		_btnClose = RegistBtnAndClick("Image/closebutton", onBtnClose);
		_btnVideo = RegistBtnAndClick("Image/buttons/videobutton", onBtnVideo);
		_btnDiamond = RegistBtnAndClick("Image/buttons/diamondbutton", onBtnDiamond);


		_curImage = this.RegistCompent<Image>("Image/gunbg/gun");
		_UpLevelImage = this.RegistCompent<Image>("Image/gunhighbg/gunhigh");
		_gunText = this.RegistCompent<Text>("Image/gunbg/gunname");
		_gunlv1 = this.RegistCompent<Text>("Image/gunbg/gunlv");
		_gunhighText = this.RegistCompent<Text>("Image/gunhighbg/gunhighname");
		_gunlv2 = this.RegistCompent<Text>("Image/gunhighbg/gunlv");
		_DiamondText = this.RegistCompent<Text>("Image/buttons/diamondbutton/Text");



	}
	void onBtnClose(string obj)
	{
		PageMgr.ClosePage<UIGunLevelUp>();
	}


	void onBtnVideo(string obj)
	{
		ThirdPartEventTool.UnitWatchAd("freeupgrade_video");
		ThirdPartMgr.ShowRewardedAd(PlayComplete);


	}
	/// <summary>
	/// Rewarded-ad callback: the upgrade is applied only when the ad succeeds. On failure the code
	/// only logs, and the page stays open so the player can try again.
	/// </summary>
	void PlayComplete(bool isSuc)
	{
		if (isSuc)
		{
			ThirdPartEventTool.UnitWatchAdEnd("freeupgrade_video");
			UpdateReward();

		}
		else
		{
			Debug.Log("枪升级广告播放失败");
		}
	}
	void UpdateReward()
	{
		// Upgrade first, then close; closing goes through the same handler as the close button.
		item.upgradeGuns(upLv);
		onBtnClose(null);
	}
	void onBtnDiamond(string obj)
	{
		Debug.Log("onBtnDiamond");
		// The cost comes from config, and the same value is shown on the button by InitUI.
		int diamondNum = globalConfig.getInstace().FreeUpGradeGunDiamond;
		if (Global.gPlayerData.iOwnDiamond >= diamondNum)
		{
			Global.gPlayerData.ConsumeDiamond(diamondNum);
			UpdateReward();

		}
		else
		{
			// Without enough diamonds, Android builds or builds with the diamond shop off get a
			// prompt text; other builds open UIDiamondShop instead.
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
	void RefreshUI()
	{
		// m_data must be a List<object> holding a boxed int upLv at index 0 and the GunItem at
		// index 1. Any other shape makes these casts throw.
		List<object> list = m_data as List<object>;
		upLv = (int)list[0];
		item = (GunItem)list[1];

		gunCell gun1 = gunConfig.getInstace().getCell(item.GunId);
		// The sprite number is the config key of the gun's cell, parsed as an int, and not GunId
		// itself.
		string keyStr1 = CSUtils.getFirstIdWithValue<string, gunCell>(gunConfig.getInstace().AllData, gun1);

		// {1:D2} pads to two digits. For example, key "3" with upLv 2 gives "UIAtlas/man/03" for
		// the current gun and "UIAtlas/man/05" for the upgraded one.
		string spriteName = string.Format("{0:S}{1:D2}", "UIAtlas/man/", int.Parse(keyStr1));
		string spriteName1 = string.Format("{0:S}{1:D2}", "UIAtlas/man/", int.Parse(keyStr1) + upLv);
		_curImage.sprite = Game.ResourceMgr.LoadSprite(spriteName);
		_UpLevelImage.sprite = Game.ResourceMgr.LoadSprite(spriteName1);

		_curImage.SetNativeSize();
		_UpLevelImage.SetNativeSize();
		Global.SetText(_gunText, gunConfig.getInstace().getCell(item.GunId).name);
		// The target gun is looked up as GunId + upLv, so ids are treated as consecutive levels.
		// For example, GunId 4 with upLv 1 shows "Lv4" and "Lv5".
		Global.SetText(_gunhighText, gunConfig.getInstace().getCell(item.GunId + upLv).name);
		_gunlv1.text = "Lv" + item.GunId;
		_gunlv2.text = "Lv" + (item.GunId + upLv);


	}
	public override void Refresh()
	{


		base.Refresh();
		RefreshUI();
		InitUI();
	}
	private void InitUI()
	{
		int diamondNum = globalConfig.getInstace().FreeUpGradeGunDiamond;
		// The diamond button's visibility follows JudgeDiamondIsFull for the configured cost.
		bool ifShowDiamondBtn = Global.gPlayerData.JudgeDiamondIsFull(diamondNum);
		_btnDiamond.gameObject.SetActive(ifShowDiamondBtn);
		_DiamondText.text = diamondNum + "";

	}
	public override void Active()
	{
		base.Active();
	}
	public override void Hide()
	{
		base.Hide();
	}

}
