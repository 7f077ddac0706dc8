// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that initialises on the next frame
// with the products it was given and answers every purchase unpaid (OnPurchaseFailed). Only a
// test's own call, PayNextPurchaseInTest, makes it pay for the next purchase.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public enum PurchaseFailureReason { PaymentDeclined }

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

    public interface IExtensionProvider { }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
    }

    public class ProductCollection
    {
        public readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(IPurchasingModule first) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool payNext;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, products = builder.products };
            // Initialisation always succeeds, one frame later: OnInitializeFailed is never called,
            // and the store itself is passed as the extension provider.
            Host.later.Add(() => listener.OnInitialized(store, store));
        }

        public static void PayNextPurchaseInTest() => payNext = true;

        internal static void Reset() => payNext = false;

        class Store : IStoreController, IExtensionProvider
        {
            public IStoreListener listener;
            public ProductCollection products { get; set; }

            public void InitiatePurchase(Product product)
            {
                if (!payNext)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                payNext = false;
                // The result of ProcessPurchase is dropped, so a Pending result has no effect
                // here, whereas Unity IAP keeps a pending purchase open until
                // ConfirmPendingPurchase.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    // Purchaser names this namespace (receipt validation) but calls nothing in it.
    internal static class Namespace { }
}
