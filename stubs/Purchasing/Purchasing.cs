// Stand-in for Unity IAP (UnityEngine.Purchasing; Unity can't be had here); only the members src/ calls.
// The store initializes with the configured products and answers every purchase unpaid; only
// UnityEngine.StandIn.StandInStore.Pay (a test's own call) makes it pay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum FakeStoreUIMode { Default, StandardUser, DeveloperUser }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable }
    public enum InitializationFailureReason { PurchasingUnavailable }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }
    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IStoreConfiguration { }
    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static StandardPurchasingModule instance;
        /// <summary>
        /// Setting this has no effect here; in Unity IAP it chooses which dialog the editor's fake
        /// store shows.
        /// </summary>
        public FakeStoreUIMode useFakeStoreUIMode { get; set; }
        public static StandardPurchasingModule Instance() { return instance ??= new StandardPurchasingModule(); }
    }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();
        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores) ids.Add(new KeyValuePair<string, string>(store, id));
        }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return ids.GetEnumerator(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        internal string googlePublicKey;

        /// <summary>
        /// The modules are ignored in this stub; Unity IAP uses the module to choose which store it
        /// talks to.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        /// <summary>
        /// Any T gets the Google Play configuration, and a T that it does not implement throws
        /// InvalidCastException, where Unity IAP returns the configuration of the store asked for.
        /// </summary>
        public T Configure<T>() where T : IStoreConfiguration { return (T)(object)new GooglePlayConfiguration(this); }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeId = id;
            // Only a "GooglePlay" entry replaces the id, and the last such entry wins; Unity IAP
            // uses the entry for the store in use.
            if (storeIDs != null) foreach (var p in storeIDs) if (p.Key == "GooglePlay") storeId = p.Value;
            products.Add(new ProductDefinition(id, storeId, type));
            return this;
        }

        class GooglePlayConfiguration : IGooglePlayConfiguration
        {
            readonly ConfigurationBuilder builder;
            public GooglePlayConfiguration(ConfigurationBuilder b) { builder = b; }
            public void SetPublicKey(string key) { builder.googlePublicKey = key; }
        }
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] products) { all = products; }
        public Product[] all { get; }
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public static class UnityPurchasing
    {
        // Initializes at once: OnInitialized with every configured product, priced, available, without a receipt.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (UnityEngine.StandIn.StandInStore.Down) { UnityEngine.StandIn.StandInStore.current = null; listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable); return; }
            var products = builder.products.Select(d => new Product
            {
                definition = d,
                metadata = new ProductMetadata { localizedPriceString = UnityEngine.StandIn.StandInStore.Price },
                availableToPurchase = true,
            }).ToArray();
            var store = new Store(listener, new ProductCollection(products));
            UnityEngine.StandIn.StandInStore.current = store;
            listener.OnInitialized(store, store);
        }
    }

    internal class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal readonly IStoreListener listener;
        public ProductCollection products { get; }
        public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

        // The store takes no payment here: every purchase is answered unpaid.
        public void InitiatePurchase(Product product)
        {
            // The failure is reported inside this call, before InitiatePurchase returns, whereas
            // Unity IAP answers later through the listener.
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
        }

        public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default; }

        // Nothing was bought on this device, so there is nothing to restore; the restore itself succeeds.
        public void RestoreTransactions(Action<bool> callback) { callback?.Invoke(true); }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException() { }
        public IAPSecurityException(string message) : base(message) { }
    }

    public interface IPurchaseReceipt
    {
        string productID { get; }
    }

    // Without the store's key nothing can be proved, so every receipt is refused.
    public class CrossPlatformValidator
    {
        readonly bool hasKey;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            hasKey = (googlePublicKey != null && googlePublicKey.Length > 0) || (appleRootCert != null && appleRootCert.Length > 0);
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            if (string.IsNullOrEmpty(unityIAPReceipt)) throw new IAPSecurityException("No receipt to validate.");
            if (!hasKey) throw new IAPSecurityException("No store key: the receipt cannot be validated.");
            throw new IAPSecurityException("The receipt's signature cannot be verified here.");
        }
    }

    // The generated obfuscated store keys; this build holds none.
    public static class GooglePlayTangle
    {
        public static byte[] Data() { return new byte[0]; }
    }

    public static class AppleTangle
    {
        public static byte[] Data() { return new byte[0]; }
    }
}

namespace UnityEngine.StandIn
{
    using UnityEngine.Purchasing;

    // Stand-in only (tests): the store's side of a purchase.
    public static class StandInStore
    {
        public static string Price = "¥120";   // localizedPriceString of every product
        public static bool Down;               // a test's own call: the store can't be reached, so initializing fails
        internal static Store current;

        // The store takes payment for productId: ProcessPurchase with the product carrying `receipt`.
        public static PurchaseProcessingResult Pay(string productId, string receipt)
        {
            if (current == null) throw new InvalidOperationException("The store was not initialized.");
            Product product = current.products.WithID(productId);
            if (product == null) throw new ArgumentException("No such product: " + productId);
            product.receipt = receipt;
            product.transactionID = "standin." + Guid.NewGuid().ToString("N");
            return current.listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }
}
