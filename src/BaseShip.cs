/*
 * Runs a ship's firing loop and damage math once setup data is in place. SetupShip reads the
 * evolve's base damage and intervals and resets the three cooldowns. SetGunDamage then derives
 * damage and the main gun's fire rate from the level, gun upgrade, buff and overload multipliers,
 * and every setter reruns it. ShipStart and ShipStop gate the loop. Subclasses decide what each
 * shot does by overriding the empty gun methods.
 */
using UnityEngine;

/// <summary>
/// One ship model under ShipController. Stats come from the ship data of its evolve, scaled by
/// level; FixedUpdate counts down the main gun, turret and sub turret and fires each when it is
/// due, with the overload pattern while the ship controller is overloading.
/// </summary>
public class BaseShip : MonoBehaviour
{
    public Transform ActiveShip;
    public int currentShipEvolve;
    public int currentShipLevel;

    [SerializeField]
    protected Transform[] mainGuns;
    [SerializeField]
    protected Transform[] turretGuns;
    [SerializeField]
    protected string bulletName;
    [SerializeField]
    protected string superBulletName;
    [SerializeField]
    protected string turretBulletName;
    [SerializeField]
    protected string subTurretBulletName;
    [SerializeField]
    protected float bulletSpeed = 15f;
    [SerializeField]
    protected float turretBulletSpeed = 10f;
    [SerializeField]
    protected float subTurretBulletSpeed = 8f;
    [SerializeField]
    private Animator animator;

    protected ParticleSystem[] shootEffects;
    protected ParticleSystem[] turretShootEffects;
    protected float attackSpeed;
    protected float mainGunDamage;
    protected float gunCoolDownSpeedMultiple = 1f;
    protected float turretDamage;
    protected float turretAttackSpeed;
    protected float currentTurretAttackSpeed;
    protected float subTurretDamage;
    protected float subTurretAttackCoolDown;
    protected float currentSubTurretAttackSpeed;

    private ShipController shipController;
    private ShipBaseDamage baseDamage;
    private ShipData shipData;
    private float currentAttackSpeed;
    private float damageBuff = 1f;
    private float overloadDamage = 1f;
    private int gunLevel;
    private bool shooting;

    public Transform myTransform
    {
        get { return transform; }
    }

    protected virtual void Start()
    {
        // Walks up from this object through its parents until a ShipController is found. If none
        // is found, shipController stays null and the overload pattern is never used.
        for (Transform t = transform; t != null && shipController == null; t = t.parent)
        {
            shipController = t.GetComponent<ShipController>();
        }
    }

    protected virtual void FixedUpdate()
    {
        if (!shooting)
        {
            return;
        }
        // Read on every step, so entering or leaving overload switches the next shot's pattern
        // with no setup call.
        bool overLoading = shipController != null && shipController.overLoading;
        currentAttackSpeed -= Time.fixedDeltaTime;
        if (currentAttackSpeed <= 0)
        {
            // Only the main gun divides by gunCoolDownSpeedMultiple. An interval of 0.5 with gun
            // level 2 on a rate-upgrading ship gives 0.5 / 1.4 ≈ 0.357 s.
            currentAttackSpeed = attackSpeed / gunCoolDownSpeedMultiple;
            if (overLoading) OverloadMainGun(); else MainGun();
        }
        currentTurretAttackSpeed -= Time.fixedDeltaTime;
        if (currentTurretAttackSpeed <= 0)
        {
            // Turret and sub turret intervals ignore the gun level and always reset to their base
            // values.
            currentTurretAttackSpeed = turretAttackSpeed;
            if (overLoading) OverloadTurretGun(); else TurretGun();
        }
        subTurretAttackCoolDown -= Time.fixedDeltaTime;
        if (subTurretAttackCoolDown <= 0)
        {
            subTurretAttackCoolDown = currentSubTurretAttackSpeed;
            if (overLoading) OverloadSubTurretGun(); else SubTurretGun();
        }
    }

