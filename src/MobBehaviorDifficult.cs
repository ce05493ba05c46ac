[System.Serializable]
public class MobBehaviorDifficult
{
    public float difficulty;
    public float bulletSpeed;

    public MobBehaviorDifficult()
    {
    }

    public MobBehaviorDifficult(MobBehaviorDifficult other)
    {
        throw new System.NotImplementedException();
    }

    public void CalculateDifficult(MobBehaviorDifficult lower, MobBehaviorDifficult upper, int enemyCount)
    {
        throw new System.NotImplementedException();
    }
}
