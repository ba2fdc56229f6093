// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing stand-in: products are offered with a
// price tag, every purchase the game starts answers unpaid; only a test's own call
// (BillingStandIn.CompletePurchaseForTest) pays.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
    }

    public enum InitializationFailureReason
    {
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined = 5,
    }

    /// <summary> Store names used in IDs. </summary>
    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public static class MacAppStore
    {
        public const string Name = "MacAppStore";
    }

    /// <summary> Store-specific ids of a product: id by store name. </summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> ids = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
            {
                ids[store] = id;
            }
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return ids.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary> The store module; one standard instance. </summary>
    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class ProductMetadata
    {
        public decimal localizedPrice;
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        private readonly List<Product> products;

        internal ProductCollection(List<Product> products)
        {
            this.products = products;
        }

        public Product[] all
        {
            get { return products.ToArray(); }
        }

        /// <summary> The product with that id, or null. </summary>
        public Product WithID(string id)
        {
            return products.Find(p => p.definition.id == id);
        }
    }

    /// <summary> The products the game declares. </summary>
    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.RemoveAll(d => d.id == id);
            definitions.Add(new ProductDefinition { id = id });
            return this;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            return AddProduct(id, type);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;

        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Hands the builder's products to listener.OnInitialized at once, each available to
        /// purchase with the price BillingStandIn gives it.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new List<Product>();
            foreach (ProductDefinition d in builder.definitions)
            {
                decimal price = BillingStandIn.PriceOf(d.id);
                products.Add(new Product
                {
                    definition = d,
                    metadata = new ProductMetadata
                    {
                        localizedPrice = price,
                        localizedPriceString = "$" + price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                    },
                    availableToPurchase = true,
                });
            }
            var store = new StandInStore(listener, new ProductCollection(products));
            BillingStandIn.store = store;
            Console.WriteLine("[Billing] store ready with " + products.Count + " products");
            listener.OnInitialized(store, store);
        }
    }

    /// <summary> The store: never takes payment on its own. </summary>
    internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal readonly IStoreListener listener;
        private readonly ProductCollection productCollection;

        internal StandInStore(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            productCollection = products;
        }

        public ProductCollection products
        {
            get { return productCollection; }
        }

        /// <summary> Answers unpaid: OnPurchaseFailed with PaymentDeclined. </summary>
        public void InitiatePurchase(Product product)
        {
            Console.WriteLine("[Billing] purchase of " + product.definition.id + " (" + product.metadata.localizedPriceString
                + ") declined: no payment in this build");
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        /// <summary> Nothing was ever bought: answers true with nothing restored. </summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            Console.WriteLine("[Billing] restore transactions: nothing to restore");
            callback(true);
        }
    }

    /// <summary>
    /// Settings and test hook of the billing stand-in (not Unity API).
    /// </summary>
    public static class BillingStandIn
    {
        /// <summary> Price of a product that Prices does not name. </summary>
        public static decimal DefaultPrice = 0.99m;

        /// <summary> Price by product id (the id the game declares to the builder). </summary>
        public static readonly Dictionary<string, decimal> Prices = new Dictionary<string, decimal>();

        internal static StandInStore store;

        internal static decimal PriceOf(string productId)
        {
            decimal price;
            return Prices.TryGetValue(productId, out price) ? price : DefaultPrice;
        }

        /// <summary>
        /// TEST HOOK: pays for a product as if the player had bought it: calls the listener's
        /// ProcessPurchase with that product and returns its answer. Throws if the store has not
        /// been initialized or the product is unknown. The game itself never calls this.
        /// </summary>
        public static PurchaseProcessingResult CompletePurchaseForTest(string productId)
        {
            if (store == null)
            {
                throw new InvalidOperationException("UnityPurchasing.Initialize has not run");
            }
            Product product = store.products.WithID(productId);
            if (product == null)
            {
                throw new ArgumentException("no product " + productId);
            }
            Console.WriteLine("[Billing] test pays for " + productId);
            return store.listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }
}
