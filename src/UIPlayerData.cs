/*
 * Holds player skill data and the key templates under which skills, quests, daily gifts and loot
 * boxes are stored in GameData. UIPlayerData fills its two quest history arrays with 1 and loads
 * owned skills when it is constructed; SaveSkill writes them back under the same keys.
 * DataPlayerRecord offers static helpers for quest completion counts and for the daily gift day
 * and timestamp. OwnedSkill, OwnedQuest and LootBoxHistory carry templates whose placeholders are
 * replaced with a name, id or type before use, plus plain data fields.
 */
using UnityEngine;
using System;

using System.IO.Compression;
using SimpleJSON;
using System.Collections.Generic;

public class UIPlayerData
{
    public int[] arrHisQuestInGame;
    public int[] arrHisQuestOutGame;
    public List<OwnedSkill> listSkill;


    public UIPlayerData()
    {
        listSkill = new List<OwnedSkill>();
        // Sized by each quest class's SUM_ACTION, with every entry starting at 1.
        arrHisQuestInGame = new int[GQuestInGame.SUM_ACTION];
        for (int i = 0; i < arrHisQuestInGame.Length; i++)
        {
            arrHisQuestInGame[i] = 1;
        }

        arrHisQuestOutGame = new int[GQuestOutGame.SUM_ACTION];
        for (int i = 0; i < arrHisQuestOutGame.Length; i++)
        {
            arrHisQuestOutGame[i] = 1;
        }

        // Runs after listSkill exists, since loading appends to it.
        LoadUserData();
    }

    /// <summary>
    /// Persists skills only; the quest arrays are not written here.
    /// </summary>
    public void UpdateData()
    {
        SaveSkill();
    }

    void LoadUserData()
    {
        GetSkill();
    }

    public void SaveSkill()
    {
        for (int i = 0; i < listSkill.Count; i++)
        {
            OwnedSkill skill = listSkill[i];
            // Each key is made by putting the skill's enum name in place of "@?@". GetSkill builds
            // the same four keys, so the two methods must stay in step.
            string idKey = OwnedSkill.KEY_STORE_SKILL.Replace("@?@", skill.nameSkill.ToString());
            string levelKey = OwnedSkill.KEY_STORE_LEVEL_SKILL.Replace("@?@", skill.nameSkill.ToString());
            string powerKey = OwnedSkill.KEY_STORE_POWER_SKILL.Replace("@?@", skill.nameSkill.ToString());
            string numUpgradeKey = OwnedSkill.KEY_STORE_NUM_UPGRADE.Replace("@?@", skill.nameSkill.ToString());
            GameData.Instance.AddValue(idKey, skill.idSkill);
            GameData.Instance.AddValue(levelKey, skill.level);
            GameData.Instance.AddValue(numUpgradeKey, skill.num_upgrade);
            GameData.Instance.AddValue(powerKey, skill.power);
        }
    }

    void GetSkill()
    {
        // Probes every skill in the upgrade config's train table. A skill is loaded only when its
        // id key exists; missing level, upgrade count or power fall back to 0.
        foreach (var item in UIConfig.Instance.GetUpgradeConfig().dicTrainConfig)
        {
            string idKey = OwnedSkill.KEY_STORE_SKILL.Replace("@?@", item.Value.nameSkill.ToString());
            string levelKey = OwnedSkill.KEY_STORE_LEVEL_SKILL.Replace("@?@", item.Value.nameSkill.ToString());
            string powerKey = OwnedSkill.KEY_STORE_POWER_SKILL.Replace("@?@", item.Value.nameSkill.ToString());
            string numUpgradeKey = OwnedSkill.KEY_STORE_NUM_UPGRADE.Replace("@?@", item.Value.nameSkill.ToString());
            if (GameData.Instance.NodeHasKey(idKey))
            {
                OwnedSkill sk = new OwnedSkill();
                sk.level = GameData.Instance.GetNodeIntValue(levelKey, 0);
                sk.nameSkill = item.Value.nameSkill;
                sk.num_upgrade = GameData.Instance.GetNodeIntValue(numUpgradeKey, 0);
                sk.power = GameData.Instance.GetNodeFloatValue(powerKey, 0f);
                // The id comes from the config by name, not from the stored id value.
                sk.idSkill = UIConfig.Instance.GetUpgradeConfig().GetIdSkillFromName(sk.nameSkill);
                listSkill.Add(sk);
            }
        }
    }
}

public class DataPlayerRecord
{
    public static string krc_time_done_quest_in_quest_mode = "krc_time_done_quest_@1@_in_@2@";
    public static string krc_cur_day_daily_gift = "krc_cur_day_daily_gift";
    public static string krc_time_received_daily_gift = "krc_time_received_daily_gift";

