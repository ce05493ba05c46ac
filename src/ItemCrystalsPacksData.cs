/*
 * Inspector data for one crystal pack offer: its store product, rewards, shown price, and the
 * level range and hour limit that PopupCustomOfferController checks when it picks and times an
 * offer.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemCrystalsPacksData : MonoBehaviour
{
    public string mProductId;
    public TypeCrystalsPacks typeCrystalsPacks;
    public List<ItemCystalsPacksValue> mListItemReward = new List<ItemCystalsPacksValue>();
    public string Price;
    public int priority;
    public int level_min;
    public int level_max;
    public int salePercent;
    public int sum_iap;
    public int sum_ship_parts;
    public int sum_use_revive;
    public int time_exists;
}
