// Stand-in for Unity IAP (UnityEngine.Purchasing): the store lists the products the caller configured
// (metadata derived from the definition: no prices are known, so the price label is the product id) and
// answers every purchase unpaid (OnPurchaseFailed, UserCancelled). Only a test may make one purchase
// succeed: StandardPurchasingModule.TestAnswerPaid(productId). Answers come on the next engine frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Each Initialize call gets its own StandInStore. It refuses an unknown product with
    /// ProductUnavailable and a second purchase while one is pending with ExistingPurchasePending.
    /// A paid purchase gets a numbered transaction id and a receipt whose Store is StandIn, then
    /// stays pending until ProcessPurchase returns Complete or ConfirmPendingPurchase is called.
    /// Restoring replays only the non-consumables bought through that same store object and always
    /// reports success, unlike the App Store, which restores the account's purchases.
    /// </summary>
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
        UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
    }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }

        public ProductDefinition(string id, ProductType type) : this(id, id, type) { }

        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString;
            localizedTitle = title;
            localizedDescription = description;
            isoCurrencyCode = currencyCode;
            this.localizedPrice = localizedPrice;
        }

        public string localizedPriceString { get; }
        public string localizedTitle { get; }
        public string localizedDescription { get; }
        public string isoCurrencyCode { get; }
        public decimal localizedPrice { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata(definition.id, definition.id, string.Empty, string.Empty, 0m);
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase { get; internal set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] products) { all = products; }

        public Product[] all { get; }

        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }

        public Product WithStoreSpecificID(string id) { return all.FirstOrDefault(p => p.definition.storeSpecificId == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

        public Product purchasedProduct { get; }
    }

    public interface IPurchasingModule { }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEvent);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();
        // Product ids whose next purchase a test has paid for (one purchase each).
        internal static readonly List<string> s_Paid = new List<string>();

        static StandardPurchasingModule()
        {
            EngineHost.OnReset += () => s_Paid.Clear();
        }

        public static StandardPurchasingModule Instance() { return s_Instance; }

        /// <summary>
        /// Stand-in only, for tests: the NEXT purchase of this product succeeds (ProcessPurchase with a
        /// receipt), once. Nothing in the game or the host calls it.
        /// </summary>
        public static void TestAnswerPaid(string productId) { s_Paid.Add(productId); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        private ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // The modules are ignored, and every builder starts with no products.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (!definitions.Any(d => d.id == id))
            {
                definitions.Add(new ProductDefinition(id, type));
            }
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>On the next frame: OnInitialized with the configured products, or NoProductsAvailable.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Product[] products = builder.definitions.Select(d => new Product(d) { availableToPurchase = true }).ToArray();
            VendorFrames.Later(() =>
            {
                if (products.Length == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                    return;
                }
                StandInStore store = new StandInStore(listener, products);
                listener.OnInitialized(store, store);
            });
        }
    }

    internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        /// <summary>
        /// This counter is shared by every store and is not cleared on reset, so ids keep counting
        /// up (standin-1, standin-2, and so on) across worlds, unlike ids issued by a real store.
        /// </summary>
        private static int s_Transaction;
        private readonly IStoreListener m_Listener;
        private readonly List<Product> m_Owned = new List<Product>();
        private Product m_Buying;

        public StandInStore(IStoreListener listener, Product[] products)
        {
            m_Listener = listener;
            this.products = new ProductCollection(products);
        }

        public ProductCollection products { get; }

        public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }

        public void InitiatePurchase(string productId) { InitiatePurchase(products.WithID(productId)); }

        public void InitiatePurchase(Product product)
        {
            Debug.Log("[Purchasing] InitiatePurchase " + (product == null ? "(none)" : product.definition.id));
            if (product == null || !products.all.Contains(product))
            {
                VendorFrames.Later(() => m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable));
                return;
            }
            if (m_Buying != null)
            {
                VendorFrames.Later(() => m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending));
                return;
            }
            m_Buying = product;
            VendorFrames.Later(() =>
            {
                // The test mark is used up here, so after one TestAnswerPaid("gems") two purchases
                // of gems give one paid delivery, and the second ends as UserCancelled.
                if (!StandardPurchasingModule.s_Paid.Remove(product.definition.id))
                {
                    m_Buying = null;
                    m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                    return;
                }
                s_Transaction++;
                product.transactionID = "standin-" + s_Transaction;
                product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
                if (product.definition.type != ProductType.Consumable)
                {
                    m_Owned.Add(product);
                }
                Deliver(product);
            });
        }

        public void ConfirmPendingPurchase(Product product)
        {
            // This only clears the pending purchase and sends nothing to any store.
            if (m_Buying == product)
            {
                m_Buying = null;
            }
        }

        /// <summary>Delivers again, through ProcessPurchase, the non-consumables bought in this store.</summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            VendorFrames.Later(() =>
            {
                foreach (Product product in m_Owned.ToArray())
                {
                    Deliver(product);
                }
                if (callback != null)
                {
                    callback(true);
                }
            });
        }

        private void Deliver(Product product)
        {
            if (m_Listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete)
            {
                ConfirmPendingPurchase(product);
            }
        }
    }
}
