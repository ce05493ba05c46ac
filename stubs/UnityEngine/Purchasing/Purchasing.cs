// Stand-in for Unity IAP's UnityEngine.Purchasing: a store with no account behind it, like the editor's fake store
// (every product at "$0.01"); each purchase answers unpaid unless a test has called UnityPurchasing.PayNextPurchase.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseProcessingResult { Complete, Pending }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; } = new ProductMetadata { localizedPriceString = "$0.01" };
        /// <summary>
        /// Always true in this stub; in Unity IAP it depends on what the store returned for the
        /// product.
        /// </summary>
        public bool availableToPurchase => true;

        public Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        internal List<Product> list = new List<Product>();
        public Product[] all => list.ToArray();
        public Product WithID(string id) => list.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.list.Add(new Product(new ProductDefinition(id, type)));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        internal static bool payNext;

        // Test hook: the next purchase is paid.
        public static void PayNextPurchase() => payNext = true;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitialized is called at once, before Initialize returns, whereas Unity IAP
            // answers asynchronously after contacting the store; OnInitializeFailed is never
            // called here.
            listener.OnInitialized(new Store(listener, builder.products), new Extensions());
        }

        class Extensions : IExtensionProvider { }

        class Store : IStoreController
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }

            public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

            public void InitiatePurchase(Product product)
            {
                bool paid = payNext;
                payNext = false;
                // The Complete or Pending result of ProcessPurchase is ignored, so a Pending
                // purchase is never delivered again as Unity IAP would do.
                if (paid) listener.ProcessPurchase(new PurchaseEventArgs(product));
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
