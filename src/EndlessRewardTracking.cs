public class EndlessRewardTracking
{
    /// <summary>
    /// The rewards array is never allocated here, so it stays null until assigned.
    /// </summary>
    public int[] rewards;
    public int receivedRewardTime;

    public EndlessRewardTracking()
    {
    }
}
