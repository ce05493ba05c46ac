public class Stalk : EnemyBehavior
{
}
