/*
 * Plugs into Unity IAP by registering a new SoomlaIAPStore under the name "SoomlaIAPStore" when
 * the binder configures this module.
 */
using UnityEngine;
using UnityEngine.Purchasing.Extension;

public class SoomlaPurchasingModule : IPurchasingModule
{
    public SoomlaPurchasingModule()
    {
    }

    public static IPurchasingModule Instance()
    {
        return new SoomlaPurchasingModule();
    }

    public void Configure(IPurchasingBinder binder)
    {
        binder.RegisterStore("SoomlaIAPStore", new SoomlaIAPStore());
    }
}
