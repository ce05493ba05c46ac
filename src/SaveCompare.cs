/*
 * Groups campaign progress, currency totals, ship counts, a sync time and a device id for one
 * save.
 */
using UnityEngine;

public struct SaveCompare
{
    public int maxCampainLevel;
    public int maxCampainHardLevel;
    public int gold;
    public int crystal;
    public int shipUnlockedCount;
    public int totalShipUpgradeLevel;
    public int syncTime;
    public string deviceId;
}
