/*
 * Shows one row of the token-coin shop list and handles buying it. Init looks up the row's child
 * widgets once and wires the buy button. The list then calls updateItem with a row index, which
 * reads the matching entry of TokenCoinMgr's list, fills in name, icon, percentage and price, and
 * shows one of the buy, activated and lock widgets according to the entry's state. A purchase
 * deducts coins, marks the entry Activated and hands it to TokenCoinMgr. It then raises the shop
 * and gun-button refresh events so the visible rows redraw.
 */
using Game;
using UnityEngine;
using UnityEngine.UI;

public class CoinItem : ItemCell
{
    private Image m_IconImage;

    private Text m_NameText;

    private Text m_DescText;

    private Text m_IconText;

    /// <summary>
    /// The Image on the buy button itself; updateItem turns it grey or white.
    /// </summary>
    private Image m_GetCoinImg;

    private Button m_BuyBtn;

    private Text m_BuyCostText;

    private GameObject m_BuyObj;

    private GameObject m_ActivatedObj;

    private GameObject m_LockObj;

    private bool isGet;

    private int index;

    /// <summary>
    /// The entry shown by this row. updateItem sets it, and OnBuyBtn uses it to price and update
    /// the bought entry.
    /// </summary>
    private TokenCoinData data;

    public override void Init(GameObject go)
    {
        base.Init(go);
        // Child paths are fixed by the row prefab. Find returns null for a missing child, and the
        // GetComponent call on it then throws.
        m_IconImage = transform.Find("gun1/gunicon").GetComponent<Image>();
        m_NameText = transform.Find("collectNameText").GetComponent<Text>();
        m_DescText = transform.Find("collectdescText").GetComponent<Text>();
        m_IconText = transform.Find("gun1/gunicon/Text").GetComponent<Text>();
        m_BuyBtn = transform.Find("BuyBtn").GetComponent<Button>();
        // The price label is the first Text found under the button.
        m_BuyCostText = m_BuyBtn.GetComponentInChildren<Text>();
        m_BuyObj = m_BuyBtn.gameObject;
        m_ActivatedObj = transform.Find("ActivatedBtn").gameObject;
        m_LockObj = transform.Find("LockBtn").gameObject;
        m_GetCoinImg = m_BuyBtn.GetComponent<Image>();

        m_BuyBtn.onClick.AddListener(delegate ()
        {
            OnBuyBtn();
        });
    }

    private void OnBuyBtn()
    {
        SoundMgr.Inst.PlaySound("button");
        // The price is passed through the money conversion before comparing. The button is only
        // greyed in updateItem when coins are short; this check decides the purchase. Dearer rows
        // pass int's range, so the price is read as a long.
        long price = long.Parse(PowerUpMgr.getMoneydata(data.cell.equip_price, data.cell.equip_price_unit).Value);
        if (Global.gPlayerData.iOwnCoin >= price)
        {
            // The balance is lowered before any event fires, so every listener reads the new
            // amount.
            Global.gPlayerData.iOwnCoin -= (int)price;
            // Activated makes the next updateItem show the activated widget for this row instead
            // of the buy button.
            data.tokenCoinState = TokenCoinState.Activated;

            GameEvents.uiEvent.RefreshOwnCoinText(Global.gPlayerData.iOwnCoin.ToString());
            // The entry is handed to TokenCoinMgr and its list re-initialised before
            // RefreshCoinShop fires, because that event redraws rows from m_TokenCoinDataList.
            TokenCoinMgr.getInstance().UpdateTokenCoinData(data);
            TokenCoinMgr.getInstance().InitTokenCoinList();
            // Both events are null-checked because they may have no subscribers; UIShop subscribes
            // to RefreshCoinShop.
            if (GameEvents.uiEvent.RefreshCoinShop != null)
            {
                GameEvents.uiEvent.RefreshCoinShop();
            }
            if (GameEvents.uiEvent.RefreshBuyGunBtn != null)
            {
                GameEvents.uiEvent.RefreshBuyGunBtn(PowerUpMgr.getMostCostEffectiveGun());
            }
        }
        else
        {
            // With too few coins, the click opens the coin exchange page instead.
            PageMgr.ShowPage<UICoinExchange>();
        }
    }

    public override void updateItem(int _index)
    {
        base.updateItem(index);
        index = _index;
        // The list can ask for more rows than there are entries. Surplus rows are hidden and keep
        // whatever data they last held.
        if (index >= TokenCoinMgr.getInstance().m_TokenCoinDataList.Count)
        {
            _go.SetActive(false);
            return;
        }

        data = TokenCoinMgr.getInstance().m_TokenCoinDataList[index];
        _go.SetActive(true);

        // Display values come from the equipment config cell keyed by the entry id. The price
        // comparisons read data.cell instead.
        Config.EquipmentInfoCell cell = Config.EquipmentInfoConfig.getInstace().getCell(data.id);
        Global.SetText(m_NameText, cell.equip_name);
        switch (data.tokenCoinType)
        {
            case TokenCoinType.Profit:
                // equip_value is a fraction: 0.25 gives "+25%", and Ceil turns 0.125 (12.5) into
                // "+13%".
                m_IconText.text = "+" + Mathf.Ceil(cell.equip_value * 100) + "%";
                m_IconImage.sprite = ResourceMgr.LoadSprite("UIAtlas/main/icon_Profit");
                break;
            case TokenCoinType.Discount:
                // Discount uses the same rounding, e.g. 0.25 gives "25%OFF". Any other type leaves
                // the previous icon and text in place.
                m_IconText.text = Mathf.Ceil(cell.equip_value * 100) + "%OFF";
                m_IconImage.sprite = ResourceMgr.LoadSprite("UIAtlas/main/icon_Discount");
                break;
            default:
                break;
        }
        // The localized description is a format string whose {0} receives the value as an
        // unrounded percent.
        Global.SetText(m_DescText, string.Format(Global.GetLanguageText(cell.equip_desc), cell.equip_value * 100), null, false);
        Config.unitsCell unitCell = Config.unitsConfig.getInstace().getCell(cell.equip_price_unit);
        // The label shows the raw configured price plus the unit suffix, not the converted amount
        // used in the comparison.
        m_BuyCostText.text = cell.equip_price + unitCell.unit;
        // A state outside these three cases leaves the widgets as the row last had them.
        switch (data.tokenCoinState)
        {
            case TokenCoinState.Activated:
                m_ActivatedObj.SetActive(true);
                m_BuyObj.SetActive(false);
                m_LockObj.SetActive(false);
                break;
            case TokenCoinState.Current:
                m_BuyObj.SetActive(true);
                m_ActivatedObj.SetActive(false);
                m_LockObj.SetActive(false);

                // Short of coins the button is greyed but stays clickable, so OnBuyBtn can open the
                // exchange page. Another purchase triggers RefreshCoinShop, which calls this again.
                long price = long.Parse(PowerUpMgr.getMoneydata(data.cell.equip_price, data.cell.equip_price_unit).Value);
                if (Global.gPlayerData.iOwnCoin < price)
                {
                    m_GetCoinImg.color = Color.gray;
                }
                else
                {
                    m_GetCoinImg.color = Color.white;
                }

                break;
            case TokenCoinState.Lock:
                m_LockObj.SetActive(true);
                m_ActivatedObj.SetActive(false);
                m_BuyObj.SetActive(false);
                break;
        }
    }
}
