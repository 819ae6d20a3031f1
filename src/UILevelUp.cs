/*
 * Shows a popup for the player's highest unlocked gun (Global.gPlayerData.iMaxLockedGunId),
 * filling its image, name, level and a money-and-diamond bonus from that gun's config cell. Awake
 * binds the widgets and then fills them, and Refresh fills them again so a reopened page shows the
 * current gun. A successful rewarded ad grants the same bonus and closes the page, while the close
 * button or the background closes it with no reward.
 */
using Config;
using UnityEngine;
using UnityEngine.UI;

public class UILevelUp : UIPage
{
    private Button _btnClose;
    private Button m_VideoButton;
    private Image m_GunImage;
    private Text m_GunNameText;
    private Text m_MoneyText;
    private Text m_DiamondText;
    private Text m_GunlvText;

    private GameObject CurShow3DGuns;
    private GameObject effectNodeLvUp;

    /// <summary>
    /// Set by InitUI to the config key whose cell is the current gun; nothing else in this class
    /// reads it.
    /// </summary>
    private string m_manId = string.Empty;

    public UILevelUp() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UiLevelup";
        topmode = UITopMode.AddTop;
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);

        registerCompents();
        InitUI();
    }
    private void InitUI()
    {
        // The cell is found by the max unlocked gun id, and the reverse lookup then finds the key
        // in AllData that maps to that same cell. That key is parsed as an int and padded to two
        // digits to name the sprite, so key "7" gives "UIAtlas/man/07". int.Parse throws if the
        // key is not numeric.
        gunCell data = gunConfig.getInstace().getCell(Global.gPlayerData.iMaxLockedGunId);
        string targetManId = CSUtils.getFirstIdWithValue<string, Config.gunCell>(Config.gunConfig.getInstace().AllData, data);
        string strSpriteBgName = string.Format("{0:S}{1:D2}", "UIAtlas/man/", (int.Parse(targetManId)));
        m_GunImage.sprite = Game.ResourceMgr.LoadSprite(strSpriteBgName);
        m_GunImage.SetNativeSize();
        // Uses the same getMoneydata(sharebonus, sharebonusunit) conversion as UpdateReward, so
        // the shown amount matches the amount granted.
        m_MoneyText.text = "+" + PowerUpMgr.getMoneydata(data.sharebonus, data.sharebonusunit).getShowLabel();
        m_DiamondText.text = "+" + data.sharebonus02;
        Global.SetText(m_GunNameText, data.name);
        m_GunlvText.text = "LV " + Global.gPlayerData.iMaxLockedGunId;

        m_manId = targetManId;

    }
    private void registerCompents()
    {
        _btnClose = RegistBtnAndClick("Image/closebutton", onBtnClose, true);
        m_VideoButton = RegistBtnAndClick("Image/buttons/videobutton", onBtnVideo, true);
        m_GunNameText = RegistCompent<Text>("Image/gunname");
        m_MoneyText = RegistCompent<Text>("Image/bonusbase/money/Text");
        m_DiamondText = RegistCompent<Text>("Image/bonusbase/diamond/Text");
        m_GunImage = RegistCompent<Image>("Image/gun");
        m_GunlvText = RegistCompent<Text>("Image/gunlv");
        // Fetched directly with transform.Find, so .gameObject throws if the path is missing from
        // the prefab.
        effectNodeLvUp = transform.Find("Image/effectNode").gameObject;
        // The background "shaderbase" also closes the page through the same handler.
        RegistBtnAndClick("shaderbase", onBtnClose, true);
    }
    public override void Refresh()
    {
        base.Refresh();
        InitUI();
    }
    public override void Active()
    {
        base.Active();
        SoundMgr.Inst.PlaySound("unlock_gun");
    }
    public override void Hide()
    {
        base.Hide();
    }

    private void onBtnVideo(string obj)
    {
        ThirdPartEventTool.UnitWatchAd("getlevel_video");
        // PlayComplete runs when the ad finishes and applies the reward only on success.
        ThirdPartMgr.ShowRewardedAd(PlayComplete);
    }
    private void PlayComplete(bool isSuc)
    {
        if (isSuc)
        {
            // The reward is applied before the page closes. On failure the page stays open and
            // only a log line is written.
            UpdateReward();
            ThirdPartEventTool.UnitWatchAdEnd("getlevel_video");
            PageMgr.ClosePage<UILevelUp>();
        }
        else
        {
            Debug.Log("获得新枪广告播放失败");
        }
    }

    private void UpdateReward()
    {
        // The bonus is looked up again from the current max gun id rather than from m_manId.
        gunCell gdata = gunConfig.getInstace().getCell(Global.gPlayerData.iMaxLockedGunId);
        MoneyData addMoneyData = PowerUpMgr.getMoneydata(gdata.sharebonus, gdata.sharebonusunit);
        // The total before the addition is passed to RefreshOwnMoneyText together with the added
        // amount, so listeners receive both the old value and the change.
        MoneyData oldMoneyData = Global.gPlayerData.nOwnMoney;
        Global.gPlayerData.nOwnMoney += addMoneyData;
        Global.gPlayerData.iOwnDiamond += gdata.sharebonus02;
        GameEvents.uiEvent.RefreshOwnMoneyText(oldMoneyData, addMoneyData, true);
        GameEvents.uiEvent.RefreshDiamondText(Global.gPlayerData.iOwnDiamond.ToString());
    }

    private void onBtnClose(string obj)
    {
        PageMgr.ClosePage<UILevelUp>();
    }
}
