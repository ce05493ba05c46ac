/*
 * Wraps a ScriptableObject list of daily gift entries, each a day label, reward item and amount,
 * and looks entries up by zero-based index.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyGiftConfig {
    private InventDailyGift _inventGift;
    
    public DailyGiftConfig(InventDailyGift giftConfig)
    {
        _inventGift = giftConfig;
    }

    public List<DailyGiftCFG> GetListDailyGift()
    {
        return _inventGift.listDailyGiftCfg;
    }

    public DailyGiftCFG GetGiftConfig(int day)
    {
        // Indices at or past the list count return null rather than throwing.
        if(day < _inventGift.listDailyGiftCfg.Count)
            return _inventGift.listDailyGiftCfg[day];
        return null;
    }
}

[System.Serializable]
public class DailyGiftCFG
{
    public string strDay;
    public ITEM_NAME nameReward;
    public float sumReward;
}

public class InventDailyGift: ScriptableObject
{
    public List<DailyGiftCFG> listDailyGiftCfg = new List<DailyGiftCFG>();
}
