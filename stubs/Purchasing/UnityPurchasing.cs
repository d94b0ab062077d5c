// Stand-in for the in-app purchase SDK: it initializes with the products asked for, and every
// purchase fails as unpaid. Only a test's own call may make the store answer paid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
        ProductUnavailable,
    }

    public class Product
    {
        public string id { get; internal set; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        /// <summary>
        /// Returns nothing here; in Unity IAP it returns a PurchaseProcessingResult.
        /// </summary>
        void ProcessPurchase(PurchaseEventArgs purchase);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string product_id);
    }

    public class ConfigurationBuilder
    {
        internal readonly Dictionary<string, ProductType> products = new Dictionary<string, ProductType>();

        public static ConfigurationBuilder Instance()
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string product_id, ProductType type)
        {
            products[product_id] = type;
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Set only by a test's own call: the store then answers paid.</summary>
        internal static bool answers_paid;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Answers at once, inside Initialize, and passes no extension provider; Unity IAP
            // answers asynchronously and may call OnInitializeFailed instead.
            listener.OnInitialized(new StoreController(listener, builder));
        }

        private class StoreController : IStoreController
        {
            private readonly IStoreListener listener;
            private readonly ConfigurationBuilder builder;

            public StoreController(IStoreListener listener, ConfigurationBuilder builder)
            {
                this.listener = listener;
                this.builder = builder;
            }

            public void InitiatePurchase(string product_id)
            {
                Product product = new Product { id = product_id };
                if (!builder.products.ContainsKey(product_id))
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                }
                else if (answers_paid)
                {
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }
    }
}
