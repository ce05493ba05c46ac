public class EndlessRewardTracking
{
    /// <summary>
    /// One mark for each of the six endless milestones; a new save starts with none received.
    /// </summary>
    public int[] rewards = new int[6];
    public int receivedRewardTime;

    public EndlessRewardTracking()
    {
    }
}
