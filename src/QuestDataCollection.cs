/// <summary>
/// Turns the game's events into progress of the quests of the same name in GameData.questKeeper.
/// </summary>
public class QuestDataCollection : CreateSingleton<QuestDataCollection>
{
    private QuestKeeper keeper
    {
        get { return GameData.Instance.questKeeper; }
    }

    public void KilledEnemy(ENEMY_NAME enemyName)
    {
        keeper.AddProgress(QUEST_KILLER.ANY_ENEMY.ToString(), 1);
        keeper.AddProgress(QUEST_KILLER.ANY_ENEMY_ACHIEVEMENTS.ToString(), 1);
    }

    public void KillMiniBoss()
    {
        keeper.AddProgress(QUEST_BOSS.KILLER_MINIBOSS.ToString(), 1);
    }

    public void PassWaveEndlessMode()
    {
        keeper.AddProgress(QUEST_DIVERSITY.PASS_WAVE_X_ENDLESS.ToString(), 1);
    }

    /// <summary>
    /// The achievement keeps the best run's count of waves passed.
    /// </summary>
    public void PassWaveXEndlessAchievements(int wavePassed)
    {
        IQuest quest = keeper.GetQuest(QUEST_DIVERSITY.PASS_WAVE_X_ENDLESS_ACHIEVEMENTS.ToString());
        if (quest != null && wavePassed > quest.progress)
        {
            keeper.SetProgress(quest, wavePassed);
        }
    }

    public void CollectPowerUp()
    {
        keeper.AddProgress(QUEST_ITEM.POWER_UP_COLLECTED.ToString(), 1);
    }

    // No quest of the table counts shield time or revives.
    public void EnableShield()
    {
    }

    public void DisableShield()
    {
    }

    public void UseRevive()
    {
    }

    public void UseBoosterAchivements()
    {
        keeper.AddProgress(QUEST_SPEND.USE_BOOSTER_ACHIEVEMENTS.ToString(), 1);
    }

    /// <summary>
    /// An evolve counts as an upgrade, as a ship or drone level does.
    /// </summary>
    public void EvolveShip()
    {
        keeper.AddProgress(QUEST_SPEND.UPGRADE.ToString(), 1);
    }

    public void Upgrade2Times()
    {
        keeper.AddProgress(QUEST_SPEND.UPGRADE.ToString(), 1);
    }

    public void SpendGold(float gold)
    {
        keeper.AddProgress(QUEST_SPEND.SPEND_GOLD.ToString(), (int)gold);
    }

    public void SpendCrystal(float crystal)
    {
        keeper.AddProgress(QUEST_SPEND.SPEND_CRYSTAL.ToString(), (int)crystal);
    }
}
