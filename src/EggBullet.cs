using UnityEngine;

/// <summary>
/// Slow egg that hatches after a second into a ring of min to max bullets.
/// </summary>
public class EggBullet : Bullet
{
    private int bulletCount;

    public void SetUpBulletEgg(int minBullet, int maxBullet)
    {
        bulletCount = Random.Range(minBullet, maxBullet + 1);
        Invoke("Hatch", 1f);
    }

    public override void HitEnemy(BaseEnemy enemy = null)
    {
        CancelInvoke("Hatch");
        base.HitEnemy(enemy);
    }

    void Hatch()
    {
        Vector2 dir = Vector2.down;
        for (int i = 0; i < bulletCount; i++)
        {
            Bullet bullet = Pooling.Instance.SpawnBullet("BossBullet/CoralBullet");
            bullet.myTransform.position = myTransform.position;
            bullet.Setup(dir, moveSpeed);
            dir = Static.VectorByRotateAngle(360f / bulletCount, dir);
        }
        Pooling.Instance.ReturnBullet(this, 0);
    }
}
