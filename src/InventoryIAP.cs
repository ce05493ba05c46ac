/*
 * Asset listing in-app products. Each entry holds a Unity Purchasing product type, a price, a
 * reward list, a per-day reward with its amount and day count, price text, and an availability
 * flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

[System.Serializable]
public class ProductConfig
{
    public string nameProduct;
    public ProductType type;

    public float price = 0;

    public List<UIReward> listReward;

    public ITEM_NAME rewardPerDay;
    public float sumRewardPerDay;
    public int sumDayExceed;

    public string priceString;
    public bool availableToPurchase = true;

}


[System.Serializable]
public class InventoryIAP : ScriptableObject
{
    public List<ProductConfig> listIAP;
}
