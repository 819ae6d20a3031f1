/*
 * Fixed diamond-shop page: on Awake it wires the close button and sets up a vertical scroll list
 * of DiamondShopItem rows sized from the shop manager's list count. Each Refresh refreshes that
 * list, and the close button shuts this page together with UIMask.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIDiamondShop : UIPage {
    Button m_CloseBtn;
    VerticalScrollMove _UiList;


    #region 生命周期

    public UIDiamondShop() : base(UIType.Fixed, UIMode.DoTween, UICollider.None) {
        uiPath = "UIPrefab/UIDiamondShop";
        topmode = UITopMode.AddTop;
    }

    public override void Awake(GameObject go) {
        base.Awake(go);

        #region 组件

        m_CloseBtn = RegistBtnAndClick("Image/CloseBtn", OnCloseBtn);

        _UiList = RegistCompent<VerticalScrollMove>("Image/ScrollView");
        // The item count is read here, once at Awake, and only this number is handed to
        // InitListData.
        int dataCount = UIDiamondShopMgr.GetInstance().GetShopList().Count;
        _UiList.InitListData<DiamondShopItem>(dataCount);
        #endregion
    }

    void OnCloseBtn(string obj) {
        PageMgr.ClosePage<UIDiamondShop>();
        // UIMask is closed along with the shop, so closing through this button takes down both
        // pages.
        PageMgr.ClosePage<UIMask>();
    }

    public override void Refresh() {
        base.Refresh();
        // _UiList is only assigned in Awake, so the check covers a Refresh before the page has
        // woken.
        if (_UiList != null) {
            _UiList.Refresh();
        }
    }
    public override void Active() {
        base.Active();
    }

    public override void Hide() {
        base.Hide();
    }
    #endregion
}
