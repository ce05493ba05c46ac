/*
 * Wraps an InventoryItemSupplyShop and returns its listItemSupplyShop, the per-type offer pools
 * SupplyKeeper draws from when building a new shop.
 */
using System.Collections.Generic;
using UnityEngine;

public class SupplyShopConfig
{
    private InventoryItemSupplyShop _inventoryItemSupplyShop;

    public SupplyShopConfig(InventoryItemSupplyShop inventoryItemSupplyShop)
    {
        _inventoryItemSupplyShop = inventoryItemSupplyShop;
    }

    public List<ItemSupplyShopConfig> GetItemSupplyShopConfig()
    {
        return _inventoryItemSupplyShop.listItemSupplyShop;
    }
}
