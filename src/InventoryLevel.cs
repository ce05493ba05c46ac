/*
 * Asset that holds the number of levels; LevelConfig reads it.
 */
using UnityEngine;

public class InventoryLevel : ScriptableObject
{
    public int levelCount;
}
