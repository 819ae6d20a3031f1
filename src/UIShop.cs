/*
 * A two-tab shop page. One scroll list holds ShopItem rows sized by the gun config, and the other
 * holds CoinItem rows sized by the equipment config. Clicking a tab moves the selector, shows that
 * tab's list and refreshes it. The chosen tab is kept in a static field so the page reopens on it.
 * A coin purchase raises RefreshCoinShop, which this page subscribes to so it can redraw the coin
 * list.
 */
using UnityEngine;
using UnityEngine.UI;

public enum ShopTabType
{
    GunsTab,
    OtherTab
}

public class UIShop : UIPage
{
    private Button _btnClose;

    /// <summary>
    /// Static, so the last tab survives closing and reopening the page and is shared by every
    /// UIShop instance.
    /// </summary>
    public static ShopTabType m_ShopTabType = ShopTabType.GunsTab;

    // 枪,装备Tab
    private Image m_Tabbg;
    private Image m_TabSelector;
    private GameObject m_GunsScrollView;
    private GameObject m_OtherScrollView;
    private RectTransform currency;
    private GameObject objMoneyGroup;

    // 商品列表
    private VerticalScrollMove _GunsList;
    private VerticalScrollMove _OtherList;

    #region 经典UI框架自带函数

    public UIShop() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIShop";
        topmode = UITopMode.AddTop;
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
    }

    #endregion 经典UI框架自带函数

    #region 经典UI框架自带函数

    public override void Active()
    {
        base.Active();
        // 打开时显示上次选中的 Tab
        if (m_ShopTabType == ShopTabType.GunsTab)
        {
            onGunsTabClick(null);
        }
        else
        {
            onOtherTabClick(null);
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    #endregion 经典UI框架自带函数

    #region 注册控件

    private void registerCompents()
    {
        _btnClose = RegistBtnAndClick("btnClose", onBtnClose);

        _GunsList = RegistCompent<VerticalScrollMove>("GunsScrollView");
        //获取行数
        int GunRowNum = Config.gunConfig.getInstace().RowNum;
        // Each list gets one row per config row. CoinItem.updateItem hides any row past the length
        // of the token list.
        _GunsList.InitListData<ShopItem>(GunRowNum);

        _OtherList = RegistCompent<VerticalScrollMove>("OtherScrollView");
        int OtherRowNum = Config.EquipmentInfoConfig.getInstace().RowNum;
        _OtherList.InitListData<CoinItem>(OtherRowNum);

        m_Tabbg = RegistCompent<Image>("tabbg");
        m_TabSelector = RegistCompent<Image>("tabbg/SelectImg");
        RegistBtnAndClick("tabbg/GunsText", onGunsTabClick);
        RegistBtnAndClick("tabbg/OtherText", onOtherTabClick);
        m_GunsScrollView = _GunsList.gameObject;
        m_OtherScrollView = _OtherList.gameObject;

        Text content = RegistCompent<Text>("Text");
        Global.SetText(content, "shoptitle");

        // Subscribed once, when the page is first created, rather than each time it becomes
        // active.
        GameEvents.uiEvent.RefreshCoinShop += RefreshCoinListUI;
    }
    #endregion 注册控件

    #region 自定义函数

    /// <summary>
    /// 枪的TAb
    /// </summary>
    /// <param name="btnName"></param>
    private void onGunsTabClick(string btnName)
    {
        m_ShopTabType = ShopTabType.GunsTab;
        // The selector sits one selector width to the left for the guns tab and at zero for the
        // other tab. The two tab labels must therefore be one selector width apart.
        m_TabSelector.rectTransform.localPosition = new Vector3(-m_TabSelector.rectTransform.rect.width, 0, 0);
        m_GunsScrollView.SetActive(true);
        m_OtherScrollView.SetActive(false);

        // Only the visible list is redrawn here; Refresh redraws both lists.
        _GunsList.Refresh();
    }

    /// <summary>
    /// 装备与Tab
    /// </summary>
    /// <param name="btnName"></param>
    private void onOtherTabClick(string btnName)
    {
        m_ShopTabType = ShopTabType.OtherTab;
        m_TabSelector.rectTransform.localPosition = new Vector3(0, 0, 0);
        m_GunsScrollView.SetActive(false);
        m_OtherScrollView.SetActive(true);

        _OtherList.Refresh();
    }

    /// <summary>
    /// 刷新商城界面
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        _GunsList.Refresh();
        _OtherList.Refresh();
    }

    /// <summary>
    /// 刷新代币商店
    /// </summary>
    private void RefreshCoinListUI()
    {
        _OtherList.Refresh();
    }

    #endregion 自定义函数

    #region 按键

    #region 关闭

    private void onBtnClose(string btnName)
    {
        Debug.Log("onBtnClose");
        PageMgr.ClosePage<UIShop>();
    }

    #endregion 关闭

    #endregion 按键
}
