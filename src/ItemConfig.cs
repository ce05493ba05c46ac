/*
 * Builds lookup tables over an InventoryItem asset so that sprites and item entries can be found
 * by ITEM_NAME. The constructor copies ship pieces, training items, other items and drone parts
 * into four dictionaries. Each lookup method checks them in that fixed order and returns null when
 * no table holds the name. The list and range accessors pass straight through to the wrapped
 * asset, so they reflect its current contents.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemConfig {

    InventoryItem InventItem;

    Dictionary < ITEM_NAME, ItemOutGame> dicItemPieceShip;
    Dictionary<ITEM_NAME, ItemOutGame> dicItemSkill;
    Dictionary<ITEM_NAME, ItemOutGame> dicItemOther;
    Dictionary<ITEM_NAME, ItemOutGame> dicItemDronePart;

    /// <summary>
    /// Dictionary.Add throws if one list holds the same itemName twice. The same name in two
    /// different lists is allowed, and lookups then return the ship piece entry first, then
    /// training, other, then drone part. Universal pieces are not indexed.
    /// </summary>
    public ItemConfig(InventoryItem itemConfigs)
    {
        InventItem = itemConfigs;

        dicItemPieceShip = new Dictionary<ITEM_NAME, ItemOutGame>();
        dicItemSkill = new Dictionary<ITEM_NAME, ItemOutGame>();
        dicItemOther = new Dictionary<ITEM_NAME, ItemOutGame>();
        dicItemDronePart = new Dictionary<ITEM_NAME, ItemOutGame>();

        for (int i = 0; i < itemConfigs.listItemShipPiece.Count; i++)
        {
            var item = itemConfigs.listItemShipPiece[i];
            dicItemPieceShip.Add(item.itemName, item);
        }

        for (int i = 0; i < itemConfigs.listItemTraining.Count; i++)
        {
            var item = itemConfigs.listItemTraining[i];
            dicItemSkill.Add(item.itemName, item);
        }

        for (int i = 0; i < itemConfigs.listItemOther.Count; i++)
        {
            var item = itemConfigs.listItemOther[i];
            dicItemOther.Add(item.itemName, item);
        }

        for (int i = 0; i < itemConfigs.listDronePart.Count; i++)
        {
            var item = itemConfigs.listDronePart[i];
            dicItemDronePart.Add(item.itemName, item);
        }

    }

    /// <summary>
    /// Returns the asset's own list, not a copy, so changes made by callers reach the asset.
    /// </summary>
    public List<ItemOutGame> GetListSpriteShipPieces()
    {
        return InventItem.listItemShipPiece;
    }
    public List<ItemOutGame> GetListSpriteTrainning()
    {
        return InventItem.listItemTraining;
    }
    public List<ItemOutGame> GetListSpriteOther()
    {
        return InventItem.listItemOther;
    }
    /// <summary>
    /// A new combined list is built on every call.
    /// </summary>
    public List<ItemOutGame> GetListSpriteInOrderType()
    {
        return InventItem.GetListItemInOderType();
    }
    public Vector2 GetRangeItemPeiceShip()
    {
        return InventItem.GetRangeItemTypeShipPeice();
    }
    public Vector2 GetRangeItemTrainingPilot()
    {
        return InventItem.GetRangeItemTypeTraining();
    }

    /// <summary>
    /// Counts only other, training and ship piece items; universal pieces and drone parts are not
    /// included.
    /// </summary>
    public int GetSumItem()
    {
        return InventItem.listItemOther.Count + InventItem.listItemTraining.Count + InventItem.listItemShipPiece.Count;
    }

    /// <summary>
    /// For a name found in none of the four tables, such as a universal piece, this returns null,
    /// so callers must handle a missing sprite.
    /// </summary>
    public Sprite GetSpriteItemWithName(ITEM_NAME name)
    {
        //ship piece
        if (dicItemPieceShip.ContainsKey(name))
        {
            return dicItemPieceShip[name].spriteItem;
        }
        //skill
        if (dicItemSkill.ContainsKey(name))
        {
            return dicItemSkill[name].spriteItem;
        }
        //other
        if (dicItemOther.ContainsKey(name))
        {
            return dicItemOther[name].spriteItem;
        }

        if (dicItemDronePart.ContainsKey(name))
        {
            return dicItemDronePart[name].spriteItem;
        }


        return null;
    }

    /// <summary>
    /// Hands out the live dictionary, so adding or removing entries changes later lookups.
    /// </summary>
    public Dictionary<ITEM_NAME, ItemOutGame> GetListItemPieceShip()
    {
        return dicItemPieceShip;
    }

    public Sprite GetSpriteBgItem(ITEM_NAME name)
    {
        //ship piece
        if (dicItemPieceShip.ContainsKey(name))
        {
            return dicItemPieceShip[name].spriteBgItem;
        }
        //skill
        if (dicItemSkill.ContainsKey(name))
        {
            return dicItemSkill[name].spriteBgItem;
        }
        //other
        if (dicItemOther.ContainsKey(name))
        {
            return dicItemOther[name].spriteBgItem;
        }

        if (dicItemDronePart.ContainsKey(name))
        {
            return dicItemDronePart[name].spriteBgItem;
        }
        return null;
    }

    public ItemOutGame GetConfig(ITEM_NAME itemName)
    {
        if (dicItemPieceShip.ContainsKey(itemName))
        {
            return dicItemPieceShip[itemName];
        }
        //skill
        if (dicItemSkill.ContainsKey(itemName))
        {
            return dicItemSkill[itemName];
        }
        //other
        if (dicItemOther.ContainsKey(itemName))
        {
            return dicItemOther[itemName];
        }
        if (dicItemDronePart.ContainsKey(itemName))
        {
            return dicItemDronePart[itemName];
        }

        return null;
    }

}
