/// <summary>
/// Plain holder of a current day and a gift-receive time.
/// </summary>
public class DailyGiftProgress
{
    public int curDay;
    public int receiveGiftTime;

    public DailyGiftProgress()
    {
    }
}
