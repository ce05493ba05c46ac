/*
 * Tests quests through QuestKeeper and the quest tab: daily quests counting their events, one-time
 * claims, achievement steps, the daily renewal, the menu badge and go buttons, the no-retry level
 * quest and in-play progress popups. Boot either starts from a fresh data folder or restarts the
 * engine on the existing one, so a test can check what survived in the save. Progress is fed by
 * calling the game's own event sources, such as AddGold and QuestDataCollection, directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static TestWorld;

public class QuestTests
{
    // A booted game (its quests dealt for the day) taken to the main menu, out of the first level.
    static QuestKeeper Boot(bool fresh = true)
    {
        if (fresh)
        {
            TestWorld.Fresh();
        }
        else
        {
            // Engine.Reset keeps the data folder, so the reboot reads the save the previous run
            // left behind.
            Engine.Reset();
        }
        TestWorld.Boot();
        Menu();
        return GameData.Instance.questKeeper;
    }

    static IQuestMNG QuestTab()
    {
        UINavigatorController.instance.SwitchTab(TAB_TYPE.TAB_QUEST);
        // One step lets the tab build its quest view before it is looked up.
        Engine.Step();
        return Object.FindObjectOfType<IQuestMNG>();
    }

    [Fact]
    public void DailyQuestAdvancesWithItsEventAndFinishesAtItsTarget()
    {
        QuestKeeper keeper = Boot();
        IQuest spendGold = keeper.GetQuest(QUEST_SPEND.SPEND_GOLD.ToString());
        // Each gold spent counts once. The second spend finishes the quest, so its target is 2.
        UIPlayerInfor.Instance.AddGold(-1);
        Assert.Equal(1, spendGold.progress);
        Assert.False(spendGold.isFinish);
        UIPlayerInfor.Instance.AddGold(-1);
        Assert.True(spendGold.isFinish);
    }

    [Fact]
    public void FinishedQuestIsClaimedOnceAndKeptInTheSave()
    {
        QuestKeeper keeper = Boot();
        IQuestMNG tab = QuestTab();
        int login = keeper.listDailyQuest.FindIndex(q => q.quest == QUEST_LOGIN.LOGIN.ToString());
        int crystal = GameData.Instance.dataKeeper.Crystal;
        // The login quest is already finished at boot. A double claim pays its 2 crystals only
        // once.
        tab.ClaimQuest(login);
        tab.ClaimQuest(login);
        Assert.Equal(crystal + 2, GameData.Instance.dataKeeper.Crystal);

        // Losing focus before the restart is what lets the claim reach the save that the reboot
        // reads.
        Engine.SendApplicationFocus(false);
        keeper = Boot(false);
        Assert.Equal(crystal + 2, GameData.Instance.dataKeeper.Crystal);
        Assert.True(keeper.GetQuest(QUEST_LOGIN.LOGIN.ToString()).questFinishViewed);
        Assert.False(keeper.ClaimQuest(keeper.GetQuest(QUEST_LOGIN.LOGIN.ToString())));
    }

    [Fact]
    public void AchievementClaimMovesToItsNextStep()
    {
        QuestKeeper keeper = Boot();
        IQuest kills = keeper.GetQuest(QUEST_KILLER.ANY_ENEMY_ACHIEVEMENTS.ToString());
        while (kills.progress < 50)
        {
            QuestDataCollection.Instance.KilledEnemy(ENEMY_NAME.DIVER);
        }
        int gold = GameData.Instance.dataKeeper.Gold;
        // Claiming at 50 kills pays 200 gold and raises the target to 500. Progress stays at 50,
        // so the quest is unfinished and cannot be claimed again.
        Assert.True(keeper.ClaimQuest(kills));
        Assert.Equal(gold + 200, GameData.Instance.dataKeeper.Gold);
        Assert.Equal("ANY_ENEMY_ACHIEVEMENTS 50/500", keeper.GetProgressText(kills));
        Assert.False(kills.isFinish);
        Assert.False(keeper.ClaimQuest(kills));
    }

    [Fact]
    public void DailyQuestsAreRenewedWhenTheDayTurnsAndAchievementsStay()
    {
        QuestKeeper keeper = Boot();
        QuestDataCollection.Instance.KilledEnemy(ENEMY_NAME.DIVER);
        Assert.NotEqual(0, keeper.GetQuest(QUEST_KILLER.ANY_ENEMY.ToString()).progress);
        int kills = keeper.GetQuest(QUEST_KILLER.ANY_ENEMY_ACHIEVEMENTS.ToString()).progress;

        // Moving the creation time back a day makes the day look turned. Running a little over a
        // second gives the keeper time to notice.
        Field<TrackingData>(GameData.Instance.dataKeeper, "trackingData").dailyQuestCreateTime -= 24 * 60 * 60;
        keeper.isHasDailyGift = false;
        Engine.Run(1.1f);

        // Daily progress starts again at 0 while the achievement count is kept, and the daily gift
        // flag comes back.
        Assert.Equal(0, keeper.GetQuest(QUEST_KILLER.ANY_ENEMY.ToString()).progress);
        Assert.Equal(kills, keeper.GetQuest(QUEST_KILLER.ANY_ENEMY_ACHIEVEMENTS.ToString()).progress);
        Assert.True(keeper.isHasDailyGift);
    }

    [Fact]
    public void BadgeShowsAnUnclaimedQuestAndGoLeadsWhereItsQuestSays()
    {
        QuestKeeper keeper = Boot();
        UINavigatorController nav = UINavigatorController.instance;
        GameObject badge = Field<Image>(nav, "img_noti_quest").gameObject;
        // The badge shows at boot because the finished login quest is still unclaimed.
        Assert.True(badge.activeSelf);
        Assert.True(nav.g_tabs_quest.transform.GetChild(0).GetChild(1).gameObject.activeSelf);

        IQuestMNG tab = QuestTab();
        tab.ClaimQuest(keeper.listDailyQuest.FindIndex(q => q.quest == QUEST_LOGIN.LOGIN.ToString()));
        // Claiming the login quest clears the badge, since it was the only unclaimed one.
        Assert.False(badge.activeSelf);

        // A spend quest leads to the upgrade screen. A kill quest loads LevelMap with the
        // play-mode tab, given 2 s to load.
        tab.GoQuest(keeper.listDailyQuest.FindIndex(q => q.strTypeQuest == QUEST_TYPE2.SPEND));
        Engine.Step();
        Assert.NotNull(Object.FindObjectOfType<UIUpgradeController>());
        tab.GoQuest(keeper.listDailyQuest.FindIndex(q => q.quest == QUEST_KILLER.ANY_ENEMY.ToString()));
        Engine.Run(2f);
        Assert.Equal("LevelMap", SceneManager.GetActiveScene().name);
        Assert.NotNull(Object.FindObjectOfType<TabPlayMode>());
    }

    [Fact]
    public void NoRetryQuestSkipsAPassAfterARetryButCountsTheNextClearPass()
    {
        Boot();
        var quest = new GQuestInGame();
        // The quest reports to the quest tab, and is set up for level 3 with 3 also set as the
        // current level.
        quest.SetListener(QuestTab());
        quest.InitQuest(3);
        UIPlayerInfor.Instance.SetCurrentLevel(3);
        // A pass made after using a retry does not count, but the next clean pass finishes the
        // quest.
        quest.UpdateQuestUseTry();
        quest.UpdateQuestPassLevel();
        Assert.Equal("0/1", quest.GetCurrentProgress());
        quest.UpdateQuestPassLevel();
        Assert.Equal("1/1", quest.GetCurrentProgress());
        Assert.True(quest.isDone);
    }

    [Fact]
    public void InPlayPopupsShowQuestProgress()
    {
        QuestKeeper keeper = Boot();
        SceneManager.LoadScene("SceneIngame");
        // Six seconds let the play scene load and start.
        Engine.Run(6f);
        GameObject popup = Field<GameObject>(UINaviInGame.Instance, "popupQuestInGame");
        QuestInGame questInGame = popup.GetComponent<QuestInGame>();
        // Killing a mini boss opens the in-play quest popup with its progress, and the popup
        // closes by itself within about 3 s.
        QuestDataCollection.Instance.KillMiniBoss();
        Assert.True(popup.activeSelf);
        Assert.Contains("KILLER_MINIBOSS 1/1", Field<Text>(questInGame, "txtQuest").text);
        Engine.Run(3.1f);
        Assert.False(popup.activeSelf);

        Field<PopupDefeat>(UINaviInGame.Instance, "popupLose").ShowQuestProgress();
        Engine.Step();
        PopupQuestProgress popupProgress = Object.FindObjectOfType<PopupQuestProgress>();
        string progress = Field<Text>(popupProgress, "txtProgress").text;
        Assert.Contains("KILLER_MINIBOSS 1/1", progress);
        // The defeat screen's progress text holds one line for each daily quest.
        Assert.Equal(keeper.listDailyQuest.Count, progress.Split('\n').Length);
    }
}
