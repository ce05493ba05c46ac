/// <summary>
/// A Bullet subtype that declares no members of its own.
/// </summary>
public class BubbleBullet : Bullet
{
}
