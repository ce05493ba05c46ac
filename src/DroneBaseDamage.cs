/// <summary>
/// Three float fields; because this is a struct, assigning it copies all three values.
/// </summary>
public struct DroneBaseDamage
{
    public float mainBaseDamage;
    public float secondaryBaseDamage;
    public float attackSpeed;
}
