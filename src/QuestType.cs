/// <summary>
/// Three constants: Kill = 0, StageComplete = 1 and ShipUpdgrade = 2.
/// </summary>
public enum QuestType
{
    Kill,
    StageComplete,
    ShipUpdgrade
}
