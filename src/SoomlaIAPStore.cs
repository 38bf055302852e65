using System.Collections.ObjectModel;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class SoomlaIAPStore : IStore
{
    public SoomlaIAPStore() { }
    public static void SetupPrice(string sku, decimal price, bool consumable)
    {
    }
    /// <summary>
    /// The biller callback is not kept, so no product or purchase result is ever reported back.
    /// </summary>
    public void Initialize(IStoreCallback biller)
    {
    }
    public void RetrieveProducts(ReadOnlyCollection<ProductDefinition> productDefinitions)
    {
    }
    public void Purchase(ProductDefinition product, string developerPayload)
    {
    }
    public void FinishTransaction(ProductDefinition product, string transactionId)
    {

    }
    /// <summary>
    /// Fixed rate, never updated here; static, so every caller shares one value.
    /// </summary>
    public static float exchangeRateToman = 3500f;
}
