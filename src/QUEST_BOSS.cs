/// <summary>
/// Four constants numbered 0 to 3, with the two weekly variants first.
/// </summary>
public enum QUEST_BOSS
{
    KILLER_BOSS_WEEKLY,
    KILLER_MINIBOSS_WEEKLY,
    KILLER_BOSS,
    KILLER_MINIBOSS,
}
