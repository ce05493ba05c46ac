/*
 * Bundles an item's id, name, drop rate, per-level cap and a custom flag.
 */
using UnityEngine;

public struct LevelDropItem
{
    public string itemId;
    public string itemName;
    public float dropRate;
    public int maxItemPerLevel;
    public bool useCustom;
}
