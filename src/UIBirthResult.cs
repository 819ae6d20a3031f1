/*
 * Shows a random child of the type passed as page data and lets the player accept or reselect it.
 * Awake binds the buttons and starts an endless linear spin of the background light, one turn
 * every 5 seconds. Refresh draws the child. Close and accept both close this page and UIBirthLayer
 * and then add the child; reselect closes only this page and asks UIBirthLayer, through the shared
 * hook, for a new question.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIBirthResult : UIPage
{
    #region private members
    private Image _imgBgLight;
    private Image _imgHead;
    private Config.childCell _child;
    #endregion
    #region public api
    public UIBirthResult()
        : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIBirthResult";
    }
    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
        var tweener = _imgBgLight.transform.DOLocalRotate(new Vector3(0, 0, 360), 5.0f, RotateMode.FastBeyond360)
                        .SetEase(Ease.Linear)
                        .SetLoops(-1);
        tweener.Play();
    }
    #endregion
    #region internal api
    private void registerCompents()
    {
        RegistBtnAndClick("btn_close", OnBtnClose);
        RegistBtnAndClick("img_bottom_bg/btn_accept_child", OnBtnAcceptChild);
        RegistBtnAndClick("img_bottom_bg/btn_reselect_child", OnBtnReselectChild);

        _imgBgLight = RegistCompent<Image>("img_bg_light");
        _imgHead = RegistCompent<Image>("img_child_head");
    }
    public override void Active()
    {
        base.Active();
    }
    public override void Refresh()
    {
        base.Refresh();
        updateChildInfo();
    }
    private void updateChildInfo()
    {
        // m_data must hold a ChildType, as UIBirthLayer passes to ShowPage; unboxing any other
        // type throws.
        ChildType type = (ChildType)m_data;
        Config.childCell info = BirthUtils.getRandomChild(type);
        _child = info;
        if (null != info)
        {
            _imgHead.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/judge/baby/baby_" + info.img);
        }
    }
    private void doAcceptChild()
    {
        Config.childCell info = _child;
        if (null != info)
        {
            int childid = BirthUtils.getChildIdByData(info);
            Global.gPlayerData.addChild(childid);
            BirthUtils.setCurBirthId(-1);
        }
        // These refresh events fire even when no child was drawn.
        GameEvents.uiEvent.updateChildList.Invoke();
        GameEvents.uiEvent.updateMainMenuBtnStates.Invoke();
    }
    #endregion
    #region UI events
    private void OnBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIBirthResult>();
        PageMgr.ClosePage<UIBirthLayer>();
        // Closing counts as accepting and runs the same steps as the accept button.
        doAcceptChild();
    }
    private void OnBtnAcceptChild(string btnName)
    {
        PageMgr.ClosePage<UIBirthResult>();
        PageMgr.ClosePage<UIBirthLayer>();
        doAcceptChild();
    }
    private void OnBtnReselectChild(string btnName)
    {
        PageMgr.ClosePage<UIBirthResult>();
        // This calls UIBirthLayer's handler directly, so that page must have been awakened for the
        // hook to be set.
        GameEvents.uiEvent.updateBirthQuestion();
    }
    #endregion
}
