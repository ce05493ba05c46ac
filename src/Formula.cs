using UnityEngine;

public static class Formula
{
    // Level 1, evolve 0 and rarity 1 give 100; each level adds 10%, each evolve 50%.
    public static float GetShipPower(int level, int evolve, float rarityMod)
    {
        return 100f * rarityMod * GetShipUpgradeModifier(level) * (1f + 0.5f * evolve);
    }

    public static float GetDronePower(int level, int evolve, float rarityMod)
    {
        return 50f * rarityMod * GetShipUpgradeModifier(level) * (1f + 0.5f * evolve);
    }

    public static float GetShipUpgradeModifier(int level)
    {
        return Mathf.Pow(1.1f, level - 1);
    }

    // Gold to go from level to level + 1.
    public static float UpgradeShipCost(int level)
    {
        return Mathf.Round(100f * Mathf.Pow(1.2f, level - 1));
    }

    // Pieces for the evolve stage reached: 10, 20, 40, 80.
    public static int GetPieceCostToEvolveShip(int evolve)
    {
        return 10 << evolve;
    }

    public static int GetEndlessStartWaveNumber(int level, int evolve, float rarityMod)
    {
        return Mathf.Max(1, (int)(GetShipPower(level, evolve, rarityMod) / 100f));
    }

    public static float GetEndLessMobHp(int wave)
    {
        return 10f * Mathf.Pow(1.1f, wave - 1);
    }

    // Each wave of a kind pays 10% more than the last one of that kind; a hoarder doubles it.
    public static float GetEndlessWaveGold(WaveType waveType, bool spawnHoarder, ref int waveCount)
    {
        waveCount++;
        float gold = waveType == WaveType.Boss ? 500f : waveType == WaveType.MiniBoss ? 200f : waveType == WaveType.Elite ? 100f : 20f;
        gold *= 1f + 0.1f * (waveCount - 1);
        return spawnHoarder ? gold * 2f : gold;
    }
}
