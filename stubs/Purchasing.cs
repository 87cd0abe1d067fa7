// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that these machines cannot reach.
// Initialization hands the listener the products added, all unpaid, and a purchase answers unpaid.
// Only a test's own call to StandInStore.MarkPaid makes a product paid; nothing in the game or the
// example calls it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, UserCancelled, Unknown }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase;
        public bool hasReceipt;
    }

    public class ProductCollection
    {
        internal readonly List<Product> products = new List<Product>();

        public Product[] all { get { return products.ToArray(); } }

        public Product WithID(string id) { return products.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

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

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

        /// <summary>
        /// The product type is ignored in this stub; Unity IAP keeps it in the product's
        /// definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition { id = id, storeSpecificId = id });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new StandInStore(listener);
            foreach (ProductDefinition d in builder.definitions)
            {
                store.products.products.Add(new Product
                {
                    definition = d,
                    availableToPurchase = true,
                    hasReceipt = StandInStore.paid.Contains(d.id)
                });
            }
            // The listener is called back at once, inside Initialize; in Unity IAP initialization
            // completes later, asynchronously.
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>
    /// The store: every product is unpaid unless a test has marked it paid.
    /// </summary>
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal static readonly HashSet<string> paid = new HashSet<string>();
        readonly IStoreListener listener;

        internal StandInStore(IStoreListener listener) { this.listener = listener; }

        public ProductCollection products { get; } = new ProductCollection();

        /// <summary>For a test's own call only: the account has paid for the product.</summary>
        public static void MarkPaid(string productId) { paid.Add(productId); }

        internal static void Clear() { paid.Clear(); }

        public void InitiatePurchase(Product product)
        {
            if (!paid.Contains(product.definition.id))
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.hasReceipt = true;
            listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }

        /// <summary>
        /// Returns the store itself cast to T, so IAppleExtensions is the only extension available;
        /// asking this stub for any other throws an InvalidCastException, whereas Unity IAP also
        /// offers other stores' extensions.
        /// </summary>
        public T GetExtension<T>() { return (T)(object)this; }

        /// <summary>Re-delivers the paid products, then answers.</summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            foreach (Product p in products.products.Where(p => paid.Contains(p.definition.id)))
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
            callback(true);
        }
    }
}
