using UnityEngine;

/// <summary>
/// Shuriken orbiting a Corvus ship. The first enemy it touches takes its damage; it then hides
/// until the ship's turret launches it again.
/// </summary>
public class CorvusShuriken : MonoBehaviour
{
    private float damage;
    private ShipCorvus ship;

    public Transform myTransform
    {
        get { return transform; }
    }

    // Prefab setting: the collider is a trigger.
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Enemy"))
        {
            BaseEnemy enemy = collision.GetComponent<BaseEnemy>();
            if (enemy != null && enemy.inScreen)
            {
                enemy.TakeDamage(damage);
                HitEnemy(enemy);
            }
        }
    }

    public void Setup(Vector2 dir, float speed, float damage, bool flying)
    {
        this.damage = damage;
    }

    public void Shoot(ShipCorvus ship)
    {
        this.ship = ship;
    }

    public void HitEnemy(BaseEnemy enemy)
    {
        gameObject.SetActive(false);
        if (enemy != null)
        {
            ship.ShurikenHitEnemy();
        }
    }
}
