/// <summary>
/// Two constants, Teleport = 0 and Swing = 1, taken from declaration order.
/// </summary>
public enum BossMovementType
{
    Teleport,
    Swing
}
