/*
 * Holds a player's currencies, counters, booster data and buff and item lists. Gold, crystal and
 * the free-revive flag each keep an obscured and a plain copy; Set copies obscured to plain, and
 * Get the reverse.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerData
{
    /// <summary>
    /// The obscured defaults match the plain ones, 500 and 10, so both copies agree before any Set
    /// or Get.
    /// </summary>
    public ObscuredInt realGold = 500;
    public int gold = 500;
    public ObscuredInt realCrystal = 10;
    public int crystal = 10;
    public int totalStar;
    public ObscuredBool realFirstReviveFree = false;
    public bool firstReviveFree;
    public int numberFreeRevive;
    public int numberFreeSupplyBox;
    public BoosterData booster = new BoosterData();
    public float stackPurchaseBonusDamage;
    public List<BuffInfo> buffInfos = new List<BuffInfo>();
    public List<ItemInfo> itemInfos = new List<ItemInfo>();

    public PlayerData()
    {
    }

    public void Set()
    {
        gold = realGold;
        crystal = realCrystal;
        firstReviveFree = realFirstReviveFree;
    }

    public void Get()
    {
        realCrystal = crystal;
        realGold = gold;
        realFirstReviveFree = firstReviveFree;
    }
}
