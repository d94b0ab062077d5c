/*
 * Connects the game to Unity IAP. Awake publishes the instance and registers every listed product
 * as non-consumable, then starts initialization with this object as listener. OnInitialized stores
 * the controller that BuyPriductIndex needs. Until then, and on any failed purchase, the connect
 * warning is shown instead. A completed full-version purchase writes a
 * SingletonScript.variable_wardrobe slot, then refreshes cash and the store.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace CompleteProject
{
    /// <summary>
    /// Go-between for the purchase SDK. Product 0 is the full version, which CheckF tests.
    /// </summary>
    public class IntercessorScript : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Set in Awake; a later instance replaces an earlier one.
        /// </summary>
        public static IntercessorScript Instance { get; private set; }

        /// <summary>
        /// Index 0 is the full version, the only product.
        /// </summary>
        private static readonly string[] product_id = { "full_version" };

        /// <summary>
        /// Null until OnInitialized runs.
        /// </summary>
        private IStoreController store_controller;

        private void Awake()
        {
            Instance = this;

            ConfigurationBuilder builder = ConfigurationBuilder.Instance();
            for (int unit_unit = 0; unit_unit < product_id.Length; unit_unit++)
            {
                builder.AddProduct(product_id[unit_unit], ProductType.NonConsumable);
            }
            UnityPurchasing.Initialize(this, builder);
        }

        public void BuyPriductIndex(int product_index)
        {
            if (store_controller == null)
            {
                UnderlyingScript.Instance.warning_connect.SetActive(true);
                return;
            }
            // Only index 0 is valid; any other index throws.
            store_controller.InitiatePurchase(product_id[product_index]);
        }

        public void OnInitialized(IStoreController controller)
        {
            store_controller = controller;
        }

        public void ProcessPurchase(PurchaseEventArgs purchase)
        {
            // --- Full version ----------------
            if (purchase.purchasedProduct.id == product_id[0])
            {
                // Slot 154 is overwritten rather than added to, so a repeated delivery leaves the
                // same value.
                SingletonScript.variable_wardrobe[154] = 17 * SingletonScript.variable_wardrobe[156];
                SingletonScript.CashUpdate();
                StoreScript.Instance.Preparation();
            }
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            // The same warning as a buy attempted before initialization.
            UnderlyingScript.Instance.warning_connect.SetActive(true);
        }
    }
}
