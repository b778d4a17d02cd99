using Soomla;
using Soomla.Store;

namespace Soomla.Store
{
    /// <summary>
    /// This class defines our game's economy, which includes virtual currencies,
    /// goods, currency packs and categories.
    /// </summary>
    public class StoreCthulhuAssets : IStoreAssets
    {

        /** Static final members **/

        public const string NO_ADS_LIFETIME_PRODUCT_ID = "access_all_features";

        /** Virtual Goods **/

        /// <summary>
        ///  Virtual Goods are the goods that we are selling in the game.
        /// </summary>
        public static VirtualGood NO_ADS_LIFETIME_PRODUCT_ITEM = new LifetimeVG(
                "No Ads",                               // name
                "No More Ads!",                 // description
                NO_ADS_LIFETIME_PRODUCT_ID,                     // item id
                new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, .99));

        /// <summary>
        /// see parent
        /// </summary>
        public int GetVersion()
        {
            // Soomla compares this version to decide whether to reload stored asset definitions;
            // raise it when the goods change.
            return 0;
        }

        /// <summary>
        /// see parent
        /// </summary>
        public VirtualCurrency[] GetCurrencies()
        {
            // The economy holds only the ad-removal good; the other lists are empty but must not
            // be null.
            return new VirtualCurrency[] { };
        }

        /// <summary>
        /// see parent
        /// </summary>
        public VirtualGood[] GetGoods()
        {
            return new VirtualGood[] { NO_ADS_LIFETIME_PRODUCT_ITEM };
        }

        /// <summary>
        /// see parent
        /// </summary>
        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return new VirtualCurrencyPack[] { };
        }

        /// <summary>
        /// see parent
        /// </summary>
        public VirtualCategory[] GetCategories()
        {
            return new VirtualCategory[] { };
        }
    }
}
