/// <summary>
/// Eight constants numbered 0 to 7, with KILLER first and LOGIN last.
/// </summary>
public enum QUEST_TYPE2
{
    KILLER,
    SPEND,
    PERFORMANCE,
    ITEM,
    DIVERSITY,
    BOSSKILLER,
    ADS,
    LOGIN
}
