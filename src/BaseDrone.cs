/*
 * A companion drone that follows the mother ship and fires on a fixed-step timer. SetStats
 * computes its stats from the evolve's base damage, the level modifier and two multipliers, and
 * every setter recomputes them. SpawnDrone places it below the screen. After SetMoving(true),
 * LateUpdate moves it toward the ship plus its side offset, and after StartShoot, FixedUpdate
 * fires shootAction every attackSpeed seconds. DroneDie and ToInfinityAndBeyond stop both moving
 * and shooting.
 */
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Drone flying beside the mother ship at its side's offset. While shooting and in place it counts
/// down its attack and runs the shootAction its evolve picked.
/// </summary>
public class BaseDrone : MonoBehaviour
{
    [SerializeField]
    protected DRONE_NAME droneName;
    [SerializeField]
    protected Transform gun;
    [SerializeField]
    protected string bulletName;
    [SerializeField]
    protected string droneExplodeName;
    [SerializeField]
    protected float bulletSpeed = 12f;
    protected Transform motherShip;
    protected Vector3 offset;
    /// <summary>
    /// While this is null, FixedUpdate never counts down or fires.
    /// </summary>
    protected Action shootAction;
    protected ParticleSystem shootEffect;
    /// <summary>
    /// Must be true for the attack timer to run, and SpawnDrone sets it back to true.
    /// </summary>
    protected bool limiting = true;
    protected bool shootable;
    protected float attackCoolDown;
    protected float attackSpeed;
    protected float mainDamage;
    protected float secondaryDamage;
    protected float droneMaxSpeed = 25f;

    private DroneBaseDamage baseDamage;
    private float damageMultiplier = 1f;
    private float attackSpeedMultiplier = 1f;
    private float modifier = 1f;
    private bool moving;

    public Transform myTransform
    {
        get { return transform; }
    }

    public DRONE_NAME DroneName
    {
        get { return droneName; }
    }

    protected virtual void Start()
    {
    }

    protected virtual void FixedUpdate()
    {
        if (shootable && limiting && shootAction != null)
        {
            attackCoolDown -= Time.fixedDeltaTime;
            if (attackCoolDown <= 0)
            {
                // The timer is reset to the full interval instead of carrying over the time below
                // zero. With attackSpeed 0.5 and a 0.02 step, the drone fires once every 25 fixed
                // steps.
                attackCoolDown = attackSpeed;
                shootAction();
            }
        }
    }

    protected virtual void LateUpdate()
    {
        if (moving && motherShip != null)
        {
            // MoveTowards caps each frame's move at droneMaxSpeed times the frame time and stops
            // exactly on the target. The Vector2 conversion sets z to 0.
            myTransform.position = Vector2.MoveTowards(myTransform.position, motherShip.position + offset, droneMaxSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Stats come from the drone data of the evolve (1 to 4), scaled by level like the ship's.
    /// </summary>
    public virtual void SetupDrone(int evolve, int level)
    {
        // evolve is one-based here, so evolve 1 reads the first entry of droneBaseDamages.
        baseDamage = GameData.Instance.drones[droneName].droneBaseDamages[evolve - 1];
        modifier = Formula.GetShipUpgradeModifier(level);
        SetStats();
    }

    private void SetStats()
    {
        // Damage scales by multiplying and the attack interval by dividing. A base interval of 1
        // with attackSpeedMultiplier 2 gives a shot every 0.5 s.
        mainDamage = baseDamage.mainBaseDamage * modifier * damageMultiplier;
        secondaryDamage = baseDamage.secondaryBaseDamage * modifier * damageMultiplier;
        attackSpeed = baseDamage.attackSpeed / attackSpeedMultiplier;
    }

    public virtual void DroneDie()
    {
        shootable = false;
        moving = false;
        gameObject.SetActive(false);
    }

    public void SetMotherShip(Transform ship)
    {
        motherShip = ship;
    }

    public void SetSide(bool left)
    {
        // The drone sits one unit to the left or right of the ship and half a unit below it.
        offset = new Vector3(left ? -1f : 1f, -0.5f, 0f);
    }

    /// <summary>
    /// Puts the drone below the screen under its place, ready to fly up when moving starts.
    /// </summary>
    public void SpawnDrone()
    {
        // Stops any tween still running, such as the one from ToInfinityAndBeyond, so it cannot
        // pull the drone away from its spawn point.
        myTransform.DOKill();
        // Without a mother ship, the drone spawns at x 0.
        float x = motherShip != null ? motherShip.position.x + offset.x : 0f;
        myTransform.position = new Vector3(x, Static.MinY - 1f, 0f);
        myTransform.localEulerAngles = Vector3.zero;
        // The first shot waits a full interval after spawning.
        attackCoolDown = attackSpeed;
        limiting = true;
        droneMaxSpeed = 25f;
    }

    public void SetDroneDamage(float multiplier)
    {
        damageMultiplier = multiplier;
        SetStats();
    }

    public void SetDroneAttackSpeed(float multiplier)
    {
        attackSpeedMultiplier = multiplier;
        SetStats();
    }

    public void SetMoving(bool moveable)
    {
        moving = moveable;
    }

    public void StartShoot()
    {
        shootable = true;
    }

    public void StopShoot()
    {
        shootable = false;
    }

    public void ToInfinityAndBeyond(float y, float speed)
    {
        moving = false;
        shootable = false;
        Vector3 destination = new Vector3(myTransform.position.x, y, 0f);
        // The duration is distance over speed, so the drone moves to height y at a steady speed.
        // For example, 10 units at speed 5 take 2 s.
        myTransform.DOMove(destination, Vector3.Distance(myTransform.position, destination) / speed);
    }
}
