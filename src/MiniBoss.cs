public class MiniBoss : BaseEnemy
{
}
