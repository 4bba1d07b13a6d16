// Stand-in for Unity IAP (namespace UnityEngine.Purchasing), shaped like Unity's API. Initialize answers
// OnInitialized on a later frame with the products the builder was given (priced like Unity's editor fake
// store). A purchase is NEVER paid: InitiatePurchase answers OnPurchaseFailed(product, PaymentDeclined) on a
// later frame. Only test code may set StoreTestSwitch.paid, which makes purchases answer ProcessPurchase with
// a stand-in receipt instead.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    // TESTS ONLY. Never set by the game or the start: while false (the default) no purchase is paid.
    public static class StoreTestSwitch
    {
        /// <summary>
        /// Purchases here are only ever declined while this stays false, whereas Unity IAP hands a
        /// purchase to the real store for payment.
        /// </summary>
        public static bool paid = false;
    }

    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
        UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
    }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IPurchasingModule { }
    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
        public ProductDefinition(string id, ProductType type) { this.id = id; storeSpecificId = id; this.type = type; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }
        public string localizedTitle { get; private set; }
        public string localizedDescription { get; private set; }
        public string isoCurrencyCode { get; private set; }
        public decimal localizedPrice { get; private set; }
        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString; localizedTitle = title; localizedDescription = description;
            isoCurrencyCode = currencyCode; this.localizedPrice = localizedPrice;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; internal set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
        internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
    }

    public class ProductCollection
    {
        readonly List<Product> list;
        internal ProductCollection(List<Product> list) { this.list = list; }
        public Product WithID(string id) { return list.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // The modules passed in are ignored here, whereas Unity IAP builds the configuration
            // from the given purchasing modules.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (products.All(p => p.id != id)) products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var list = builder.products
                .Select(d => new Product(d, new ProductMetadata("$0.01", "Fake title for " + d.id, "Fake description", "USD", 0.01m)) { availableToPurchase = true })
                .ToList();
            var controller = new StandInStoreController(listener, new ProductCollection(list));
            PluginFrames.Later(() =>
            {
                if (list.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(controller, new StandInExtensionProvider());
            });
        }
    }

    internal sealed class StandInExtensionProvider : IExtensionProvider
    {
        /// <summary>
        /// Here every extension asked for comes back as null, whereas Unity IAP hands back the
        /// store's extension where the active store provides one.
        /// </summary>
        public T GetExtension<T>() where T : IStoreExtension { return default(T); }
    }

    internal sealed class StandInStoreController : IStoreController
    {
        readonly IStoreListener listener;
        public ProductCollection products { get; private set; }

        internal StandInStoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public void InitiatePurchase(string productId) { InitiatePurchase(products.WithID(productId)); }

        public void InitiatePurchase(Product product)
        {
            PluginFrames.Later(() =>
            {
                if (product == null || !product.availableToPurchase)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                if (!StoreTestSwitch.paid)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.transactionID = "standin-" + Guid.NewGuid().ToString("N");
                product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + product.transactionID +
                                  "\",\"Payload\":\"" + product.definition.id + "\"}";
                // The listener's answer is ignored here, so returning Pending changes nothing,
                // whereas Unity IAP keeps such a purchase pending until ConfirmPendingPurchase.
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            });
        }

        /// <summary>
        /// Empty here, whereas Unity IAP uses this to finish a pending transaction with the store.
        /// </summary>
        public void ConfirmPendingPurchase(Product product) { }
    }
}
