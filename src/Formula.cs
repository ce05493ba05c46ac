public static class Formula
{
    public static float GetShipPower(int level, int evolve, float rarityMod)
    {
        throw new System.NotImplementedException();
    }

    public static float GetDronePower(int level, int evolve, float rarityMod)
    {
        throw new System.NotImplementedException();
    }

    public static float GetShipUpgradeModifier(int level)
    {
        throw new System.NotImplementedException();
    }

    public static float UpgradeShipCost(int level)
    {
        throw new System.NotImplementedException();
    }

    public static int GetPieceCostToEvolveShip(int evolve)
    {
        throw new System.NotImplementedException();
    }

    public static int GetEndlessStartWaveNumber(int level, int evolve, float rarityMod)
    {
        throw new System.NotImplementedException();
    }

    public static float GetEndLessMobHp(int wave)
    {
        throw new System.NotImplementedException();
    }

    public static float GetEndlessWaveGold(WaveType waveType, bool spawnHoarder, ref int waveCount)
    {
        throw new System.NotImplementedException();
    }
}
