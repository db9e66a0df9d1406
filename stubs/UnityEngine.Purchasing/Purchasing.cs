// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that answers unpaid; only a purchase allowed beforehand by StandardPurchasingModule.AllowNextPurchase() goes through.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Products carry no receipt, transaction id or real price, and the product type is dropped.
    /// The store's initialization answer comes back inside Initialize itself, not later as from the
    /// real store.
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
        public string id { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        /// <summary>
        /// Always true here, where Unity takes it from the store's product data.
        /// </summary>
        public bool availableToPurchase { get { return true; } }

        // The metadata Unity's own test store gives in the editor.
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata { localizedPriceString = "$0.01" };
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> products;

        internal ProductCollection(List<Product> products) { this.products = products; }

        public Product WithID(string id)
        {
            return products.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        private ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // The modules passed in are ignored; the builder only collects product ids.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        internal static int allowed;

        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }

        // Lets exactly one coming purchase through (a test's own call; nothing in the game calls it).
        public static void AllowNextPurchase() { allowed = 1; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, builder.definitions.Select(d => new Product(d)).ToList());
            // Without a network the store cannot be reached.
            if (Application.internetReachability == NetworkReachability.NotReachable) listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
            else if (builder.definitions.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            else listener.OnInitialized(store, store);
        }
    }

    internal class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly IStoreListener listener;

        internal Store(IStoreListener listener, List<Product> products)
        {
            this.listener = listener;
            this.products = new ProductCollection(products);
        }

        public ProductCollection products { get; private set; }

        // Unpaid unless one purchase was allowed: then the listener processes it.
        public void InitiatePurchase(Product product)
        {
            if (product == null) return;
            if (StandardPurchasingModule.allowed <= 0)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                return;
            }
            StandardPurchasingModule.allowed--;
            // The listener's answer is discarded, so returning Pending leaves nothing waiting to
            // be confirmed, unlike in Unity IAP.
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T t ? t : default(T);
        }

        // Nothing was bought here before, so nothing is restored.
        public void RestoreTransactions(Action<bool> callback)
        {
            if (callback != null) callback(true);
        }
    }
}

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
}
