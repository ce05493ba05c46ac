// Stand-in for Unity IAP's UnityEngine.Purchasing: the product and failure types the game's purchase callbacks receive.
namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }

        public Product(ProductDefinition definition) { this.definition = definition; }
    }
}
