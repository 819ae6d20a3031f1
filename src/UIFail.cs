/*
 * Level-failure page: Refresh picks its message from m_data, where true selects the
 * "Need_More_Damage" text and null or false the "Out_Of_Ammo" text, and Active plays the "lose"
 * sound. The revive button closes the page only after a completed rewarded ad. Both back buttons
 * close this page and UIGameLayer, show UIMainMenu and clear the current gun scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIFail :UIPage
{
    Button ReviveBtn;
    Button BackBtn;
    Button BacksBtn;
    Text OutOfAmmoText;
    bool isBossFail;

    #region 生命周期
    public UIFail() : base(UIType.Fixed, UIMode.DoTween, UICollider.None) {

        uiPath = "UIPrefab/UIFail";
    }

    public override void Awake(GameObject go) {
        base.Awake(go);
        ReviveBtn = RegistBtnAndClick("ReviveBtn", OnReviveClick);
        BackBtn = RegistBtnAndClick("BackBtn", OnBackClick);
        BacksBtn = RegistBtnAndClick("BacksBtn", OnBackClick);
        OutOfAmmoText = RegistCompent<Text>("OutOfAmmo");
    }
    public override void Refresh() {
        base.Refresh();
        if (m_data != null) {
            // m_data carries a boolean flag; the early return keeps the out-of-ammo text from
            // overwriting the boss message.
            isBossFail = (bool)m_data;
            if (isBossFail) {
                Global.SetText(OutOfAmmoText, "Need_More_Damage");
                return;
            }
        }
        Global.SetText(OutOfAmmoText, "Out_Of_Ammo");
    }
    private void OnReviveClick(string btnName)
    {
        ThirdPartEventTool.UnitWatchAd("Revive");
        ThirdPartMgr.ShowRewardedAd(PlayComplete);
    }

    /// <summary>
    /// Nothing happens when the ad fails, so the page stays open with its buttons.
    /// </summary>
    private void PlayComplete(bool isSuc)
    {
        if (isSuc)
        {
            ThirdPartEventTool.UnitWatchAdEnd("Revive");
            PageMgr.ClosePage<UIFail>();
        }
    }

    private void OnBackClick(string btnName) {
        PageMgr.ClosePage<UIFail>();
        PageMgr.ClosePage<UIGameLayer>();
        PageMgr.ShowPage<UIMainMenu>();
        shootManger.Inst.ClearCurGunScene();
    }
    public override void Active()
    {
        base.Active();
        SoundMgr.Inst.PlaySound("lose");
    }

    #endregion
}
