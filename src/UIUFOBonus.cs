/*
 * Popup for the UFO reward: Refresh shows the amount GameDefine.UFODiamond, and the get button
 * adds that many diamonds, plays a sound and closes the page.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 点中飞碟后的弹窗: 领取 GameDefine.UFODiamond 个钻石。
/// </summary>
public class UIUFOBonus : UIPage
{
    Button _btnGet;
    Text _NumText;

    public UIUFOBonus() : base(UIType.PopUp, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIUFOBonus";
        topmode = UITopMode.AddTop;
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        _btnGet = RegistBtnAndClick("Image/getbutton", onBtnGet);
        _NumText = RegistCompent<Text>("Image/num");
        Global.SetText(RegistCompent<Text>("Image/getbutton/Text"), "Three_Get");
    }

    public override void Refresh()
    {
        base.Refresh();
        _NumText.text = "+" + GameDefine.UFODiamond;
    }

    void onBtnGet(string obj)
    {
        // Display and payout both read GameDefine.UFODiamond, so they cannot disagree.
        Global.gPlayerData.ChangeDiamond(GameDefine.UFODiamond);
        SoundMgr.Inst.PlaySound("ui_get_reward");
        PageMgr.ClosePage<UIUFOBonus>();
    }
}
