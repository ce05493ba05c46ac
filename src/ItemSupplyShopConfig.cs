/*
 * Serializable entry that pairs one supply type with its list of properties.
 */
using System.Collections.Generic;

[System.Serializable]
public class ItemSupplyShopConfig
{
    public ItemSupplyType type;
    public List<ItemSupplyProperties> listItemSupplyProperties;
}
