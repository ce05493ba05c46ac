/// <summary>
/// Bullet speed entry keyed by difficulty; the copy constructor clones a table entry, and
/// CalculateDifficult then sets its bullet speed by linear interpolation between the speeds of two
/// entries, through Static.DifficultStatCalculate.
/// </summary>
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
        difficulty = other.difficulty;
        bulletSpeed = other.bulletSpeed;
    }

    // Takes the stats between the two table entries around this difficulty.
    public void CalculateDifficult(MobBehaviorDifficult lower, MobBehaviorDifficult upper, int enemyCount)
    {
        bulletSpeed = Static.DifficultStatCalculate(difficulty, lower.difficulty, upper.difficulty, lower.bulletSpeed, upper.bulletSpeed);
    }
}
