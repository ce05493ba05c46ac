/*
 * Links a boss hit area to its MobBehavior. Init takes the BaseEnemy's health and makes the box
 * immune to bullets. While invulnerable is false, a Bullet-tagged trigger reports the hit to the
 * bullet and passes its damage to the behaviour. HitBoxExplode makes the box immune again and
 * reports the break.
 */
using UnityEngine;

/// <summary>
/// Part of a boss that bullets hit. It shares the boss's health and hands damage to its behaviour.
/// </summary>
public class BossHitBox : MonoBehaviour
{
    public bool invulnerable = true;
    public IHealth health;
    private MobBehavior mobBehavior;

    public void Init(MobBehavior mobBehavior)
    {
        this.mobBehavior = mobBehavior;
        health = mobBehavior.GetComponent<BaseEnemy>().health;
        // Each Init leaves the box immune, so bullets do nothing until invulnerable is set false.
        invulnerable = true;
        gameObject.SetActive(true);
    }

    public void HitBoxExplode()
    {
        invulnerable = true;
        // The explosion effect spawned here goes back to the pool 1.5 seconds later.
        Pooling.Instance.ReturnObject("BossExplode_Object", Pooling.Instance.SpawnObject("BossExplode_Object", transform.position, true, "Effects/"), 1.5f);
        mobBehavior.HitBoxBroken(transform, this);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!invulnerable && collision.tag.Equals("Bullet"))
        {
            Bullet bullet = collision.GetComponent<Bullet>();
            bullet.HitEnemy(mobBehavior.GetComponent<BaseEnemy>());
            mobBehavior.TakeDamage(bullet.damage);
        }
    }
}
