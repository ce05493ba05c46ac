public class EggBullet : Bullet
{
    public void SetUpBulletEgg(int minBullet, int maxBullet)
    {
        throw new System.NotImplementedException();
    }
}
