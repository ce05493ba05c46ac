public class Dive : EnemyBehavior
{
}
