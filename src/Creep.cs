/// <summary>
/// An enemy type that adds nothing to BaseEnemy.
/// </summary>
public class Creep : BaseEnemy
{
}
