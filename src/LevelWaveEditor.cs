/*
 * Plain struct that bundles one wave's editing settings: the chosen Formation with its names and
 * index, behavior toggles, enemy bindings, wave type and power-up options.
 */
using System.Collections.Generic;
using UnityEngine;

public struct LevelWaveEditor
{
    public Formation selectedFormation;
    public string formationName;
    public string fN;
    public int selectedFormationIndex;
    /// <summary>
    /// In a default struct, all three dictionary fields and the list start as null and must be
    /// created before use.
    /// </summary>
    public Dictionary<BehaviorType, bool> behaviorTypes;
    public BehaviorScript behaviorScript;
    public Dictionary<int, string> enemyBinds;
    public Dictionary<int, string[]> enemyMinions;
    public WaveType waveType;
    public bool swap;
    public bool evolveEnemy;
    public bool dropPowerUp;
    public string powerUpName;
    public int mobSetIndex;
    public bool timeLimiting;
    public bool expanding;
    public List<string> powerUpAts;
    public float asteroidSpeedMod;
}
