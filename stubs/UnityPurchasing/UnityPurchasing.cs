// Stand-in for Unity IAP (UnityEngine.Purchasing): the store initialises with the configured products, listed as
// StoreListing.txt beside the built assembly gives them, and answers every purchase unpaid (OnPurchaseFailed). Nothing here calls ProcessPurchase; only a test can, with a Product
// and PurchaseEventArgs it builds itself.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }

        internal ProductDefinition(string id)
        {
            this.id = id;
            storeSpecificId = id;
        }
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; private set; }
        public string localizedDescription { get; private set; }
        public string localizedPriceString { get; private set; }

        internal ProductMetadata(string title, string description, string priceString)
        {
            localizedTitle = title;
            localizedDescription = description;
            localizedPriceString = priceString;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string receipt { get; private set; }

        /// <summary>
        /// A product as the store lists it ("id=title|description|price" lines); one not listed has its id as its
        /// title. A receipt is only present on a purchased product.
        /// </summary>
        public Product(string id, string receipt = null)
        {
            definition = new ProductDefinition(id);
            string path = Path.Combine(Path.GetDirectoryName(typeof(Product).Assembly.Location), "UnityPurchasing", "StoreListing.txt");
            string line = Array.Find(File.ReadAllLines(path), l => l.StartsWith(id + "="));
            string[] listing = line == null ? new[] { id, string.Empty, string.Empty } : line.Substring(id.Length + 1).Split('|');
            metadata = new ProductMetadata(listing[0], listing[1], listing[2]);
            availableToPurchase = true;
            this.receipt = receipt;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] products)
        {
            all = products;
        }

        public Product WithID(string id)
        {
            return Array.Find(all, p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : class;
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> productIds = new List<string>();

        /// <summary>
        /// The module argument is ignored and every call returns a new, empty builder, while Unity
        /// IAP builds the configuration for the stores that module provides.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// The product type is ignored and only the id is kept, once; Unity IAP keeps the type in
        /// each product definition.
        /// </summary>
        public void AddProduct(string id, ProductType type)
        {
            if (!productIds.Contains(id))
            {
                productIds.Add(id);
            }
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Here OnInitialized runs before Initialize returns, while Unity IAP initialises
        /// asynchronously and calls the listener later; the products' titles, descriptions and
        /// prices come from StoreListing.txt, not from a store.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.productIds.Count == 0)
            {
                Debug.Log("UnityPurchasing: no products to initialise");
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            Debug.Log("UnityPurchasing: store initialised with " + string.Join(", ", builder.productIds));
            StandInStore store = new StandInStore(listener, builder.productIds.ConvertAll(id => new Product(id)).ToArray());
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>
    /// The store: every purchase answers unpaid; there are no earlier purchases to restore.
    /// </summary>
    internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly IStoreListener listener;

        public ProductCollection products { get; private set; }

        public StandInStore(IStoreListener listener, Product[] products)
        {
            this.listener = listener;
            this.products = new ProductCollection(products);
        }

        public void InitiatePurchase(Product product)
        {
            Debug.Log("UnityPurchasing: purchase of " + product.definition.id + " not paid");
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() where T : class
        {
            return this as T;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("UnityPurchasing: no purchases to restore");
            callback(true);
        }
    }
}
