/*
 * Shows the wife chosen on the marriage screen, taken from the page data as a wifeCell, with a
 * spinning light behind her. Closing and accepting both close this page and the marriage screen
 * and then record the wife. Reselecting closes only this page and fires the event that resets the
 * marriage screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Config;
using DG.Tweening;

public class UIMarryResult : UIPage
{
    private Image _imgBgLight = null;
    private Image _imgWife = null;
    private Text _textName = null;

    public UIMarryResult() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIMarryResult";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        this.registerCompents();
        // The light turns a full 360 degrees every 5 seconds at constant speed and loops forever.
        var anim = this._imgBgLight.transform.DOLocalRotate(new Vector3(0, 0, 360), 5f, RotateMode.FastBeyond360)
            .SetEase(Ease.Linear).SetLoops(-1);
        anim.Play();
    }

    private void registerCompents()
    {
        RegistBtnAndClick("btn_close", OnBtnClose);
        RegistBtnAndClick("img_bottom_bg/btn_accept_wife", OnBtnAcceptWife);
        RegistBtnAndClick("img_bottom_bg/btn_reselect_wife", OnBtnReselectWife);
        this._imgBgLight = this.RegistCompent<Image>("img_bg_light");
        this._imgWife = this.RegistCompent<Image>("img_wife");
        this._textName = this.RegistCompent<Text>("img_name_bg/text_name");
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Refresh()
    {
        base.Refresh();
        // The wife is read again on every Refresh, so each time the page is shown it reflects the
        // data passed to it.
        updateWifeInfo();
    }

    private void updateWifeInfo()
    {
        var factData = (wifeCell)this.m_data;
        this._textName.text = factData.name;
        this._imgWife.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/woman/" + factData.img);
        this._imgWife.SetNativeSize();
    }

    private void doAcceptWife()
    {
        var curWifeData = (wifeCell)this.m_data;
        var wifeId = MarryUtils.getWifeIdByData(curWifeData);
        // 有了新的娇妻如何计算数据
        Global.gPlayerData.addWife(wifeId);
        // 设置当前的卡蛋是重置的
        MarryUtils.setCurMarryId(-1);
        GameEvents.uiEvent.updateMarryWifeList();
        GameEvents.uiEvent.updateMainMenuBtnStates();
    }

    // ==========================================
    // buttons actions
    // ==========================================
    private void OnBtnClose(string btnName)
    {
        // The close button does the same as accept, so closing also keeps the shown wife.
        PageMgr.ClosePage<UIMarryResult>();
        PageMgr.ClosePage<UIMarryLayer>();
        this.doAcceptWife();
    }

    private void OnBtnAcceptWife(string btnName)
    {
        // 界面跳转
        // 数据存储
        PageMgr.ClosePage<UIMarryResult>();
        PageMgr.ClosePage<UIMarryLayer>();
        this.doAcceptWife();
    }

    private void OnBtnReselectWife(string btnName)
    {
        PageMgr.ClosePage<UIMarryResult>();
        // 原来的页面不关闭，进行重置
        GameEvents.uiEvent.reselectWife();
    }
}
