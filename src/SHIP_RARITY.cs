/// <summary>
/// Three constants: COMMON = 0, RARE = 1 and EPIC = 2, in declaration order.
/// </summary>
public enum SHIP_RARITY
{
    COMMON,
    RARE,
    EPIC
}
