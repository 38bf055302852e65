/*
 * Acts as a Unity IAP store whose catalogue comes only from prices registered ahead of time
 * through the static SetupPrice. Every purchase attempt is reported back as failed because
 * purchasing is unavailable. Initialize must run before RetrieveProducts or Purchase, since both
 * report through the stored callback.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class SoomlaIAPStore : IStore
{
    /// <summary>
    /// Shared by every instance; a repeated sku replaces its earlier price.
    /// </summary>
    static Dictionary<string, decimal> prices = new Dictionary<string, decimal>();
    IStoreCallback biller;
    public SoomlaIAPStore() { }
    public static void SetupPrice(string sku, decimal price, bool consumable)
    {
        prices[sku] = price;
    }
    public void Initialize(IStoreCallback biller)
    {
        this.biller = biller;
    }
    public void RetrieveProducts(ReadOnlyCollection<ProductDefinition> productDefinitions)
    {
        List<ProductDescription> products = new List<ProductDescription>();
        // Definitions without a registered price are left out, so if only "gold" was set up, a
        // "gems" definition does not appear in the retrieved list.
        foreach (ProductDefinition definition in productDefinitions)
            if (prices.TryGetValue(definition.storeSpecificId, out decimal price))
                products.Add(new ProductDescription(definition.storeSpecificId, new ProductMetadata(price.ToString(), "", "", "", price)));
        biller.OnProductsRetrieved(products);
    }
    public void Purchase(ProductDefinition product, string developerPayload)
    {
        biller.OnPurchaseFailed(new PurchaseFailureDescription(product.storeSpecificId, PurchaseFailureReason.PurchasingUnavailable, ""));
    }
    public void FinishTransaction(ProductDefinition product, string transactionId)
    {

    }
    public static float exchangeRateToman = 3500f;
}
