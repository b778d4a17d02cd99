using Soomla;
using Soomla.Store;
using System;
using UnityEngine;

namespace Soomla.Store
{
    /// <summary>
    /// This class initializes Soomla store and is the main bridge between Unity and native store functions.
    /// You may use Singleton pattern to transform this class to a singleton across all scenes.
    /// </summary>
    public class StoreManager : MonoBehaviour
    {
        /// <summary>
        /// Survives scene loads; a second copy removes only this component, so its GameObject
        /// stays.
        /// </summary>
        public static StoreManager instance = null;

        void Awake()
        {
            if (instance == null)
            {
                // instance not set and neither this object,
                // assigning this object
                instance = this;
                DontDestroyOnLoad(this.gameObject);
            }
            else
            {
                // instance already set, destroy does not loose instance                
                Destroy(this);
            }
        }

        void Start()
        {
            // events subscription
            StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
            StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
            StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
            StoreEvents.OnMarketPurchase += onMarketPurchase;
            StoreEvents.OnItemPurchased += onItemPurchased;
            StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
            StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;

            /** Define your application's economy by setting up your virtual currencies, 
             * virtual goods, currency packs and categories BEFORE you initialize 
             * SoomlaStore in your game.
             Prepare the game's virtual economy by defining virtual currencies, 
             currency packs, virtual goods and categories */

            SoomlaStore.Initialize(new StoreCthulhuAssets());
        }
        #region Soomla Behaviour

        public void PurchaseProduct()
        {
            try
            {
                StoreInventory.BuyItem(StoreCthulhuAssets.NO_ADS_LIFETIME_PRODUCT_ID);
                // BuyItem starts the market flow; this panel stays until a purchase or cancel
                // event replaces it.
                GameObject.Find("UIManager").GetComponent<UIManager>().ShowWaitingForConnectionPanel();

            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log("SOOMLA/UNITY " + e.Message);
                GameObject.Find("UIManager").GetComponent<UIManager>().ShowPurchaseFailedPanel();

            }
        }

        /// <summary>
        /// Owned means a balance of at least 1; a balance of 0 or below counts as not owned.
        /// </summary>
        public bool CheckIfProductWasPurchased(string producId)
        {
            int balance = StoreInventory.GetItemBalance(producId);

            if (balance >= 1)
            {
                UnityEngine.Debug.Log(producId + " is purchased");
                return true;
            }
            else
            {
                UnityEngine.Debug.Log(producId + " is not purchased");
                return false;
            }
        }

        public void RestorePurchasedProducts()
        {
            try
            {
                UnityEngine.Debug.Log("transaction successful");
                SoomlaStore.RestoreTransactions();
                // The thanks panel appears as soon as the restore is requested, before any
                // restored item is reported.
                GameObject.Find("UIManager").GetComponent<UIManager>().ShowThanksForPurchasePanel();

            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log("SOOMLA/UNITY " + e.Message);
            }
        }


        public void onItemPurchaseStarted(PurchasableVirtualItem pvi)
        {
        }

        public void onMarketPurchaseStarted(PurchasableVirtualItem pvi)
        {
        }

        public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
        {
            GameObject.Find("UIManager").GetComponent<UIManager>().ShowPurchaseFailedPanel();
        }

        public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, System.Collections.Generic.Dictionary<string, string> extra)
        {
        }

        public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
        {
            // Reads the balance again rather than assuming success, so GameData matches the
            // inventory.
            GameData.instance.removeAdsWasPurchased = CheckIfProductWasPurchased(StoreCthulhuAssets.NO_ADS_LIFETIME_PRODUCT_ID);

            // On a first run no thanks panel is shown, keeping the egg and start flow
            // uninterrupted.
            if (GameData.instance.isFirstTime == false)
                GameObject.Find("UIManager").GetComponent<UIManager>().ShowThanksForPurchasePanel();
        }

        public void onSoomlaStoreInitialized()
        {
            // Sets the ad flag at startup from the stored inventory once the store is ready.
            GameData.instance.removeAdsWasPurchased = CheckIfProductWasPurchased(StoreCthulhuAssets.NO_ADS_LIFETIME_PRODUCT_ID);

        }
        public void onUnexpectedStoreError(int errorCode)
        {
            SoomlaUtils.LogError("ExampleEventHandler", "error with code: " + errorCode);
        }
    }

    #endregion
}
