/*
 * Asset for quest rewards. Each of eight quest categories gets a list of configs, and each config
 * pairs a category enum value with a list of QuestReward entries. QuestReward extends UIReward
 * with an extra sumValQuest number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class QuestReward:UIReward
{
    public float sumValQuest;
    /// <summary>
    /// Passes GOLD_SMALL_AMOUNT and 0 to the UIReward constructor, so each new QuestReward starts
    /// from those two arguments before any other value is set.
    /// </summary>
    public QuestReward():base(ITEM_NAME.GOLD_SMALL_AMOUNT,0)
    {

    }
}

/// <summary>
/// Each quest config below has the same shape and differs only in which quest enum its type field
/// uses.
/// </summary>
[Serializable]
public class QuestKillingConfig
{
    public QUEST_KILLER type;
    public List<QuestReward> listConfigReward;

}

[Serializable]
public class QuestSpendConfig
{
    public QUEST_SPEND type;
    public List<QuestReward> listConfigReward;
}

[Serializable]
public class QuestPerformConfig
{
    public QUEST_PERFORMANCE type;
    public List<QuestReward> listConfigReward;
}

[Serializable]
public class QuestItemConfig
{
    public QUEST_ITEM type;
    public List<QuestReward> listConfigReward;
}

[Serializable]
public class QuestDiversityConfig
{
    public QUEST_DIVERSITY type;
    public List<QuestReward> listConfigReward;
}

[Serializable]
public class QuestBossConfig
{
    public QUEST_BOSS type;
    public List<QuestReward> listConfigReward;
}

[Serializable]
public class QuestAdsConfig
{
    public QUEST_ADS type;
    public List<QuestReward> listConfigReward;
}

[Serializable]
public class QuestLoginConfig
{
    public QUEST_LOGIN type;
    public List<QuestReward> listConfigReward;
}




[Serializable]
public class InventoryQuest : ScriptableObject {

    public List<QuestKillingConfig> cfgkillingQuest;
    public List<QuestSpendConfig> cfgSpendQuest;
    public List<QuestPerformConfig> cfgPerformanceQuest;
    public List<QuestItemConfig> cfgItemQuest;
    public List<QuestDiversityConfig> cfgDiversityQuest;
    public List<QuestBossConfig> cfgBossQuest;
    public List<QuestAdsConfig> cfgAdsQuest;
    public List<QuestLoginConfig> cfgLoginQuest;


}