    public virtual void SetupShip(string shipId, int shipEvolve, int shipLevel)
    {
        shipData = GameData.Instance.ships[shipId];
        currentShipEvolve = shipEvolve;
        currentShipLevel = shipLevel;
        // Unlike the drone, evolve indexes shipBaseDamages directly, so evolve 0 reads the first
        // entry.
        baseDamage = shipData.shipBaseDamages[shipEvolve];
        attackSpeed = baseDamage.cannonAttackSpeed;
        turretAttackSpeed = baseDamage.turretAttackSpeed;
        currentSubTurretAttackSpeed = baseDamage.subTurretAttackSpeed;
        // Zero makes the main gun fire on the first shooting step, while the turrets wait a full
        // interval.
        currentAttackSpeed = 0;
        currentTurretAttackSpeed = turretAttackSpeed;
        subTurretAttackCoolDown = currentSubTurretAttackSpeed;
        SetGunDamage();
    }

    /// <summary>
    /// Each gun level adds 20% damage to the guns whose ship data says they upgrade by damage; the
    /// main gun otherwise fires 20% faster per level.
    /// </summary>
    public virtual void SetGunDamage()
    {
        // Setters can call this before SetupShip. Without ship data, nothing is computed and the
        // old values stay.
        if (shipData == null)
        {
            return;
        }
        // The level modifier, damage buff and overload multiplier are multiplied together, and
        // each buff and overload defaults to 1.
        float modifier = Formula.GetShipUpgradeModifier(currentShipLevel) * damageBuff * overloadDamage;
        // Each gun level adds 0.2, so gun level 3 gives 1.6.
        float gunBonus = 1f + gunLevel * 0.2f;
        mainGunDamage = baseDamage.cannonBaseDamage * modifier * (shipData.mainGunUpDamage ? gunBonus : 1f);
        turretDamage = baseDamage.turretBaseDamage * modifier * (shipData.turretGunUpDamage ? gunBonus : 1f);
        subTurretDamage = baseDamage.subTurretBaseDamage * modifier * (shipData.subTurretGunUpDamage ? gunBonus : 1f);
        // The main gun gains either damage or rate, never both. A damage ship keeps a cooldown
        // multiple of 1, while a rate ship keeps unboosted damage and divides its cooldown by
        // gunBonus.
        gunCoolDownSpeedMultiple = shipData.mainGunUpDamage ? 1f : gunBonus;
    }

    public virtual void MainGun()
    {
    }

    public virtual void OverloadMainGun()
    {
    }

    public virtual void TurretGun()
    {
    }

    public virtual void OverloadTurretGun()
    {
    }

    public virtual void SubTurretGun()
    {
    }

    public virtual void OverloadSubTurretGun()
    {
    }

    public virtual void ShipDie()
    {
        shooting = false;
    }

    public virtual void ShipStop()
    {
        shooting = false;
    }

    public void ShipStart()
    {
        shooting = true;
    }

    public void EnableShip()
    {
        gameObject.SetActive(true);
    }

    public void DisableShip()
    {
        gameObject.SetActive(false);
    }

    public void GunUpgrade(int level)
    {
        // Stored even before setup. SetupShip later calls SetGunDamage, which applies it then.
        gunLevel = level;
        SetGunDamage();
    }

    public void SetDamageBuff(float buff)
    {
        damageBuff = buff;
        SetGunDamage();
    }

    public void SetOverLoadDamage(float multiplier)
    {
        overloadDamage = multiplier;
        SetGunDamage();
    }

    public void PlayFlyinAnimation()
    {
        // The trigger names FlyIn and FlyOut must match parameters on the assigned animator.
        animator.SetTrigger("FlyIn");
    }

    public void PlayFlyOutAnimation()
    {
        animator.SetTrigger("FlyOut");
    }
}
