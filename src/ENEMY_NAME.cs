/// <summary>
/// Six constants, from WORKER = 0 through HOARDER = 5, in declaration order.
/// </summary>
public enum ENEMY_NAME
{
    WORKER,
    SOLDIER,
    DIVER,
    SHOOTER,
    TANK,
    HOARDER
}
