/*
 * A drone that attacks by throwing itself at enemies. It launches upward and steers toward a
 * target each physics step. As a trigger, it damages each enemy it touches and jumps on to another
 * until its jump count runs out. Throw starts the Throwing coroutine, which sets throwing so that
 * FixedUpdate moves the drone along direction instead of using the base movement, and LateUpdate
 * skips the base behaviour. CalculateNewDirection turns that direction by at most a fixed angle
 * per step, and when the loop ends the drone is placed below Static.MinY under its mothership.
 * Evolves 2 to 4 make every fourth throw a charged one with more speed, turn rate and
 * secondaryDamage.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class DroneHornet : BaseDrone
{
    [SerializeField]
    private ParticleSystem chargeEffect;
    [SerializeField]
    private BoxCollider2D boxCollider;
    [SerializeField]
    private TrailRenderer trail;

    private Vector3 direction;

    /// <summary>
    /// Throws left before the next charged throw in Evolve2Attack.
    /// </summary>
    private int normalShotCount = 3;
    private float defaultRotateSpeed = 600f;

    private float defaultMoveSpeed = 14;
    private float moveSpeed = 14;
    private bool throwing = false;

    /// <summary>
    /// Enemy hits remaining in the current throw; the throw loop ends when it reaches 0, and each
    /// Throw resets it from defaultJumpTime.
    /// </summary>
    private int jumpTime = 2;
    private int defaultJumpTime = 2;

    private bool useSecondaryDamage = false;

    /// <summary>
    /// Screen bounds widened by 0.75 on each side; OutScreen treats the area as symmetric around
    /// the origin, using -minX and -minY as the upper limits.
    /// </summary>
    private float minX;
    private float minY;

    private Transform target;

    public DroneHornet()
    {
        droneName = DRONE_NAME.Hornet;
        droneExplodeName = "HornetExplode";
    }

    protected override void Start()
    {
        base.Start();
        minX = Static.MinX - 0.75f;
        minY = Static.MinY - 0.75f;
    }

    /// <summary>
    /// A reactivated drone starts with its trail off; only Throwing turns it on.
    /// </summary>
    private void OnEnable()
    {
        trail.enabled = false;
    }

    protected override void LateUpdate()
    {
        if (throwing) { }
        else
            base.LateUpdate();
    }

    protected override void FixedUpdate()
    {
        if (throwing)
        {
            Vector3 newPos = myTransform.position;
            // Moves moveSpeed units per second along direction, turning the drone to face its next
            // position before moving it.
            newPos += direction * moveSpeed * Time.fixedDeltaTime;
            Static.LookAtDirection2DMinus90(myTransform, newPos);
            myTransform.position = newPos;
        }
        else 
            base.FixedUpdate();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Hits count only while jumps remain, so contacts after the last jump deal no damage.
        if (jumpTime > 0)
            if (collision.tag.Equals("Enemy"))
            {
                BaseEnemy enemy = collision.GetComponent<BaseEnemy>();
                enemy.TakeDamage(useSecondaryDamage ? secondaryDamage : mainDamage);
                jumpTime--;
                Pooling.Instance.ReturnBulletExplode(Pooling.Instance.SpawnBulletExplode("HornetFxHit", enemy.myTransform.position),1.5f);
                // Retargeting excludes the current target. If no other target is found but the hit
                // enemy is still active, the drone keeps going at it; otherwise jumpTime 0 ends
                // the throw.
                target = GetTarget(target);
                if (target == null)
                {
                    if (enemy.gameObject.activeSelf)
                        target = enemy.myTransform;
                    else
                        jumpTime = 0;
                }
            }
    }

    /// <summary>
    /// With throwing false and jumpTime 0, the Throwing loop exits on its next check. The drone is
    /// placed below the screen with a solid collider.
    /// </summary>
    public override void DroneDie()
    {
        base.DroneDie();
        throwing = false;
        trail.enabled = false;
        if (motherShip != null)
            myTransform.position = new Vector3(motherShip.position.x + offset.x, Static.MinY - 1.5f, 0);
        else
            myTransform.position = new Vector3(0, Static.MinY - 1f);
        myTransform.localEulerAngles = Vector3.zero;
        myTransform.localScale = Vector3.one;
        attackCoolDown = attackSpeed;
        boxCollider.isTrigger = false;
        jumpTime = 0;
    }

    public override void SetupDrone(int evolve, int level)
    {
        base.SetupDrone(evolve, level);
        switch (evolve)
        {
            case 1:
                shootAction = Evolve1Attack;
                defaultJumpTime = 2;
                break;
            case 2:
                shootAction = Evolve2Attack;
                defaultJumpTime = 2;
                break;
            case 3:
                shootAction = Evolve2Attack;
                defaultJumpTime = 2;
                break;
            case 4:
                shootAction = Evolve2Attack;
                defaultJumpTime = 3;
                break;
        }
        // The collider acts as a trigger only during a throw.
        boxCollider.isTrigger = false;
    }

    private void Evolve1Attack()
    {
        moveSpeed = defaultMoveSpeed;
        useSecondaryDamage = false;
        Throw(defaultRotateSpeed, false);
    }

    private void Evolve2Attack()
    {
        if (normalShotCount > 0)
        {
            normalShotCount--;
            Evolve1Attack();
        }
        else
        {
            normalShotCount = 3;
            // Example: with defaultMoveSpeed 14, the charged throw moves at 21 units per second
            // and turns at 1200 degrees per second instead of 600.
            moveSpeed = defaultMoveSpeed * 1.5f;
            useSecondaryDamage = true;
            Throw(defaultRotateSpeed * 2f, true);
        }
    }

    public void Throw(float rotateSpeed, bool charge)
    {
        // With no enemies, or no nearest target, no throw is started.
        if (GameController.Instance.enemies.Count > 0)
        {
            target = GameController.Instance.EnemyNearestToObject(myTransform);
            if (target != null)
            {
                jumpTime = defaultJumpTime;
                // Each throw starts straight up, and the steering then bends it toward the target.
                direction = Vector2.up;
                Static.LookAtDirection2DMinus90(myTransform, myTransform.position + direction);
                StartCoroutine(Throwing(rotateSpeed, charge));
            }
        }
    }

    private IEnumerator Throwing(float rotateSpeed, bool charge)
    {
        if (charge)
        {
            chargeEffect.gameObject.SetActive(true);
            yield return new WaitForSeconds(1f);
            chargeEffect.gameObject.SetActive(false);
        }
        trail.enabled = true;
        boxCollider.isTrigger = true;
        throwing = true;
        float cos = 0, sin = 0, cosMinus = 0, sinMinus = 0;
        CalculateSinCos(rotateSpeed, ref cos, ref sin, ref cosMinus, ref sinMinus);
        // Runs once per physics step; a deactivated target is replaced through GetTarget, and the
        // loop stops when none is left.
        do
        {
            if (!target.gameObject.activeSelf)
            {
                target = GetTarget(target);
                if (target == null)
                {
                    jumpTime = 0;
                    break;
                }
            }
            direction = CalculateNewDirection(target.position, direction, cos, sin, cosMinus, sinMinus);
            yield return new WaitForFixedUpdate();
        } while (gameObject.activeSelf && jumpTime > 0 && target != null);
        // When the throw ends, the cooldown restarts, an explosion effect is spawned at the drone
        // and returned to the pool after 1 s, and the drone is moved below the screen.
        attackCoolDown = attackSpeed;
        boxCollider.isTrigger = false;
        Pooling.Instance.ReturnObject(droneExplodeName, Pooling.Instance.SpawnObject(droneExplodeName, myTransform.position, true, "Effects/"), 1.0f);
        throwing = false;
        trail.enabled = false;
        // limiting stays false and droneMaxSpeed stays 7 for 1.1 s after the drone is placed back;
        // they then become true and 25.
        limiting = false;
        droneMaxSpeed = 7;
        if (motherShip != null)
            myTransform.position = new Vector3(motherShip.position.x + offset.x, Static.MinY - 1.5f, 0);
        else
            myTransform.position = new Vector3(0, Static.MinY - 1f);
        myTransform.localEulerAngles = Vector3.zero;
        myTransform.localScale = Vector3.one;
        yield return new WaitForSeconds(1.1f);
        limiting = true;
        droneMaxSpeed = 25f;
    }

    private Vector2 CalculateNewDirection(Vector3 destination, Vector2 moveDirection, float cos, float sin, float cosMinus, float sinMinus)
    {
        // Steers only while the target is more than 1 unit away (squared distance above 1); closer
        // than that, the heading is kept. Within 1 degree it snaps onto the target direction.
        // Otherwise it rotates by the precomputed step, with Static.AngleDir choosing the minus or
        // plus rotation.
        Vector2 direction = destination - myTransform.position;
        Vector2 newDirection = moveDirection;
        if (Vector2.SqrMagnitude(direction) > 1)
        {
            direction.Normalize();
            float angle = Vector2.Angle(moveDirection, direction);
            if (angle < 1f)
                newDirection = direction;
            else
            {
                if (Static.AngleDir(moveDirection, direction) > 0)
                    newDirection = new Vector2(moveDirection.x * cosMinus - moveDirection.y * sinMinus, moveDirection.x * sinMinus + moveDirection.y * cosMinus).normalized;
                else
                    newDirection = new Vector2(moveDirection.x * cos - moveDirection.y * sin, moveDirection.x * sin + moveDirection.y * cos).normalized;
            }
        }
        return newDirection;
    }

    public void CalculateSinCos(float rotateSpeed, ref float cos,ref float sin,ref float cosMinus,ref float sinMinus)
    {
        // Turn per physics step in degrees. For example, 600 degrees per second with a 0.02 s
        // fixed step gives 12 degrees, so cos and sin of ±12 degrees form the 2D rotation used in
        // CalculateNewDirection.
        float speed = rotateSpeed * Time.fixedDeltaTime;
        cos = Mathf.Cos(Static.DegreeToRadian(speed));
        sin = Mathf.Sin(Static.DegreeToRadian(speed));
        cosMinus = Mathf.Cos(Static.DegreeToRadian(-speed));
        sinMinus = Mathf.Sin(Static.DegreeToRadian(-speed));
    }

    private bool OutScreen(Vector3 pos)
    {
        bool outScreen = false;
        if (pos.x < minX || pos.x > -minX)
        {
            outScreen = true;
        }
        else if (pos.y < minY || pos.y > -minY)
        {
            outScreen = true;
        }
        return outScreen;
    }

    private Transform GetTarget(Transform lastTarget)
    {
        // With more than one tagged object, this returns the nearest one that is active, inside
        // the widened bounds and not lastTarget, or null if none qualifies. With exactly one, it
        // is returned without these checks.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        if (enemies.Length > 1)
        {
            Transform t = enemies
                .Where(e => e.activeSelf)
                .Where(e => !OutScreen(e.transform.position))
                .Where(e => !e.transform.Equals(lastTarget))
                .Select(e => e.transform)
                .OrderBy(e => Vector3.SqrMagnitude(e.position - myTransform.position))
                .FirstOrDefault();
            return t;
        }
        else if (enemies.Length == 1)
            return enemies[0].transform;
        else
            return null;
    }
}
