// Stand-in for the app store's billing (UnityEngine.Purchasing). It answers unpaid: every
// purchase fails as declined, unless a test's own call has approved it (ApproveForTest).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public bool availableToPurchase { get { return true; } }
        public bool hasReceipt { get { return definition.type != ProductType.Consumable && UnityPurchasing.receipts.Contains(definition.id); } }
        public override string ToString() { return definition.id; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();
        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
            return this;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public static class UnityPurchasing
    {
        internal static readonly HashSet<string> receipts = new HashSet<string>();
        static readonly HashSet<string> approved = new HashSet<string>();

        /// <summary>For tests only: the store will take the player's payment for this product once.</summary>
        public static void ApproveForTest(string productId) { approved.Add(productId); }

        /// <summary>For tests only: forget the approvals and the receipts of non-consumables.</summary>
        public static void ClearForTest() { approved.Clear(); receipts.Clear(); }

        class Controller : IStoreController, IExtensionProvider
        {
            internal IStoreListener listener;
            public ProductCollection products { get; internal set; }
            public void InitiatePurchase(string productId)
            {
                Product p = products.WithID(productId);
                if (p == null || !approved.Remove(productId))
                {
                    listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                receipts.Add(productId);
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
            }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Controller c = new Controller { listener = listener, products = builder.products };
            listener.OnInitialized(c, c);
        }
    }
}
