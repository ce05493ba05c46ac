public class CryoIce : Bullet
{
    public int scatterCount;
}
