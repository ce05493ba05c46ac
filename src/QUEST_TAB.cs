/// <summary>
/// Two constants, TAB_DAILY = 0 and TAB_WEEKLY = 1, in declaration order.
/// </summary>
public enum QUEST_TAB
{
    TAB_DAILY,
    TAB_WEEKLY
}
