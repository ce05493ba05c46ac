/// <summary>
/// Plain per-level record of play and win counts, star tallies, revives and three condition values,
/// with no logic.
/// </summary>
public class LevelProgress
{
    public int level;
    public int totalPlayedTimes;
    public int winTimes;
    public int star;
    public int oneStarCount;
    public int twoStarCount;
    public int threeStarCount;
    public int totalRevive;
    public int conditionOne;
    public int conditionTwo;
    public int conditionThree;

    public LevelProgress()
    {
    }
}
