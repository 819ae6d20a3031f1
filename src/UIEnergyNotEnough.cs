/*
 * Popup for when the player's stamina (physical) has run out. Each Refresh shows the recovery
 * countdown and, while stamina is below GameDefine.MaxEnergyValue, starts a one-second repeating
 * timer named "NotEnoughRecoverEnergy" that keeps the countdown current. The page closes itself
 * once stamina rises above zero, when the close button is pressed, or after a completed rewarded
 * ad grants GameDefine.AddEnergyOnce stamina. Hide destroys the named timer.
 */
using UnityEngine;
using UnityEngine.UI;

using Game;

/// <summary>
/// Ui体力不足.
/// </summary>
public class UIEnergyNotEnough : UIPage {
    private Button _btnClose;
    /// <summary>
    /// 获取体力广告.
    /// </summary>
    private Button _btnGetEnergy;
    /// <summary>
    /// 体力恢复倒计时.
    /// </summary>
    private Text _txtEnergyCd;

    #region
    public UIEnergyNotEnough() : base(UIType.Fixed, UIMode.DoTween, UICollider.None) {
        uiPath = "UIPrefab/UIEnergyNotEnough";
    }

    public override void Awake(GameObject go) {
        base.Awake(go);
        registerCompents();
    }

    void registerCompents() {
        _btnClose = RegistBtnAndClick("img_bgframe/closebutton", onBtnClose);
        _btnGetEnergy = RegistBtnAndClick("img_bgframe/btn_get_energy_ad", onBtnGetEnergyAd);
        _txtEnergyCd = RegistCompent<Text>("img_bgframe/text_recover_cd");
    }

    public override void Refresh()
    {
        base.Refresh();

        updateEnergyValue();
    }

    public override void Active() {
        base.Active();
    }

    public override void Hide() {
        base.Hide();

        // The timer is found by name, so it can be stopped both here and from updateEnergyCdTime
        // without keeping a handle.
        TimerMgr.Instance.Destroy("NotEnoughRecoverEnergy");
    }

    #endregion
    void updateEnergyValue() {
        // The countdown is drawn once right away, so the text is set before the first timer tick a
        // second later.
        updateEnergyCdTime();
        if (Global.gPlayerData.physical < GameDefine.MaxEnergyValue) {
            TimerMgr.Instance.AddTimerRepeat("NotEnoughRecoverEnergy", 1, updateEnergyCdTime);
        }
    }

    void updateEnergyCdTime() {
        // The value from physicalUpdate is treated as seconds and formatted for display by
        // ChageSecondsToMinutes.
        int remainSeconds = Global.gPlayerData.physicalUpdate();
        _txtEnergyCd.text = CSUtils.ChageSecondsToMinutes(remainSeconds);
        // As soon as any stamina is available the timer is stopped and the popup closes, so a
        // recovery during the countdown dismisses it.
        if (Global.gPlayerData.physical > 0) {
            TimerMgr.Instance.Destroy("NotEnoughRecoverEnergy");
            PageMgr.ClosePage<UIEnergyNotEnough>();
        }
    }

    void onBtnClose(string btnName) {
        PageMgr.ClosePage<UIEnergyNotEnough>();
    }

    void onBtnGetEnergyAd(string btnName) {
        Debug.Log("onBtnGetEnergyAd");
        ThirdPartEventTool.UnitWatchAd("freestamina_video");
        ThirdPartMgr.ShowRewardedAd(PlayComplete);
    }

    /// <summary>
    /// Stamina is granted and the ad-end event sent only on success; a failed ad just logs and
    /// leaves the popup open.
    /// </summary>
    private void PlayComplete(bool isSuc) {
        if (isSuc) {
            UpdateReward();
            ThirdPartEventTool.UnitWatchAdEnd("freestamina_video");
        }
        else {
            Debug.Log($"获得体力广告播放失败");
        }
    }

    void UpdateReward() {
        Global.gPlayerData.addPhysical(GameDefine.AddEnergyOnce);
        // The RefreshPhysicalText delegate may be unassigned, so it is checked before the stamina
        // display is refreshed.
        if (GameEvents.uiEvent.RefreshPhysicalText != null) {
            GameEvents.uiEvent.RefreshPhysicalText();
        }
        PageMgr.ClosePage<UIEnergyNotEnough>();
    }
}
