/*
 * Shows the offline earnings passed in as page data and pays them out in one of three ways. Every
 * exit goes through onBtnClose, which credits the base amount once and closes the page. The video
 * path therefore pays 2x plus 1x and the diamond path 3x plus 1x, so a base of 100 adds 400 coins
 * in total through diamonds. Hiding the page stamps LastOffLineTime.
 */
using System;
using Game;
using UnityEngine;
using UnityEngine.UI;

public class UIOffline : UIPage
{
    Button _btnClose;
    Button _btnVideo;
    Button _btnDiamond;
    Text _NumText;
    Text m_ConsumeDiamondText;
    
    /// <summary>
    /// The base offline reward, set in Refresh from m_data; it keeps its previous value when m_data
    /// is null.
    /// </summary>
    MoneyData m_curMoneyData;

    public UIOffline() :base(UIType.Fixed, UIMode.DoNothing, UICollider.None){
		uiPath = "UIPrefab/UIOffline";
	}
    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
        InitUI();
    }

    void registerCompents()
    {
        _btnClose = RegistBtnAndClick("Image/closebutton", onBtnClose);
        _btnVideo = RegistBtnAndClick("Image/buttons/videobutton", onBtnVideo);
        _btnDiamond = RegistBtnAndClick("Image/buttons/diamondbutton", onBtnDiamond);
        _NumText = RegistCompent<Text>("Image/num");
        m_ConsumeDiamondText = RegistCompent<Text>("Image/buttons/diamondbutton/Text");
    }

    void InitUI()
    {
        // Only the cost label is set here; onBtnDiamond reads the cost from config again.
        int ConsumeDiamond = Config.globalConfig.getInstace().GetOffLineConsumeDiamond;
        bool isFull = Global.gPlayerData.JudgeDiamondIsFull(ConsumeDiamond);
        m_ConsumeDiamondText.text = ConsumeDiamond.ToString();
    }

    void onBtnDiamond(string obj)
    {
        int curDiamond = Global.gPlayerData.iOwnDiamond;
        int ConsumeDiamond = Config.globalConfig.getInstace().GetOffLineConsumeDiamond;
        // Diamonds are consumed before coins are credited. When they fall short, Android or a
        // disabled diamond shop shows a prompt, other platforms open the diamond shop page, and
        // this page stays open.
        if (Global.gPlayerData.iOwnDiamond >= ConsumeDiamond)
        {
            Global.gPlayerData.ConsumeDiamond(ConsumeDiamond);
            MoneyData oldMoney = Global.gPlayerData.nOwnMoney;
            Global.gPlayerData.nOwnMoney += m_curMoneyData * 3f;
            GameEvents.uiEvent.RefreshOwnMoneyText(oldMoney, m_curMoneyData * 3f, true);
            SoundMgr.Inst.PlaySound("ui_get_reward");
            // onBtnClose ignores its argument, and it adds the base amount on top of the triple.
            onBtnClose(null);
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

    void onBtnVideo(string obj)
    {
        ThirdPartEventTool.UnitWatchAd("offline_video");
        ThirdPartMgr.ShowRewardedAd((isSuc) => {
            PlayComplete(isSuc);
        });
    }

    void PlayComplete(bool isSuc)
    {
        if (isSuc)
        {
            // The reward is paid before the end event is logged; on failure nothing is credited
            // and the page stays open.
            UpdateReward();
            ThirdPartEventTool.UnitWatchAdEnd("offline_video");
        }
        else
        {
            Debug.Log("免费金币广告播放失败");
        }
    }

    /// <summary>
    /// 看视频加金币
    /// </summary>
    void UpdateReward()
    {
        MoneyData oldMoney = Global.gPlayerData.nOwnMoney;
        Global.gPlayerData.nOwnMoney += m_curMoneyData * 2f;
        SoundMgr.Inst.PlaySound("ui_get_reward");
        GameEvents.uiEvent.RefreshOwnMoneyText(oldMoney, m_curMoneyData * 2f, true);
        onBtnClose(null);
    }

    void onBtnClose(string obj)
    {
        MoneyData oldMoney = Global.gPlayerData.nOwnMoney;
        Global.gPlayerData.nOwnMoney += m_curMoneyData;
        GameEvents.uiEvent.RefreshOwnMoneyText(oldMoney, m_curMoneyData, true);
        SoundMgr.Inst.PlaySound("ui_get_reward");
        PageMgr.ClosePage<UIOffline>();
    }

    public override void Refresh()
    {
        base.Refresh();
        if (m_data != null)
        {
            m_curMoneyData = (MoneyData)m_data;
            _NumText.text = "+" + m_curMoneyData.getShowLabel();
        }
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();
        // DateTime.Now.Ticks is local time in 100-nanosecond units; it is written on every hide,
        // including the close that follows a payout.
        Global.gPlayerData.LastOffLineTime = System.DateTime.Now.Ticks;
    }
}
