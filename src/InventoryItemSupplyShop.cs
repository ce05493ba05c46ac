/*
 * Asset that holds the supply shop's configs, one for each supply type.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryItemSupplyShop : ScriptableObject
{
    public List<ItemSupplyShopConfig> listItemSupplyShop;
}
