/*
 * Shared enums and structs: currency earning sources, spending targets, a vertical or horizontal
 * alignment choice, and value types for a wave's enemy groups and for the chosen wave with its
 * behavior and power-up options.
 */
using System.Collections.Generic;
using UnityEngine;

public enum ALIGN_TYPE
{
	VERTICAL,
	HORIZONTAL
}
public enum EarnSource
{
    campaign,
    buff_gold,
    reward_ads,
    dailygift,
    dailyquest,
    weeklyquest,
    endless,
    gacha,
    purchase,
    supply_shop,
    bonus,
    achievement
}

public enum SpentOn
{
    upgrade,
    revive,
    revive_x1,
    revive_x2,
    revive_x4,
    evolve,
    unlock,
    gacha,
    gacha_x1,
    gacha_x5,
    supply_shop,
    booster,
}

public enum NormalEntry
{
    Leap = 0
}

public struct EnemySet
{
    public bool useDifficultScaling;
    /// <summary>
    /// Wave fills this from two-element JSON pairs, using the first element as the key and the
    /// second as the value.
    /// </summary>
    public Dictionary<string,string> enemies;
}

public struct WaveLevel
{
    public int selectedWaveIndex;
    public string waveName;
    public Wave selectedWave;
    public string wN;
    public Dictionary<BehaviorType, bool> behaviorTypes;
    public BehaviorScript behaviorScript;
    public bool swap;
    public bool evolveEnemy;
    public bool dropPowerUp;
    public string powerUpName;
    public int enemySetIndex;
}
