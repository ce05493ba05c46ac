using UnityEngine;

public class BaseShip : MonoBehaviour
{
    public Transform ActiveShip;
    public int currentShipEvolve;
    public int currentShipLevel;

    protected Transform[] mainGuns;
    protected Transform[] turretGuns;
    protected ParticleSystem[] shootEffects;
    protected ParticleSystem[] turretShootEffects;
    protected string bulletName;
    protected string superBulletName;
    protected string turretBulletName;
    protected string subTurretBulletName;
    protected float attackSpeed;
    protected float bulletSpeed;
    protected float mainGunDamage;
    protected float gunCoolDownSpeedMultiple;
    protected float turretDamage;
    protected float turretBulletSpeed;
    protected float turretAttackSpeed;
    protected float currentTurretAttackSpeed;
    protected float subTurretDamage;
    protected float subTurretBulletSpeed;
    protected float subTurretAttackCoolDown;
    protected float currentSubTurretAttackSpeed;

    public Transform myTransform
    {
        get { throw new System.NotImplementedException(); }
    }

    protected virtual void Start()
    {
        throw new System.NotImplementedException();
    }

    protected virtual void FixedUpdate()
    {
        throw new System.NotImplementedException();
    }

    public virtual void SetupShip(string shipId, int shipEvolve, int shipLevel)
    {
        throw new System.NotImplementedException();
    }

    public virtual void SetGunDamage()
    {
        throw new System.NotImplementedException();
    }

    public virtual void MainGun()
    {
        throw new System.NotImplementedException();
    }

    public virtual void OverloadMainGun()
    {
        throw new System.NotImplementedException();
    }

    public virtual void TurretGun()
    {
        throw new System.NotImplementedException();
    }

    public virtual void OverloadTurretGun()
    {
        throw new System.NotImplementedException();
    }

    public virtual void SubTurretGun()
    {
        throw new System.NotImplementedException();
    }

    public virtual void OverloadSubTurretGun()
    {
        throw new System.NotImplementedException();
    }

    public virtual void ShipDie()
    {
        throw new System.NotImplementedException();
    }

    public virtual void ShipStop()
    {
        throw new System.NotImplementedException();
    }

    public void ShipStart()
    {
        throw new System.NotImplementedException();
    }

    public void EnableShip()
    {
        throw new System.NotImplementedException();
    }

    public void DisableShip()
    {
        throw new System.NotImplementedException();
    }

    public void GunUpgrade(int level)
    {
        throw new System.NotImplementedException();
    }

    public void SetDamageBuff(float buff)
    {
        throw new System.NotImplementedException();
    }

    public void SetOverLoadDamage(float multiplier)
    {
        throw new System.NotImplementedException();
    }

    public void PlayFlyinAnimation()
    {
        throw new System.NotImplementedException();
    }

    public void PlayFlyOutAnimation()
    {
        throw new System.NotImplementedException();
    }
}
