// Stand-in for Unity IAP (outside billing service): UnityEngine.Purchasing. Initialize answers the
// listener with the products the game configured; a purchase answers unpaid (OnPurchaseFailed with
// PaymentDeclined) unless a test's own call set StandardPurchasingModule.PayNextPurchaseForTest;
// restore restores nothing. Answers come on a later frame, as the store's do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public enum FakeStoreUIMode { StandardUser }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason
    {
        ExistingPurchasePending,
        ProductUnavailable,
        PaymentDeclined
    }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IPurchasingModule { }

    public interface IStoreConfiguration { }

    public interface IStoreExtension { }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static StandardPurchasingModule instance;

        /// <summary>
        /// Test-only switch, false by default: when a test sets it, the next purchase is paid
        /// (ProcessPurchase is called) and the switch goes back to false.
        /// </summary>
        public static bool PayNextPurchaseForTest { get; set; }

        public FakeStoreUIMode useFakeStoreUIMode { get; set; }

        public static StandardPurchasingModule Instance()
        {
            if (instance == null) instance = new StandardPurchasingModule();
            return instance;
        }
    }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> storeToId = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores) storeToId[store] = id;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return storeToId.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString;
            localizedTitle = title;
            localizedDescription = description;
            isoCurrencyCode = currencyCode;
            this.localizedPrice = localizedPrice;
        }

        public string localizedPriceString { get; internal set; }
        public string localizedTitle { get; internal set; }
        public string localizedDescription { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
        public decimal localizedPrice { get; internal set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; internal set; }
    }

    public class ProductCollection
    {
        private readonly Product[] products;

        internal ProductCollection(Product[] products)
        {
            this.products = products;
        }

        public Product[] all { get { return products; } }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
        internal readonly StoreConfiguration configuration = new StoreConfiguration();

        private ConfigurationBuilder(IPurchasingModule module)
        {
            this.module = module;
        }

        internal IPurchasingModule module { get; private set; }

        internal IEnumerable<ProductDefinition> orderedProducts { get { return definitions; } }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // The modules in rest are dropped here and only first is kept, whereas Unity IAP's
            // builder takes every module passed to it.
            return new ConfigurationBuilder(first);
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            if (configuration is T t) return t;
            throw new ArgumentException("No binding for configuration type " + typeof(T));
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // This store is none of the named ones, so the product is sold under its own id.
            definitions.RemoveAll(d => d.id == id);
            definitions.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }

    internal class StoreConfiguration : IGooglePlayConfiguration
    {
        public string publicKey;

        public void SetPublicKey(string key)
        {
            publicKey = key;
        }
    }

    internal class StoreExtensions : IExtensionProvider, IAppleExtensions
    {
        private readonly StandInStore store;
        internal Action<Product> deferredListener;

        internal StoreExtensions(StandInStore store)
        {
            this.store = store;
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            if (this is T t) return t;
            throw new ArgumentException("No extension of type " + typeof(T));
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            // Nothing was ever bought from this store, so there is nothing to restore.
            store.Later(() => { if (callback != null) callback(true); });
        }

        public void RegisterPurchaseDeferredListener(Action<Product> callback)
        {
            // The listener is kept but nothing here ever calls it, while Unity IAP calls it when
            // an App Store purchase is deferred.
            deferredListener = callback;
        }
    }

    internal class StandInStore : IStoreController
    {
        private readonly IStoreListener listener;
        private readonly ProductCollection collection;
        private Product inFlight;

        internal StandInStore(IStoreListener listener, ProductCollection collection)
        {
            this.listener = listener;
            this.collection = collection;
        }

        public ProductCollection products { get { return collection; } }

        public void InitiatePurchase(Product product)
        {
            if (product == null || !collection.all.Contains(product))
            {
                Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable));
                return;
            }
            if (inFlight != null)
            {
                Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending));
                return;
            }
            // Whether a purchase is paid rests only on this test switch, not on any store, and a
            // purchase refused by either check above leaves the switch set for the next one.
            bool paid = StandardPurchasingModule.PayNextPurchaseForTest;
            StandardPurchasingModule.PayNextPurchaseForTest = false;
            inFlight = product;
            Later(() =>
            {
                inFlight = null;
                if (!paid)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                // The returned result is ignored here, while Unity IAP finishes the transaction
                // only when ProcessPurchase returns Complete.
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            });
        }

        /// <summary>Answers on a later frame, through the listener's own coroutine when it is a live MonoBehaviour.</summary>
        internal void Later(Action answer)
        {
            Deliver(listener, answer);
        }

        internal static void Deliver(IStoreListener listener, Action answer)
        {
            MonoBehaviour mb = listener as MonoBehaviour;
            // A listener that is not a live, active MonoBehaviour gets its answer at once, inside
            // the Initialize or purchase call, where Unity IAP answers later.
            if (mb != null && mb.gameObject != null && mb.gameObject.activeInHierarchy)
                mb.StartCoroutine(AfterAFrame(answer));
            else
                answer();
        }

        private static IEnumerator AfterAFrame(Action answer)
        {
            yield return null;
            answer();
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (listener == null) throw new ArgumentNullException("listener");
            // Each product gets placeholder metadata: its id as title, an empty price string,
            // description and currency code, and a price of 0. Unity IAP fills these from the
            // store's own product data.
            Product[] all = builder.orderedProducts
                .Select(d => new Product(d, new ProductMetadata("", d.id, "", "", 0m)))
                .ToArray();
            StandInStore.Deliver(listener, () =>
            {
                if (all.Length == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                    return;
                }
                var store = new StandInStore(listener, new ProductCollection(all));
                listener.OnInitialized(store, new StoreExtensions(store));
            });
        }
    }
}
