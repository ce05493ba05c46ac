/*
 * Holds payment totals plus lists of purchase records and daily gift packs, both lists starting
 * empty.
 */
using System.Collections.Generic;

public class PlayerInapp
{
    public float totalPayment;
    public float totalValues;
    public List<InappData> inappDatas = new List<InappData>();
    public List<DailyGiftPack> dailyGiftPacks = new List<DailyGiftPack>();

    public PlayerInapp()
    {
    }
}
