/*
 * Flies a rocket in a straight line whose speed grows every physics step, and on striking a
 * visible enemy deals splash damage to the enemies around it. It then spawns a pooled explosion
 * and returns itself to the pool. Setup must run before each use, because it supplies the
 * direction, the starting speed, the damage and the acceleration.
 */
using UnityEngine;

public class CorsairRocket : Bullet
{
    [SerializeField]
    private TrailRenderer trail;

    // Handle movement properties.
    float speed;
    /// <summary>
    /// Radius of the splash circle in world units.
    /// </summary>
    [SerializeField]
    float aoe = 0.5f;
    float acceleration;

    protected override void FixedUpdate()
    {
        // Handle movement and boosting of bullet
        Vector3 tempPos = myTransform.position;
        tempPos += direction * speed * Time.fixedDeltaTime;
        myTransform.position = tempPos;
        // Speed grows by a fixed amount each step; with acceleration 4 and a 0.02 s step it gains
        // 0.08 per step.
        speed += acceleration * Time.fixedDeltaTime;
    }
    public override void Setup(Vector2 dir, float speed, float damage, object[] args)
    {
        direction = dir;
        this.speed = speed;
        this.damage = damage;
        // args[0] must hold a boxed float; a boxed int or any other type throws on this unboxing
        // cast.
        acceleration = (float)args[0];
        // Clearing the trail stops a reused pooled rocket from drawing a streak from its previous
        // position.
        trail.Clear();
    }
    public override void HitEnemy(BaseEnemy enemy = null)
    {
        // Only the splash and the explosion depend on a visible enemy; a call with no enemy still
        // returns the rocket to the pool below.
        if (enemy != null && enemy.inScreen)
        {
            // The layer mask is built by shifting 1 by the index of the layer named "Enemy", so
            // only colliders on that layer are found.
            var colliders = Physics2D.OverlapCircleAll(myTransform.position, aoe, 1 << LayerMask.NameToLayer("Enemy"));
            for (int i = 0; i < colliders.Length; i++)
            {
                BaseEnemy other = colliders[i].GetComponent<BaseEnemy>();
                // The directly hit enemy is skipped, so this loop damages only the splash targets.
                if (other && other != enemy)
                {
                    other.TakeDamage(damage);
                }
            }
            Transform explode = Pooling.Instance.SpawnBulletExplode(bullletExplodeName, myTransform.position);
            Pooling.Instance.ReturnBulletExplode(explode, 1);
        }
        Pooling.Instance.ReturnBullet(this, 0);
    }
}
