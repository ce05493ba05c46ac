/// <summary>
/// Six constants, from Dive = 0 through AimShoot = 5; the trailing comma adds no member.
/// </summary>
public enum ActionType
{
    Dive,
    Shoot,
    Stalk,
    Retreat,
    ShootFree,
    AimShoot,
}
