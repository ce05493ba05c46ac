/*
 * A serializable formation record: its name, wave type, testing flag and enemy slots, looked up by
 * name in GameData.
 */
using System.Collections.Generic;

[System.Serializable]
public class Formation
{
    public string formationName;
    public WaveType waveType;
    public bool inTesting;
    public List<EnemySlot> enemyList;
}
