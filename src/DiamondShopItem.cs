/*
 * Binds one cell of the diamond shop list to a product. Init looks up the child widgets by path
 * and wires the buy button. updateItem fills the cell from UIDiamondShopMgr's shop list for the
 * given index. A click shows a UIMask page and starts a purchase with the product stored by the
 * last updateItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondShopItem : ItemCell
{
    private Text nameText;
    private Text promotionNameText;
    private Text priceText;
    private GameObject promotionObj;
    private GameObject hotObj;
    private Button shopButton;
    private UIDiamondShopMgr.ProductItem data;

    public override void Init(GameObject go)
    {
        base.Init(go);
        nameText = transform.Find("name").GetComponent<Text>();
        promotionNameText= transform.Find("PromotionIcon/PromotionName").GetComponent<Text>();
        priceText = transform.Find("ShopButton/priceText").GetComponent<Text>();
        shopButton = transform.Find("ShopButton").GetComponent<Button>();
        promotionObj = transform.Find("PromotionIcon").gameObject;
        promotionObj.SetActive(false);
        hotObj = transform.Find("HotIcon").gameObject;
        hotObj.SetActive(false);
        shopButton.onClick.AddListener(() => { onBuyClick(); });
    }

    private void onBuyClick()
    {
        PageMgr.ShowPage<UIMask>();
        // This uses the product stored by the latest updateItem call, so the cell must be updated
        // before its button can buy anything.
        ThirdPartPay.GetInstance().StartPurchase(data.data);
    }

    public override void updateItem(int index)
    {
        base.updateItem(index);
        var list = UIDiamondShopMgr.GetInstance().GetShopList();

        //隐藏引导位
        if (index > list.Count-1)
        {
            gameObject.SetActive(false);
            return;
        }
        // This re-enables a cell that an earlier call hid for an index past the end of the list.
        gameObject.SetActive(true);

        data = list[index];
        // The name shows the diamond amount for the product type after an "X", so a type worth 500
        // shows "X500".
        nameText.text =  "X"+ UIDiamondShopMgr.GetInstance().GetDiamondByType(data.type);
        priceText.text = data.data.metadata.localizedPriceString;
    }

}
