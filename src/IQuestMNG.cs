using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The quest tab: the daily quests (TAB_DAILY) or the achievements, one line a quest, with the claim
/// and go buttons of a line pressed by its index. Also the listener that a GQuest calls back.
/// </summary>
public class IQuestMNG : SingletonLayer<IQuestMNG>, QuestMNG
{
    [SerializeField] private Text txtQuests;
    private QUEST_TAB curTab;

    private List<IQuest> CurrentList()
    {
        QuestKeeper keeper = GameData.Instance.questKeeper;
        return curTab == QUEST_TAB.TAB_DAILY ? keeper.listDailyQuest : keeper.listAchievementsQuest;
    }

    void OnEnable()
    {
        ShowList();
    }

    private void ShowList()
    {
        txtQuests.text = GameData.Instance.questKeeper.GetProgressText(CurrentList());
    }

    public void SwitchQuestTab(int tab)
    {
        curTab = (QUEST_TAB)tab;
        ShowList();
    }

    public void ClaimQuest(int index)
    {
        if (GameData.Instance.questKeeper.ClaimQuest(CurrentList()[index]))
        {
            ShowList();
            CheckLiveTime.Instance.ShowNotiFinishQuest();
        }
    }

    /// <summary>
    /// Runs the action of the GQuest of the same kind: spending ones take the evolve quest's (id 3,
    /// the upgrade tab), the others the kill quest's (id 0, the level map).
    /// </summary>
    public void GoQuest(int index)
    {
        IQuestInfor quest;
        if (CurrentList()[index].strTypeQuest == QUEST_TYPE2.SPEND)
        {
            quest = new GQuestOutGame();
            quest.InitQuest(3);
        }
        else
        {
            quest = new GQuestInGame();
            quest.InitQuest(0);
        }
        quest.GetAction().Invoke();
    }

    public void CallBack_UpdateLevelQuest(QUEST_PROPER questProperty, int idQuest)
    {
        ShowList();
    }

    public void CallBack_UpdateQuest()
    {
        ShowList();
    }
}
