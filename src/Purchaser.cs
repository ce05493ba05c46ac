using System;
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    public static Purchaser Instance;

    public void SetPurchaseListener(PurchaseListener listener)
    {
        throw new NotImplementedException();
    }

    public void BuyProductID(string productId)
    {
        throw new NotImplementedException();
    }
}
