using UnityEngine;

/// <summary>
/// Ice ring around an evolve 3 Cryo ship: the first enemy bullet or enemy it touches breaks it,
/// the enemy taking its damage, until the ship restores it.
/// </summary>
public class CryOIceShield : MonoBehaviour
{
    private float damage;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Bullet"))
        {
            collision.GetComponent<Bullet>().HitEnemy();
        }
        else if (collision.tag.Equals("Enemy"))
        {
            collision.GetComponent<BaseEnemy>().TakeDamage(damage);
        }
        else
        {
            return;
        }
        gameObject.SetActive(false);
    }

    public void SetupShield(float damage)
    {
        this.damage = damage;
    }

    public void RestoreShield()
    {
        gameObject.SetActive(true);
    }
}
