// Stand-in for the Soomla store plug-in (Soomla, Soomla.Store) and the app store behind it, which
// can't be had here. The market answers unpaid: every purchase is cancelled, on a later frame. Only a
// test's own call (Market.answersPaid) makes it answer paid.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla
{
    public static class SoomlaUtils
    {
        public static void LogError(string tag, string message) => Console.Error.WriteLine(tag + ": " + message);
    }
}

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public abstract class PurchaseType { }

    public class PurchaseWithMarket : PurchaseType
    {
        /// <summary>
        /// The product id and price are dropped in this stub, while Soomla keeps them for the
        /// market purchase.
        /// </summary>
        public PurchaseWithMarket(string productId, double price) { }
    }

    public class PurchasableVirtualItem
    {
        public readonly string ItemId;

        public PurchasableVirtualItem(string itemId) => ItemId = itemId;
    }

    public class VirtualGood : PurchasableVirtualItem
    {
        public VirtualGood(string itemId) : base(itemId) { }
    }

    public class LifetimeVG : VirtualGood
    {
        /// <summary>
        /// The name and description are dropped in this stub, while Soomla keeps them on the good.
        /// </summary>
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(itemId) { }
    }

    public class VirtualCurrency { }

    public class VirtualCurrencyPack { }

    public class VirtualCategory { }

    public class VirtualItemNotFoundException : Exception
    {
        public VirtualItemNotFoundException(string itemId) : base("No virtual item with id " + itemId) { }
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem> OnItemPurchaseStarted;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static Action OnSoomlaStoreInitialized;
        public static Action<int> OnUnexpectedStoreError;
    }

    // Not a Soomla API: the app store that the stand-in asks.
    public static class Market
    {
        public static bool answersPaid;
        internal static readonly HashSet<string> owned = new HashSet<string>();
    }

    public static class SoomlaStore
    {
        internal static readonly Dictionary<string, VirtualGood> goods = new Dictionary<string, VirtualGood>();
        internal static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

        // The store sells the goods of these assets, and no others.
        public static void Initialize(IStoreAssets storeAssets)
        {
            goods.Clear();
            foreach (VirtualGood good in storeAssets.GetGoods())
                goods[good.ItemId] = good;
            StoreEvents.OnSoomlaStoreInitialized?.Invoke();
        }

        // Gives back what the market says is owned.
        public static void RestoreTransactions()
        {
            foreach (string itemId in Market.owned)
                Deliver(goods[itemId]);
        }

        internal static void Deliver(VirtualGood good)
        {
            balances[good.ItemId] = 1;
            StoreEvents.OnMarketPurchase?.Invoke(good, "", new Dictionary<string, string>());
            StoreEvents.OnItemPurchased?.Invoke(good, "");
        }

        internal static void Reset()
        {
            goods.Clear();
            balances.Clear();
            Market.owned.Clear();
            Market.answersPaid = false;
            StoreEvents.OnItemPurchaseStarted = StoreEvents.OnMarketPurchaseStarted = StoreEvents.OnMarketPurchaseCancelled = null;
            StoreEvents.OnMarketPurchase = null;
            StoreEvents.OnItemPurchased = null;
            StoreEvents.OnSoomlaStoreInitialized = null;
            StoreEvents.OnUnexpectedStoreError = null;
        }
    }

    public static class StoreInventory
    {
        public static void BuyItem(string itemId)
        {
            if (!SoomlaStore.goods.TryGetValue(itemId, out VirtualGood good))
                throw new VirtualItemNotFoundException(itemId);
            // This stub never raises OnItemPurchaseStarted or OnMarketPurchaseStarted, which
            // Soomla raises as a market purchase begins.
            Engine.StartRoutine(null, MarketAnswer(good));
        }

        // The market answers on a later frame, never inside BuyItem.
        static IEnumerator MarketAnswer(VirtualGood good)
        {
            yield return null;
            if (!Market.answersPaid)
            {
                StoreEvents.OnMarketPurchaseCancelled?.Invoke(good);
                yield break;
            }
            Market.owned.Add(good.ItemId);
            SoomlaStore.Deliver(good);
        }

        /// <summary>
        /// An unknown item id gives 0 in this stub, while Soomla throws
        /// VirtualItemNotFoundException.
        /// </summary>
        public static int GetItemBalance(string itemId) => SoomlaStore.balances.TryGetValue(itemId, out int balance) ? balance : 0;
    }
}
