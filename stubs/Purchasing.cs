// Stand-in for Unity IAP, part of the engine that no registry serves; it holds only what the scripts call.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PurchasingUnavailable }

    public class ProductDefinition(string storeSpecificId)
    {
        public string storeSpecificId = storeSpecificId;
    }

    public class ProductMetadata
    {
        public decimal localizedPrice;

        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
        {
            this.localizedPrice = localizedPrice;
        }
    }

    public class ProductDescription(string id, ProductMetadata metadata)
    {
        public string storeSpecificId = id;
        public ProductMetadata metadata = metadata;
    }

    public class PurchaseFailureDescription
    {
        public string productId;
        public PurchaseFailureReason reason;

        public PurchaseFailureDescription(string productId, PurchaseFailureReason reason, string message)
        {
            this.productId = productId;
            this.reason = reason;
        }
    }
}

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
        void Configure(IPurchasingBinder binder);
    }

    public interface IPurchasingBinder
    {
        void RegisterStore(string name, IStore store);
    }

    public interface IStore
    {
        void Initialize(IStoreCallback callback);
        void RetrieveProducts(ReadOnlyCollection<ProductDefinition> products);
        void Purchase(ProductDefinition product, string developerPayload);
        void FinishTransaction(ProductDefinition product, string transactionId);
    }

    public interface IStoreCallback
    {
        void OnProductsRetrieved(List<ProductDescription> products);
        void OnPurchaseFailed(PurchaseFailureDescription desc);
    }

    // Unity IAP's own part: keeps the registered stores and prints what they report.
    public class PurchasingSystem : IPurchasingBinder, IStoreCallback
    {
        public Dictionary<string, IStore> stores = new Dictionary<string, IStore>();

        public void RegisterStore(string name, IStore store)
        {
            stores[name] = store;
        }

        public void OnProductsRetrieved(List<ProductDescription> products)
        {
            foreach (ProductDescription product in products)
                Console.WriteLine("Product " + product.storeSpecificId + " " + product.metadata.localizedPrice);
        }

        public void OnPurchaseFailed(PurchaseFailureDescription desc)
        {
            Console.WriteLine("PurchaseFailed " + desc.productId + " " + desc.reason);
        }
    }
}
