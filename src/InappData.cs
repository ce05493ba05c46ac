/// <summary>
/// Plain record of one product's value, cost, purchase count and expiry.
/// </summary>
public class InappData
{
    public string productId;
    public float productValue;
    public float productCost;
    public int purchaseTimes;
    public int expireTime;

    public InappData()
    {
    }
}
