/*
 * Asset for loot box odds and contents: two percentages tied to rare and epic, and reward lists
 * for the common, rare and epic tiers.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InventoryLootBox : ScriptableObject
{
    public float percentFocusRare;
    public float percentFocusEpic;
    public List<UIReward> listCommondReward;
    public List<UIReward> listRareReward;
    public List<UIReward> listEpic;
}
