/*
 * 内购 (Unity IAP) 封装类
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;
using UnityEngine.Purchasing;

using Logger;

/// <summary>
/// Lists one consumable product per diamond pack (product id = the PayItemType name, e.g. "Coin30")
/// and hands the store's answers to GameRoot's receivers GetProduct / BuyResult / Restore, which it
/// reaches by name as Unity's messages do. The store answers on a later frame.
/// </summary>
public class ThirdPartPay : IStoreListener
{
    private static readonly PayItemType[] m_PayItems =
    {
        PayItemType.Coin30,
        PayItemType.Coin180,
        PayItemType.Coin420,
        PayItemType.Coin960,
        PayItemType.Coin2250,
        PayItemType.Coin5700,
    };

    private IStoreController m_StoreController;
    // StartPurchase 发起、尚未有结果的商品; 其余到达 ProcessPurchase 的都算恢复
    private Product m_Buying;

    private static ThirdPartPay g_Instance = null;

    public static ThirdPartPay GetInstance()
    {
        if (g_Instance == null)
        {
            g_Instance = new ThirdPartPay();
            g_Instance.Init();
        }
        return g_Instance;
    }

    private void Init()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (PayItemType type in m_PayItems)
        {
            builder.AddProduct(type.ToString(), ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Buys the product; the answer reaches GameRoot.BuyResult. Without a store or while another
    /// purchase is open, it answers unpaid at once.
    /// </summary>
    public void StartPurchase(Product product)
    {
        if (m_StoreController == null || product == null || m_Buying != null)
        {
            LogWarp.LogError("ThirdPartPay StartPurchase refused: " + (product == null ? "null" : product.definition.id));
            SendToGameRoot("BuyResult", GetPayItemType(product), product, false);
            return;
        }
        m_Buying = product;
        m_StoreController.InitiatePurchase(product);
    }

    private static PayItemType GetPayItemType(Product product)
    {
        PayItemType type;
        if (product != null && Enum.TryParse(product.definition.id, out type))
        {
            return type;
        }
        return PayItemType.Invail;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        Dictionary<PayItemType, Product> shopItems = new Dictionary<PayItemType, Product>();
        foreach (Product product in controller.products.all)
        {
            shopItems[GetPayItemType(product)] = product;
        }
        SendToGameRoot("GetProduct", shopItems);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        LogWarp.LogError("ThirdPartPay OnInitializeFailed " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Product product = e.purchasedProduct;
        if (product == m_Buying)
        {
            m_Buying = null;
            SendToGameRoot("BuyResult", GetPayItemType(product), product, true);
        }
        else
        {
            SendToGameRoot("Restore", GetPayItemType(product), product);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        LogWarp.Log("ThirdPartPay OnPurchaseFailed " + (product == null ? "null" : product.definition.id) + " " + failureReason);
        if (product == m_Buying)
        {
            m_Buying = null;
        }
        SendToGameRoot("BuyResult", GetPayItemType(product), product, false);
    }

    // GameRoot 的接收函数是私有的, 按名字调用 (同 SendMessage, 但可带多个参数)
    private static void SendToGameRoot(string methodName, params object[] args)
    {
        MethodInfo method = typeof(GameRoot).GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method.Invoke(GameRoot.Inst, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
