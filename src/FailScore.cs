/// <summary>
/// A plain record holding a level number, a score and a last-update value.
/// </summary>
public class FailScore
{
    public int level;
    public int score;
    public int lastUpdate;
}
