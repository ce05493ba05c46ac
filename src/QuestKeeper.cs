using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The quests of the quest table (Data/Configs/QuestConfig), kept in PlayerPrefs. Entries whose name
/// ends in _ACHIEVEMENTS are achievements, kept for good and stepping through their reward list; the
/// others are the daily quests, dealt anew when the day turns.
/// </summary>
public class QuestKeeper
{
    private const string KEY_QUEST = "quest_keeper";
    public List<IQuest> listDailyQuest = new List<IQuest>();
    public List<IQuest> listAchievementsQuest = new List<IQuest>();
    public bool isHasDailyGift;
    private Dictionary<string, QUEST_TYPE2> dicType = new Dictionary<string, QUEST_TYPE2>();
    private Dictionary<string, List<QuestReward>> dicReward = new Dictionary<string, List<QuestReward>>();

    public QuestKeeper()
    {
        InventoryQuest cfg = Resources.Load<InventoryQuest>("Data/Configs/QuestConfig");
        foreach (QuestKillingConfig c in cfg.cfgkillingQuest) AddConfig(QUEST_TYPE2.KILLER, c.type.ToString(), c.listConfigReward);
        foreach (QuestSpendConfig c in cfg.cfgSpendQuest) AddConfig(QUEST_TYPE2.SPEND, c.type.ToString(), c.listConfigReward);
        foreach (QuestPerformConfig c in cfg.cfgPerformanceQuest) AddConfig(QUEST_TYPE2.PERFORMANCE, c.type.ToString(), c.listConfigReward);
        foreach (QuestItemConfig c in cfg.cfgItemQuest) AddConfig(QUEST_TYPE2.ITEM, c.type.ToString(), c.listConfigReward);
        foreach (QuestDiversityConfig c in cfg.cfgDiversityQuest) AddConfig(QUEST_TYPE2.DIVERSITY, c.type.ToString(), c.listConfigReward);
        foreach (QuestBossConfig c in cfg.cfgBossQuest) AddConfig(QUEST_TYPE2.BOSSKILLER, c.type.ToString(), c.listConfigReward);
        foreach (QuestAdsConfig c in cfg.cfgAdsQuest) AddConfig(QUEST_TYPE2.ADS, c.type.ToString(), c.listConfigReward);
        foreach (QuestLoginConfig c in cfg.cfgLoginQuest) AddConfig(QUEST_TYPE2.LOGIN, c.type.ToString(), c.listConfigReward);

        string json = PlayerPrefs.GetString(KEY_QUEST, string.Empty);
        if (json != string.Empty)
        {
            List<IQuest>[] saved = JsonConvert.DeserializeObject<List<IQuest>[]>(json);
            listDailyQuest = saved[0];
            listAchievementsQuest = saved[1];
        }
        // Achievements missing from the save (a new player's, or new in the table) start with no progress.
        foreach (string quest in dicType.Keys)
        {
            if (quest.EndsWith("_ACHIEVEMENTS") && GetQuest(quest) == null)
            {
                listAchievementsQuest.Add(new IQuest { quest = quest, strTypeQuest = dicType[quest] });
            }
        }
        CheckRefeshDailyQuest();
    }

    private void AddConfig(QUEST_TYPE2 type, string quest, List<QuestReward> rewards)
    {
        dicType[quest] = type;
        dicReward[quest] = rewards;
    }

    /// <summary>
    /// A daily quest comes before an achievement; null when the table has no such quest.
    /// </summary>
    public IQuest GetQuest(string questName)
    {
        return listDailyQuest.Find(q => q.quest == questName) ?? listAchievementsQuest.Find(q => q.quest == questName);
    }

    /// <summary>
    /// Once the day has turned (DataKeeper's daily stamp), deals new daily quests, opens the day's gift
    /// and counts the day's login.
    /// </summary>
    public void CheckRefeshDailyQuest()
    {
        if (!GameData.Instance.dataKeeper.IsRefreshDailyQuest())
        {
            return;
        }
        GameData.Instance.dataKeeper.CreateNewDailyQuestTime();
        listDailyQuest = new List<IQuest>();
        foreach (string quest in dicType.Keys)
        {
            if (!quest.EndsWith("_ACHIEVEMENTS"))
            {
                listDailyQuest.Add(new IQuest { quest = quest, strTypeQuest = dicType[quest] });
            }
        }
        isHasDailyGift = true;
        AddProgress(QUEST_LOGIN.LOGIN.ToString(), 1);
        SaveQuest();
    }

    public void SaveQuest()
    {
        PlayerPrefs.SetString(KEY_QUEST, JsonConvert.SerializeObject(new[] { listDailyQuest, listAchievementsQuest }));
    }

    public QuestReward GetReward(IQuest quest)
    {
        return dicReward[quest.quest][quest.level];
    }

    public string GetProgressText(IQuest quest)
    {
        return quest.quest + " " + quest.progress + "/" + GetReward(quest).sumValQuest;
    }

    /// <summary>
    /// One progress line a quest.
    /// </summary>
    public string GetProgressText(List<IQuest> quests)
    {
        return string.Join("\n", quests.ConvertAll(GetProgressText));
    }

    public void AddProgress(string questName, int amount)
    {
        IQuest quest = GetQuest(questName);
        if (quest != null)
        {
            SetProgress(quest, quest.progress + amount);
        }
    }

    /// <summary>
    /// A quest that reaches its target during play opens the in-play quest popup.
    /// </summary>
    public void SetProgress(IQuest quest, int progress)
    {
        quest.progress = progress;
        if (!quest.isFinish && progress >= GetReward(quest).sumValQuest)
        {
            quest.isFinish = true;
            if (UINaviInGame.Instance != null)
            {
                UINaviInGame.Instance.ShowPopupQuestInGame();
            }
        }
    }

    /// <summary>
    /// Grants a finished step's reward once. An achievement then moves on to its next step, if its
    /// reward list has one, keeping its progress.
    /// </summary>
    public bool ClaimQuest(IQuest quest)
    {
        if (!quest.isFinish || quest.questFinishViewed)
        {
            return false;
        }
        QuestReward reward = GetReward(quest);
        UIPlayerInfor.Instance.AddReward(reward.itemReward, reward.sumReward);
        if (quest.level + 1 < dicReward[quest.quest].Count)
        {
            quest.level++;
            quest.isFinish = false;
            SetProgress(quest, quest.progress);
        }
        else
        {
            quest.questFinishViewed = true;
        }
        SaveQuest();
        return true;
    }
}
