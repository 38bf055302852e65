// Stand-in for Unity IAP, which no registry serves: only what the scripts call.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Only PurchasingUnavailable exists here; Unity IAP's enum has further reasons such as
    /// UserCancelled and PaymentDeclined.
    /// </summary>
    public enum PurchaseFailureReason { PurchasingUnavailable }

    /// <summary>
    /// Holds only the store-specific id, while Unity IAP's definition also carries a product id and
    /// a type.
    /// </summary>
    public record ProductDefinition(string storeSpecificId);
    public record ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice);
    public record ProductDescription(string id, ProductMetadata metadata);
    public record PurchaseFailureDescription(string productId, PurchaseFailureReason reason, string message);
}

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { void Configure(IPurchasingBinder binder); }
    public interface IPurchasingBinder { void RegisterStore(string name, IStore store); }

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

    // Unity IAP's own part: keeps the stores and prints what they report.
    public class PurchasingSystem : IPurchasingBinder, IStoreCallback
    {
        public Dictionary<string, IStore> stores = new();
        public void RegisterStore(string name, IStore store) => stores[name] = store;
        public void OnProductsRetrieved(List<ProductDescription> products) => products.ForEach(product => Console.WriteLine("Product " + product.id + " " + product.metadata.localizedPrice));
        public void OnPurchaseFailed(PurchaseFailureDescription desc) => Console.WriteLine("PurchaseFailed " + desc.productId + " " + desc.reason);
    }
}
