/*
 * Describes one owned ship; both filled constructors start it at level 1 and evolve 0.
 */
using UnityEngine;

public class ShipInfo
{
    public int shipId;
    public int power;
    public int evolve;
    public int level;
    public SHIP_NAME shipName;

    public ShipInfo()
    {
    }

    public ShipInfo(int shipId, SHIP_NAME shipName)
    {
        this.shipId = shipId;
        this.evolve = 0;
        this.level = 1;
        // The config key is "Ship" plus the one-based ID padded to two digits, so shipId 4 reads
        // "Ship05".
        this.power = (int)Formula.GetShipPower(level, evolve, GameData.Instance.ships["Ship" + (shipId + 1).ToString("00")].rarityMod);
        this.shipName = shipName;
    }

    /// <summary>
    /// Power is taken as given, so no config lookup happens.
    /// </summary>
    public ShipInfo(int shipId, SHIP_NAME shipName, int power)
    {
        this.shipId = shipId;
        this.power = power;
        this.evolve = 0;
        this.level = 1;
        this.shipName = shipName;
    }
}
