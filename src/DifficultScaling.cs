/*
 * Difficulty tuning numbers, with per-level rows in difficults and per-behavior rows in
 * mobBehaviorDifficults.
 */
using System.Collections.Generic;

public class DifficultScaling
{
    public float baseShipPower;
    public float bulletSpeed;
    public float baseMod;
    public float maxMod;
    public float modChange;
    public float endlessFirstWaveDif;
    public float endlessScaleFactor;
    public float minBossDifficult;
    public float maxBossDifficult;
    public List<Difficult> difficults;
    public List<MobBehaviorDifficult> mobBehaviorDifficults;
}
