/// <summary>
/// Two constants, DAILY_QUEST = 0 and WEEKLY_QUEST = 1; the trailing comma adds nothing.
/// </summary>
public enum QUEST_TYPE
{
    DAILY_QUEST,
    WEEKLY_QUEST,
}
