/// <summary>
/// Three constants: SHIELD = 0, OVERLOAD = 1 and GUN = 2, in declaration order.
/// </summary>
public enum BOOSTER_TYPE
{
    SHIELD,
    OVERLOAD,
    GUN,
}
