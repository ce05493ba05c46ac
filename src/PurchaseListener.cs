/*
 * Bundles four store callbacks. Purchaser null-checks each of the two init callbacks but calls the
 * two purchase callbacks directly, so those two must be set.
 */
using System;
using UnityEngine.Purchasing;

/// <summary>
/// The callbacks of the screen that sells through Purchaser.
/// </summary>
public class PurchaseListener
{
    public Action onInitSuccess;
    public Action onInitFailed;
    public Action<Product> onPurchaseSuccess;
    public Action<Product, PurchaseFailureReason> onPurchaseFailed;

    public PurchaseListener(Action onInitSuccess, Action onInitFailed, Action<Product> onPurchaseSuccess, Action<Product, PurchaseFailureReason> onPurchaseFailed)
    {
        this.onInitSuccess = onInitSuccess;
        this.onInitFailed = onInitFailed;
        this.onPurchaseSuccess = onPurchaseSuccess;
        this.onPurchaseFailed = onPurchaseFailed;
    }
}
