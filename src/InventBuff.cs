/*
 * Asset holding buff items; each has an item name, a name and description text, and a leftHour
 * value that defaults to 24.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class BuffItem
{
    public ITEM_NAME itemName;
    public string name;
    public string desc;
    public float leftHour = 24;
}
[System.Serializable]
public class InventBuff : ScriptableObject
{
    public List<BuffItem> listBuffItem;
}
