/*
 * Connects Unity IAP to the game's product data. Start builds a consumable catalog from
 * ZendaRaData.Instance, keyed by store key, and initializes purchasing with this component as
 * listener; it relies on ZendaRaData.Init having run. OnInitialized then copies localized prices
 * into the shared IapProduct objects. BuyProduct takes a game id and maps it to the store key.
 * Results are posted as iap_event through XJEventManager.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

namespace ZendaRa
{
    public class XJIAPManager : MonoBehaviour, IStoreListener
    {
        public static XJIAPManager Instance;

        private IStoreController controller;
        private IExtensionProvider extensions;

        private List<IapProduct> iapProductDataList;

        private Dictionary<string, IapProduct> iapIdProductDataDictionary;
        private Dictionary<string, IapProduct> iapKeyToProductDataDictionary;
        private Dictionary<string,string> iapKeyToIapIdDictionary;
        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            Instance = null;
        }

        private void Start()
        {
            // IsInitialized is true only after OnInitialized has stored a controller and
            // extensions.
            if (this.IsInitialized())
            {
                return;
            }
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            iapProductDataList = ZendaRaData.Instance.iapProductDataList;
            iapIdProductDataDictionary = ZendaRaData.Instance.iapProductDataDictionary;
            // ToDictionary throws on a duplicate iapKey, which stops setup before purchasing is
            // initialized. The keys already carry the application-identifier prefix added in
            // ZendaRaData.Init.
            iapKeyToProductDataDictionary = iapProductDataList.ToDictionary(dd => dd.iapKey, dd => dd);
            iapKeyToIapIdDictionary = iapProductDataList.ToDictionary(dd=>dd.iapKey, dd=>dd.id);
            for (int i = 0; i < iapProductDataList.Count; i++)
            {
                var iapData = iapProductDataList[i];
                // Registers each product as a consumable, with the same key for Google Play and
                // the Mac App Store.
                builder.AddProduct(iapData.iapKey, ProductType.Consumable, new IDs {
                                    { iapData.iapKey, GooglePlay.Name },    
                                    { iapData.iapKey, MacAppStore.Name },
                                });
            }
            UnityPurchasing.Initialize(this, builder);
        }

        public void BuyProduct(string productId)
        {
            if (IsInitialized())
            {
                // productId is the game-side id. An unknown id throws from the dictionary indexer.
                // A key the store doesn't know makes WithID return null, which the next check
                // handles.
                var product = controller.products.WithID(iapIdProductDataDictionary[productId].iapKey);

                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    controller.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }

        public void OnInitialized(IStoreController controlle, IExtensionProvider extensionsr)
        {
            this.controller = controlle;
            this.extensions = extensionsr;

            foreach (Product p in controller.products.all)
            {
                if (iapKeyToProductDataDictionary.ContainsKey(p.definition.id))
                {
                    var data = iapKeyToProductDataDictionary[p.definition.id];
                    // data is the same IapProduct instance held in ZendaRaData's list, so code
                    // reading that list sees the localized price and text.
                    data.price = (float)p.metadata.localizedPrice;
                    data.priceTag = p.metadata.localizedPriceString;
                    
                }
                else
                {
                    Debug.LogError("iap product List not contain this key:" + p.definition.id);
                }
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                    Application.platform == RuntimePlatform.OSXPlayer)
            {
                IAppleExtensions apple = extensions.GetExtension<IAppleExtensions>();
                // On Apple platforms, restored purchases arrive through ProcessPurchase like new
                // ones.
                apple.RestoreTransactions((bool result) =>
                {
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            else
            {
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }

        /// <summary>
        /// If initialization fails, controller stays null, so every BuyProduct call only logs that
        /// purchasing is not initialized.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            // Maps the store key back to the game id, posts synchronously, then returns Complete,
            // so Unity IAP treats the consumable as finished. A store key missing from the map
            // throws before anything is posted.
            var iapID = iapKeyToIapIdDictionary[e.purchasedProduct.definition.id];
            Singleton<XJEventManager>.Instance.PostNotification("iap_event", this, new IapEventArgs(true, iapID));
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason p)
        {
            // Here listeners receive the store key, not the game id used on success.
            Singleton<XJEventManager>.Instance.PostNotification("iap_event", this, new IapEventArgs(false, product.definition.id));
        }

        private bool IsInitialized()
        {
            return controller != null && extensions != null;
        }
    }
}
