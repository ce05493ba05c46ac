/*
 * Serializable supply entry for one item, holding its prices, currency, buff time, count and type,
 * and active by default.
 */
using UnityEngine;

[System.Serializable]
public class ItemSupplyProperties
{
    public ITEM_NAME itemName;
    public int Cost;
    public ItemSupplyTypeCurrency TypeCurrency;
    public int CostDiscount;
    public int timeBuff;
    
    public int sumItem;

    public ItemSupplyType itemSupplyType;

    public bool IsActive = true;
}
