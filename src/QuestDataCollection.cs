public class QuestDataCollection
{
    public static QuestDataCollection Instance;

    public void KilledEnemy(ENEMY_NAME enemyName)
    {
        throw new System.NotImplementedException();
    }

    public void KillMiniBoss()
    {
        throw new System.NotImplementedException();
    }

    public void PassWaveEndlessMode()
    {
        throw new System.NotImplementedException();
    }

    public void PassWaveXEndlessAchievements(int wavePassed)
    {
        throw new System.NotImplementedException();
    }

    public void CollectPowerUp()
    {
        throw new System.NotImplementedException();
    }

    public void EnableShield()
    {
        throw new System.NotImplementedException();
    }

    public void DisableShield()
    {
        throw new System.NotImplementedException();
    }

    public void UseBoosterAchivements()
    {
        throw new System.NotImplementedException();
    }

    public void UseRevive()
    {
        throw new System.NotImplementedException();
    }

    public void EvolveShip()
    {
        throw new System.NotImplementedException();
    }

    public void Upgrade2Times()
    {
        throw new System.NotImplementedException();
    }

    public void SpendGold(float gold)
    {
        throw new System.NotImplementedException();
    }

    public void SpendCrystal(float crystal)
    {
        throw new System.NotImplementedException();
    }
}
