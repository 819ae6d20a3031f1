/*
 * A fixed page listing every house row from houseConfig in a vertical scroll list. Awake sizes the
 * list once from the config row count. Each row is a recycled HouseItem that updateItem fills by
 * index, marking it unlocked when the player's passed stage reaches the house's level. Refresh
 * only redraws the existing rows.
 */
using UnityEngine;
using UnityEngine.UI;

using Config;

public class HouseItem: ItemCell
{
    private Image _houseIcon;
    private Text _textId;
    private Text _textName;
    private Text _textDesc;
    /// <summary>
    /// The prefab's text colour is saved so the locked state can restore it after a recycled row
    /// was tinted green.
    /// </summary>
    private Color _originColor;

    public override void Init(GameObject go)
    {
        base.Init(go);

        _houseIcon = transform.Find("Icon").GetComponent<Image>();
        _textId = transform.Find("text_Id").GetComponent<Text>();
        _textName = transform.Find("text_name").GetComponent<Text>();
        _textDesc = transform.Find("txt_desc").GetComponent<Text>();
        _originColor = _textDesc.color;
    }

    public override void updateItem(int index)
    {
        base.updateItem(index);
        // Rows are zero-based but config keys are one-based strings with no padding: index 0 looks
        // up "1", index 9 looks up "10".
        string houseId = string.Format("{0:D}", index + 1);
        houseCell cell = Config.houseConfig.getInstace().getCell(houseId);
        // When no cell is found, the row keeps whatever it showed before.
        if (cell != null)
        {
            _textId.text = houseId;
            _textName.text = cell.housename;

            // A house with level 5 counts as unlocked once iPassStage is 5 or more.
            if (Global.gPlayerData.iPassStage >= cell.level)
            {
                _textDesc.text = "已解锁";
                _textDesc.color = new Color(71 / 255f, 170 / 255f, 57 / 255f, 1);
            }
            else
            {
                // The level is padded to two digits, so level 7 reads "完成07关解锁".
                _textDesc.text = string.Format("{0:S}{1:D2}{2:S}", "完成", cell.level, "关解锁");
                _textDesc.color = _originColor;
            }
        }
    }
}

public class UIHouse : UIPage
{
    private Button _btnClose;

    private GameObject m_scrollView;
    private GameObject objMoneyGroup;

    private VerticalScrollMove _housesList;

    public UIHouse() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIHouse";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();

        int houseNum = houseConfig.getInstace().RowNum;

        // The list length is fixed here in Awake, so rows added to the config later are not picked
        // up by Refresh.
        _housesList.InitListData<HouseItem>(houseNum);
    }

    void registerCompents()
    {
        _btnClose = RegistBtnAndClick("btnClose", onBtnClose);
        _housesList = this.RegistCompent<VerticalScrollMove>("scrollView");
        m_scrollView = _housesList.gameObject;
    }


    public override void Refresh()
    {
        base.Refresh();
        _housesList.Refresh();
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();
    }

    void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIHouse>();
    }
}