    public static void SaveCountFinishQuest(string quest_mode, string quest)
    {
        string keyStore = krc_time_done_quest_in_quest_mode.Replace("@1@", quest);
        keyStore = keyStore.Replace("2", quest_mode);
        // An absent key reads as -1, so the first call stores 0 and the next stores 1.
        int value = GameData.Instance.GetNodeIntValue(keyStore, -1);
        value += 1;
        GameData.Instance.AddValue(keyStore, value);

        // Also forwards the completion to dataKeeper's own counter.
        GameData.Instance.dataKeeper.CountFinishQuest(quest_mode, quest);
    }

    public static int GetCountFinishQuest(string quest_mode, string quest)
    {
        string keyStore = krc_time_done_quest_in_quest_mode.Replace("@1@", quest);
        keyStore = keyStore.Replace("2", quest_mode);
        // Returns -1 when nothing has been saved for this quest and mode.
        return GameData.Instance.GetNodeIntValue(keyStore, -1);
    }

    public static void SetDayDailyGift(int day)
    {
        GameData.Instance.AddValue(krc_cur_day_daily_gift, day);
    }

    public static int GetCurDayDailyGift()
    {
        // -1 means no day has been set.
        return GameData.Instance.GetNodeIntValue(krc_cur_day_daily_gift, -1);
    }

    public static void SetTimeReceivedDailyGift()
    {
        // Stored as local time in the current culture's format; CheckExpireDailyGift parses it
        // back with TryParse under the same culture.
        string time = System.DateTime.Now.ToString();
        GameData.Instance.AddValue(krc_time_received_daily_gift, time);
    }

    public static bool CheckExpireDailyGift()
    {
        string strDate = GameData.Instance.GetNodeStringValue(krc_time_received_daily_gift, "null");

        // The "null" default marks a gift never received, which counts as expired.
        if (strDate.Equals("null"))
        {
            return true;
        }
        else
        {
            DateTime updatedDate;
            // A stored string that cannot be parsed leaves the gift unexpired.
            if (DateTime.TryParse(strDate, out updatedDate))
            {
                // Days counts whole days, so 23 hours 59 minutes gives 0 (not expired) and 24
                // hours gives 1 (expired).
                if (System.DateTime.Now.Subtract(updatedDate).Days >= 1)
                {
                    return true;
                }
            }
        }
        return false;
    }
}

public class OwnedSkill
{
    /// <summary>
    /// Templates in which "@?@" is replaced with the skill's enum name.
    /// </summary>
    public static string KEY_STORE_SKILL = "skill_@?@";
    public static string KEY_STORE_NAME_SKILL = "skill_@?@_name";
    public static string KEY_STORE_POWER_SKILL = "skill_@?@_power";
    public static string KEY_STORE_LEVEL_SKILL = "skill_@?@_level";
    public static string KEY_STORE_NUM_UPGRADE = "skill_@?@_num_upgrade";

    public PILOT_SKILL nameSkill;
    public int idSkill;
    public float power;
    public int level;
    public int num_upgrade;

}

public class OwnedQuest
{
    public static string KEY_STORE_LEVEL_QUEST_IN_GAME = "key_store_level_quest_in_game_@id@";
    public static string KEY_STORE_LEVEL_QUEST_OUT_GAME = "key_store_level_quest_out_game_@id@";

    public static string KEY_STORE_TIME_DAILY_QUEST = "time_daily";
    public static string KEY_STORE_DAILY_QUEST = "daily_quest";
    public static string KEY_STORE_SUM_DAILY_QUEST = "sum_daily_quest";

    public static string KEY_STORE_TIME_WEEKY_QUEST = "time_weeky";
    public static string KEY_STORE_WEEKY_QUEST = "weeky_quest";
    public static string KEY_STORE_SUM_WEEKY_QUEST = "sum_weeky_quest";

    public static string KEY_STORE_QUEST_TYPE = "@type@_quest_type_@id@";

    public static string KEY_STORE_QUEST_PROPERTY = "@type@_quest_property_@id@";
    public static string KEY_STORE_QUEST_IDQUEST = "@type@_quest_id_quest_@id@";
    public static string KEY_STORE_QUEST_LEVEL = "@type@_quest_level_@id@";
    public static string KEY_STORE_QUEST_CURPROGRESS = "@type@_quest_cur_progress_@id@";
    public static string KEY_STORE_QUEST_CLAIMED = "@type@_quest_@id@_is_claimed";
    public QUEST_PROPER questProperty;
    public QUEST_TYPE questType;
    public int idQuest;
    public int levelQuest;
    public int curProgress;
    public int isClaim;
    public string timeQuest;

}

public class LootBoxHistory
{
    /// <summary>
    /// "@?@" is replaced to form one key per loot box.
    /// </summary>
    public static string KEY_STORE_LOOT_BOX = "key_store_loot_box_@?@";
}
