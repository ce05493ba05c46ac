/*
 * Wraps the loot box asset and hands out its common, rare and epic reward lists;
 * Static.GetRarityShipById searches these lists to rank a ship's rarity.
 */
using System.Collections.Generic;
using UnityEngine;

public class LootBoxConfig
{
    private InventoryLootBox _inventoryLootBox;

    public LootBoxConfig(InventoryLootBox inventoryLootBox)
    {
        _inventoryLootBox = inventoryLootBox;
    }

    public InventoryLootBox GetInventoryLootBox()
    {
        return _inventoryLootBox;
    }

    public List<UIReward> GetLootBoxCommon()
    {
        // Returns the asset's own list, so any change a caller makes is seen by every other
        // reader.
        return _inventoryLootBox.listCommondReward;
    }

    public List<UIReward> GetLootBoxRare()
    {
        return _inventoryLootBox.listRareReward;
    }

    public List<UIReward> GetLootBoxEpic()
    {
        return _inventoryLootBox.listEpic;
    }

    public Sprite GetBGReward(ITEM_NAME itemName)
    {
        // Reads from the item config, not from this box's asset.
        return UIConfig.Instance.GetItemConfig().GetSpriteBgItem(itemName);
    }
}
