using UnityEngine;

public enum TutorialData
{
    UpgradeShip,
    UnlockShip,
    SelectNewShip,
    EvolveShip,
    Gacha,
    DailyQuest,
    Achievement,
    Endless,
    PilotTraining,
    Booster,
    BackToCampaign,
    UnlockDrone,
    UnlockHardMode,
    HomeTab,
    /// <summary>
    /// MAX equals 14, the count of steps above it, so add new steps before MAX.
    /// </summary>
    MAX
}
