/*
 * A homing bullet that is held until Shoot's delay runs out. After that, each physics step turns
 * its direction toward a live target, faces it and runs Bullet's FixedUpdate. HitEnemy spends
 * piercing charges before it passes the final hit to Bullet.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Homing missile: turns toward its target at rotateSpeed degrees a second and passes through
/// `piercing` enemies before it is spent.
/// </summary>
public class FizardMissile : Bullet
{
    private Transform target;
    private float rotateSpeed = 180f;
    private int piercing;
    private bool flying;

    protected override void FixedUpdate()
    {
        // Until Launch sets flying, the base FixedUpdate is skipped as well.
        if (!flying)
        {
            return;
        }
        // An inactive target, such as one back in its pool, is no longer chased, and the missile
        // keeps its last direction.
        if (target != null && target.gameObject.activeInHierarchy)
        {
            direction = TurnToward(direction, target.position - myTransform.position, rotateSpeed * Time.fixedDeltaTime);
        }
        Static.LookAtDirection2DMinus90(myTransform, myTransform.position + direction);
        base.FixedUpdate();
    }

    /// <summary>
    /// Turns dir toward `to` by at most maxAngle degrees.
    /// </summary>
    public static Vector3 TurnToward(Vector3 dir, Vector3 to, float maxAngle)
    {
        // Only x and y count: the offset is flattened to 2D and normalized before the angle test.
        to = ((Vector2)to).normalized;
        // If the target lies within one step's turn, the missile snaps straight onto it. Example:
        // rotateSpeed 180 with a 0.02 s fixed step allows at most 3.6 degrees a step.
        if (Vector2.Angle(dir, to) <= maxAngle)
        {
            return to;
        }
        // Otherwise dir is rotated by exactly maxAngle, with the sign picked from the side
        // AngleDir reports for `to`.
        return Static.VectorByRotateAngle(Static.AngleDir(dir, to) < 0 ? maxAngle : -maxAngle, dir);
    }

    public void SetRotateSpeed(float rotateSpeed)
    {
        this.rotateSpeed = rotateSpeed;
    }

    public void SetPiercing(int piercing)
    {
        this.piercing = piercing;
    }

    public void Shoot(Transform target, Vector3 direction, float delay, bool followShip)
    {
        this.target = target;
        this.direction = direction.normalized;
        // Cleared here so that a reused missile does not fly before its new delay ends.
        flying = false;
        StartCoroutine(Launch(delay));
    }

    IEnumerator Launch(float delay)
    {
        // A delay of zero or less sets flying at once, within the Shoot call itself.
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        flying = true;
    }

    public override void HitEnemy(BaseEnemy enemy = null)
    {
        // Each enemy hit while charges remain uses one charge, and the missile flies on. Example:
        // piercing 2 passes through two enemies and ends on the third. A hit with no enemy always
        // ends it.
        if (enemy != null && piercing > 0)
        {
            piercing--;
            return;
        }
        flying = false;
        base.HitEnemy(enemy);
    }
}
