/*
 * Holds the store products keyed by PayItemType and splits them into the regular shop list and the
 * single GameVip product. shopDic is filled from outside. Both GameVipPro and GetShopList walk it,
 * skip Invail, set GameVip aside and put everything else in m_ShopList, so a call to either fills
 * both caches. GetDiamondByType maps each diamond pack type to its amount.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;

using Facebook.Unity;
using DG.Tweening;
using Logger;

public class UIDiamondShopMgr
{
    /// <summary>
    /// Pairs a Unity IAP Product with its pay item type.
    /// </summary>
    public class ProductItem
    {
        public Product data;
        public PayItemType type;
    }
    public bool isInitData = false;
    


    public Dictionary<PayItemType, Product> shopDic;

    private ProductItem gameVipProducctItme;

    private List<ProductItem> m_ShopList;



    private static UIDiamondShopMgr g_Instance = null;

    public static UIDiamondShopMgr GetInstance()
    {
        if (g_Instance == null)
        {
            g_Instance = new UIDiamondShopMgr();
        }
        return g_Instance;
    }

    public ProductItem GameVipPro
    {
        get
        {
            // Scans again each time no GameVip item has been found; if shopDic has no GameVip
            // entry, every call rebuilds m_ShopList and returns null.
            if (gameVipProducctItme == null)
            {
                m_ShopList = new List<ProductItem>();
                foreach (KeyValuePair<PayItemType, Product> kp in shopDic)
                {
                    if (kp.Key != PayItemType.Invail)
                    {
                        if (kp.Key != PayItemType.GameVip)
                        {
                            ProductItem productItem = new ProductItem();
                            productItem.data = kp.Value;
                            productItem.type = kp.Key;
                            m_ShopList.Add(productItem);
                        }
                        else
                        {
                            ProductItem productItem = new ProductItem();
                            productItem.data = kp.Value;
                            productItem.type = kp.Key;
                            gameVipProducctItme = productItem;
                        }
                    }
                }
            }      
            return gameVipProducctItme;
        }
    }


    public List<ProductItem> GetShopList()
    {
        // Rebuilds while the list is missing or empty, so a dictionary holding only GameVip or
        // Invail entries is scanned again on every call.
        if (m_ShopList == null || m_ShopList.Count == 0)
        {
            m_ShopList = new List<ProductItem>();
            // Without shopDic, an empty list is returned and the VIP item is left unchanged.
            if (shopDic == null)
            {
                return m_ShopList;
            }
            foreach (KeyValuePair<PayItemType, Product> kp in shopDic)
            {
                if (kp.Key != PayItemType.Invail)
                {
                    if (kp.Key != PayItemType.GameVip)
                    {
                        ProductItem productItem = new ProductItem();
                        productItem.data = kp.Value;
                        productItem.type = kp.Key;
                        m_ShopList.Add(productItem);
                    }
                    else
                    {
                        ProductItem productItem = new ProductItem();
                        productItem.data = kp.Value;
                        productItem.type = kp.Key;
                        gameVipProducctItme = productItem;
                    }
                }
            }
            
        }
        return m_ShopList;
    }


    public int GetDiamondByType(PayItemType type)
    {
        int diamonds = 0;
        // Types not listed, GameVip included, give 0 diamonds.
        switch (type)
        {
            case PayItemType.Coin30:
                diamonds = 30;
                break;
            case PayItemType.Coin180:
                diamonds = 180;
                break;
            case PayItemType.Coin420:
                diamonds = 420;
                break;
            case PayItemType.Coin960:
                diamonds = 960;
                break;
            case PayItemType.Coin2250:
                diamonds = 2250;
                break;
            case PayItemType.Coin5700:
                diamonds = 5700;
                break;
        }
        return diamonds;
    }
}
