/*
 * Asset holding the out-of-game item catalogue, where each item is a name with an icon and a
 * background sprite. The items are split into five typed lists, which can be flattened into one
 * list and located in it by index ranges.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ItemOutGame
{
    public ITEM_NAME itemName;
    public Sprite spriteItem;
    public Sprite spriteBgItem;
}

[System.Serializable]
public class InventoryItem : ScriptableObject {

    public List<ItemOutGame> listItemShipPiece;
    public List<ItemOutGame> listUniveralPeice;
    public List<ItemOutGame> listItemTraining;
    public List<ItemOutGame> listItemOther;
    public List<ItemOutGame> listDronePart;

    public InventoryItem():base()
    {
        listItemShipPiece = new List<ItemOutGame>();
        listItemTraining = new List<ItemOutGame>();
        listItemOther = new List<ItemOutGame>();
        listDronePart = new List<ItemOutGame>();
       
    }

    /// <summary>
    /// Builds a new list in a fixed order: ship pieces, universal pieces, training items, other
    /// items, then drone parts.
    /// </summary>
    public List<ItemOutGame> GetListItemInOderType()
    {
        var listItem = new List<ItemOutGame>();
        listItem.AddRange(listItemShipPiece);
        listItem.AddRange(listUniveralPeice);
        listItem.AddRange(listItemTraining);
        listItem.AddRange(listItemOther);
        listItem.AddRange(listDronePart);
        return listItem;
    }

    /// <summary>
    /// With 3 ship pieces this returns (0, 2); with none it returns (0, -1).
    /// </summary>
    public Vector2 GetRangeItemTypeShipPeice()
    {
        return new Vector2(0, listItemShipPiece.Count - 1);

    }
    /// <summary>
    /// Starts right after the ship pieces: with 3 ship pieces and 4 training items it returns (3,
    /// 6).
    /// </summary>
    public Vector2 GetRangeItemTypeTraining()
    {
        return new Vector2(listItemShipPiece.Count, listItemShipPiece.Count + listItemTraining.Count - 1);

    }
}
