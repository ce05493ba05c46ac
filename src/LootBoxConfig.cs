using System;
using System.Collections.Generic;
using UnityEngine;

public class LootBoxConfig
{
    public LootBoxConfig(InventoryLootBox inventoryLootBox)
    {
        throw new NotImplementedException();
    }

    public InventoryLootBox GetInventoryLootBox()
    {
        throw new NotImplementedException();
    }

    public List<UIReward> GetLootBoxCommon()
    {
        throw new NotImplementedException();
    }

    public List<UIReward> GetLootBoxRare()
    {
        throw new NotImplementedException();
    }

    public List<UIReward> GetLootBoxEpic()
    {
        throw new NotImplementedException();
    }

    public Sprite GetBGReward(ITEM_NAME itemName)
    {
        throw new NotImplementedException();
    }
}
