/// <summary>
/// Holds a count for each booster kind: gun, overload and shield.
/// </summary>
public class BoosterData
{
    public int gunBoosterCount;
    public int overloadBoosterCount;
    public int shieldBoosterCount;
}
