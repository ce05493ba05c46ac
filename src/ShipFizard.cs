/*
 * Drives a ship whose main volley fires from the main guns and from an evolve-specific set of sub
 * guns, plus homing missiles from each turret. SetupShip must run first: it derives sub gun
 * damage, gives each main and sub gun a muzzle effect, and selects the bullet names and sub guns
 * for the evolve level. Every volley fires all guns at once. Sub guns always use specialBullet at
 * half the main gun damage, even when overloaded. Missiles lock onto the enemy nearest the ship,
 * or a dummy target when there is none, and pierce only at evolve 3.
 */
using UnityEngine;

public class ShipFizard : BaseShip {
    /// <summary>
    /// Serialized, so a value saved on the component replaces the constructor default when Unity
    /// deserializes it.
    /// </summary>
    [SerializeField]
    private string specialBullet;
    [SerializeField]
    private Transform[] subGunE1, subGunE2, subGunE3, subGunE4;

    private string[] superBulletNames;
    private string[] normalBullets;
    private string[] specialBullets;
    private Transform[] subGuns;
    private ParticleSystem[] subEffects;
    /// <summary>
    /// Half of mainGunDamage, recomputed in SetupShip after the base call sets damage; for example,
    /// 40 gives 20.
    /// </summary>
    private float subMainGunDamage;

    public ShipFizard(){
        bulletName = "FizardBullet";
        specialBullet = "FizardSpecialBullet";
        superBulletName = "FizardSuperBullet";
        turretBulletName = "FizardMissile";
    }
    protected override void Start () {
        base.Start ();
    }

    public override void SetupShip(string shipId, int shipEvolve, int shipLevel) {
        base.SetupShip(shipId, shipEvolve, shipLevel);

        subMainGunDamage = mainGunDamage * 0.5f;
        shootEffects = new ParticleSystem[mainGuns.Length];
        for (int i = 0; i < mainGuns.Length; i++) {
            if (mainGuns[i].childCount > 0) {
                shootEffects[i] = mainGuns[i].GetChild(0).GetComponent<ParticleSystem>();
            } else {
                shootEffects [i] = Pooling.Instance.SpawnObject ("FizardGunShoot", "Effects/").GetComponent<ParticleSystem> ();
                shootEffects [i].transform.parent = mainGuns [i];
                shootEffects [i].transform.localPosition = Vector3.zero;
            }
        }

        // Evolve 0 and 1 give three names and evolve 2 and 3 give five; in each case the first
        // main gun is plain and the rest are special. Sub guns come from subGunE1 to subGunE4 for
        // evolve 0 to 3.
        switch (shipEvolve) {
            case 0:
                normalBullets = new string[]{ bulletName, specialBullet, specialBullet};
                superBulletNames = new string[]{ superBulletName, superBulletName, superBulletName };
                subGuns = subGunE1;
                break;
            case 1:
                normalBullets = new string[]{ bulletName, specialBullet, specialBullet };
                superBulletNames = new string[]{ superBulletName, superBulletName, superBulletName };
                subGuns = subGunE2;
                break;
            case 2:
                normalBullets = new string[]{ bulletName, specialBullet, specialBullet, specialBullet, specialBullet };
                superBulletNames = new string[]{ superBulletName, superBulletName, superBulletName, superBulletName, superBulletName };
                subGuns = subGunE3;
                break;
            case 3:
                normalBullets = new string[]{ bulletName, specialBullet, specialBullet, specialBullet, specialBullet };
                superBulletNames = new string[]{ superBulletName, superBulletName, superBulletName, superBulletName, superBulletName };
                subGuns = subGunE4;
                break;
        }

        // Sub guns get muzzle effects the same way as main guns: the first child is reused, or a
        // pooled one is spawned and pinned.
        subEffects = new ParticleSystem[subGuns.Length];
        for (int i = 0; i < subGuns.Length; i++) {
            if (subGuns[i].childCount > 0) {
                subEffects[i] = subGuns[i].GetChild(0).GetComponent<ParticleSystem>();
            } else {
                subEffects [i] = Pooling.Instance.SpawnObject ("FizardGunShoot", "Effects/").GetComponent<ParticleSystem> ();
                subEffects [i].transform.parent = subGuns [i];
                subEffects [i].transform.localPosition = Vector3.zero;
            }
        }
    }

    public override void ShipDie()
    {
        base.ShipDie();
    }

    public override void MainGun()
    {
        for (int i = 0; i < mainGuns.Length; i++)
        {
            // Overload differs only in the main gun bullet names; sub gun shots are unchanged.
            ShootMainGun (mainGuns[i], normalBullets[i], shootEffects[i], mainGunDamage, false);
        }
        for (int i = 0; i < subGuns.Length; i++)
        {
            ShootMainGun (subGuns[i], specialBullet, subEffects[i], subMainGunDamage, false);
        }
    }

    public override void OverloadMainGun()
    {
        for (int i = 0; i < mainGuns.Length; i++)
        {
            ShootMainGun (mainGuns [i], superBulletNames[i], shootEffects[i], mainGunDamage, true);
        }
        for (int i = 0; i < subGuns.Length; i++)
        {
            ShootMainGun (subGuns[i], specialBullet, subEffects[i], subMainGunDamage, true);
        }
    }

    public override void TurretGun()
    {
        ShootTurretMissle();
    }

    public override void OverloadTurretGun()
    {
        ShootTurretMissle();
    }

    private void ShootMainGun(Transform mainGun, string bulletName, ParticleSystem shootEffect, float damage, bool overLoading) {
        // Plays the gun's own effect, spawns the named pooled bullet at the gun with the gun's
        // rotation, and launches it along gun.up at bulletSpeed with the given damage.
        shootEffect.Play();
        Bullet b = Pooling.Instance.SpawnBullet(bulletName, string.Empty);
        b.myTransform.position = mainGun.position;
        b.myTransform.localEulerAngles = mainGun.localEulerAngles;
        b.Setup(mainGun.up, bulletSpeed, damage);
    }

    private void ShootTurretMissle() {
        InGameSound.Instance.FizardMissile();

        for (int i = 0; i < turretGuns.Length; i++) {
            // The target is looked up once per turret. A missing or destroyed Transform tests
            // false, so the dummy target is used instead.
            Transform nearestEnemy = GameController.Instance.EnemyNearestToObject(myTransform);
            if(!nearestEnemy)
                nearestEnemy = DummyTarget.Instance.myTransform;
            FizardMissile b = Pooling.Instance.SpawnObject (turretBulletName, "Bullets/").GetComponent<FizardMissile> ();
            b.myTransform.position = turretGuns [i].position;
            b.Setup(turretGuns [i].up, turretBulletSpeed, turretDamage);
            b.Shoot(nearestEnemy, turretGuns [i].up, 0f, false);
            // Piercing is 2 at evolve 3 and 0 at every other level.
            if(currentShipEvolve.Equals(3)){
                b.SetPiercing(2);
            }else{
                b.SetPiercing(0);
            }
        }
    }

	public override void ShipStop() {
        base.ShipStop();
        // Also halts every coroutine running on this component.
        StopAllCoroutines();
    }
}
