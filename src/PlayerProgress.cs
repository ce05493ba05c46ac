/*
 * Holds progress state: last played normal and hard levels, separate per-level record lists for
 * each mode, used loot box IDs, endless wave counts, sessions, and the selected drones and ship.
 */
using System.Collections.Generic;

public class PlayerProgress
{
    public int lastPlayedLevel;
    public int lastPlayedHardLevel;
    public List<LevelProgress> levelProgress = new List<LevelProgress>();
    public List<LevelProgress> hardLevelProgress = new List<LevelProgress>();
    public List<int> usedLootBoxIds = new List<int>();
    public int maxEndlessPassedWave;
    public int sessionCount;
    public DRONE_NAME drone1Selected = DRONE_NAME.Empty;
    public DRONE_NAME drone2Selected = DRONE_NAME.Empty;
    public int currentSelectedShipId;
    public int weeklyPassedEndlessWaves;

    public PlayerProgress()
    {
    }
}
