/// <summary>
/// Plain holder of a product ID, remaining days and a receive time.
/// </summary>
public class DailyGiftPack
{
    public string productId;
    public int remainDays;
    public int recieveCrystalTime;

    public DailyGiftPack()
    {
    }
}
