/*
 * A pooled homing projectile. Shoot sets the target and heading, and SetDamage arms it as a ship
 * missile. Each physics step turns it toward a live target, moves it and faces it, and returns it
 * to the pool once it is more than one unit past the play area. On contact it damages enemies or
 * hits the ship, depending on fromShip, then returns to the pool.
 */
using UnityEngine;

/// <summary>
/// Pooled homing missile. The ship's missiles hurt the first enemy they touch (and those around it
/// with splash damage); an enemy's missile, never given damage by SetDamage,
/// hits the ship.
/// </summary>
public class HeatSeekingMissile : MonoBehaviour
{
    [SerializeField]
    private float baseDamage = 100f;
    [SerializeField]
    private float splashRadius = 1f;
    private float damage;
    private float speed = 8f;
    private float rotateSpeed = 360f;
    private Transform target;
    private Vector3 direction;
    private bool doSplashDamage;
    /// <summary>
    /// Set only by SetDamage; it decides whether enemies or the ship are hit.
    /// </summary>
    private bool fromShip;

    public Transform myTransform
    {
        get { return transform; }
    }

    void FixedUpdate()
    {
        if (target != null && target.gameObject.activeInHierarchy)
        {
            // Uses the same turning rule as FizardMissile: 360 degrees a second at a 0.02 s step
            // turns at most 7.2 degrees a step.
            direction = FizardMissile.TurnToward(direction, target.position - myTransform.position, rotateSpeed * Time.fixedDeltaTime);
        }
        myTransform.position += direction * speed * Time.fixedDeltaTime;
        Static.LookAtDirection2DMinus90(myTransform, myTransform.position + direction);
        // Example: with MaxX 5, the missile is pooled once its |x| passes 6.
        if (Mathf.Abs(myTransform.position.x) > Static.MaxX + 1f || Mathf.Abs(myTransform.position.y) > Static.MaxY + 1f)
        {
            Pooling.Instance.ReturnObject(gameObject.name, gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (fromShip && collision.tag.Equals("Enemy"))
        {
            BaseEnemy enemy = collision.GetComponent<BaseEnemy>();
            // Enemies not yet on screen are passed through, and the missile keeps flying.
            if (enemy == null || !enemy.inScreen)
            {
                return;
            }
            enemy.TakeDamage(damage);
            if (doSplashDamage)
            {
                // Splash checks the Enemy layer around the missile and skips the enemy already
                // hit, so that enemy takes damage only once.
                foreach (Collider2D col in Physics2D.OverlapCircleAll(myTransform.position, splashRadius, 1 << LayerMask.NameToLayer("Enemy")))
                {
                    BaseEnemy other = col.GetComponent<BaseEnemy>();
                    if (other != null && other != enemy)
                    {
                        other.TakeDamage(damage);
                    }
                }
            }
        }
        else if (!fromShip && collision.tag.Equals("Ship"))
        {
            collision.GetComponent<ShipController>().ShipGetHit();
        }
        else
        {
            // Any other contact, such as a ship missile touching the ship, leaves the missile in
            // flight.
            return;
        }
        Pooling.Instance.ReturnObject(gameObject.name, gameObject);
    }

    public void SetDamage(int shipLevel, float multiplier)
    {
        fromShip = true;
        // Example: baseDamage 100 and multiplier 1.5 with an upgrade modifier of 2 give 300.
        damage = baseDamage * Formula.GetShipUpgradeModifier(shipLevel) * multiplier;
    }

    public void SetSpeed(float speed)
    {
        this.speed = speed;
    }

    public void SetRotateSpeed(float rotateSpeed)
    {
        this.rotateSpeed = rotateSpeed;
    }

    public void Shoot(Transform target, Vector2 direction, bool doSplashDamage = false)
    {
        this.target = target;
        // Normalized so that speed alone sets the distance travelled per step.
        this.direction = direction.normalized;
        this.doSplashDamage = doSplashDamage;
    }
}
