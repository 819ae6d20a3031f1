/*
 * Shows the list of official positions in a vertical scroll list. It builds one OfficerItem row
 * for each config row and refreshes the list every time the page is refreshed. The close button
 * only closes this page.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class UIOfficer : UIPage
{
    Button _btnClose;
    GameObject m_scrollView;
    VerticalScrollMove _officerList;
    public UIOfficer() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIOfficer";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
    }

    void registerCompents()
    {
        _btnClose = RegistBtnAndClick("btnClose", onBtnClose);
        _officerList = RegistCompent<VerticalScrollMove>("scrollView");

        // The row count comes from the position config, so the list has exactly as many rows as
        // there are configured positions.
        int rowNum = Config.positionConfig.getInstace().RowNum;
        _officerList.InitListData<OfficerItem>(rowNum);
        m_scrollView = _officerList.gameObject;
    }

    public override void Refresh()
    {
        base.Refresh();
        _officerList.Refresh();
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();
    }

    #region button actions

    void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIOfficer>();
    }

    #endregion
}
