/*
 * Plugs into Unity IAP by registering a new CydezaNKIAPStore under the name "CydezaNKIAPStore"
 * when the binder configures this module.
 */
using UnityEngine;
using UnityEngine.Purchasing.Extension;

public class CydezaNKPurchasingModule : IPurchasingModule
{
    public CydezaNKPurchasingModule()
    {
    }

    public static IPurchasingModule Instance()
    {
        return new CydezaNKPurchasingModule();
    }

    public void Configure(IPurchasingBinder binder)
    {
        binder.RegisterStore("CydezaNKIAPStore", new CydezaNKIAPStore());
    }
}
