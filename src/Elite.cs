/// <summary>
/// An enemy type that adds nothing to BaseEnemy.
/// </summary>
public class Elite : BaseEnemy
{
}
