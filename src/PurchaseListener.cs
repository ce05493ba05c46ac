using System;
using UnityEngine.Purchasing;

public class PurchaseListener
{
    public PurchaseListener(Action onInitSuccess, Action onInitFailed, Action<Product> onPurchaseSuccess, Action<Product, PurchaseFailureReason> onPurchaseFailed)
    {
        throw new NotImplementedException();
    }
}
