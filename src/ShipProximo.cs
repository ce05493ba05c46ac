/*
 * Drives a ship with staggered main gun volleys and a charged energy sphere turret. SetupShip must
 * run first: it gives each main gun a muzzle effect and picks the bullet names and turret range
 * for the evolve level. A turret shot plays a charge effect, waits half a second, then releases
 * the sphere from the first main gun, passing it the range, the evolve level and this ship.
 * ShipStop stops all coroutines, which cancels pending staggered shots and any sphere still
 * charging.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ShipProximo : BaseShip {
    [SerializeField]
    private ParticleSystem turretCharge;
    [SerializeField]
    private ParticleSystem flareEffect;
    /// <summary>
    /// Serialized, so a value saved on the component replaces the constructor default.
    /// </summary>
    [SerializeField]
    private string specialBullet;
    /// <summary>
    /// Overwritten by SetupShip: 2 at evolve 0 and 2.3 at evolve 1 to 3.
    /// </summary>
    [SerializeField]
    private float turretRange = 2.3f;
    [SerializeField]
    private float shipTurretRange = 1.5f;

    private string[] superBulletNames;
    private string[] normalBullets;

    private string turretImpactEffect = "BulletExp_ShieldBlue";

    public ShipProximo(){
        bulletName = "ProximoBullet";
        specialBullet = "ProximoSpecialBullet";
        superBulletName = "ProximoSuperBullet";
        turretBulletName = "ProximoEnergySphere";
    }
    protected override void Start () {
        base.Start ();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

	public override void SetupShip(string shipId, int shipEvolve, int shipLevel) {
        base.SetupShip(shipId, shipEvolve, shipLevel);

        shootEffects = new ParticleSystem[mainGuns.Length];
        for (int i = 0; i < mainGuns.Length; i++) {
            if (mainGuns[i].childCount > 0) {
                shootEffects[i] = mainGuns[i].GetChild(0).GetComponent<ParticleSystem>();
            } else {
                shootEffects [i] = Pooling.Instance.SpawnObject ("ProximoGunShoot", "Effects/").GetComponent<ParticleSystem> ();
                shootEffects [i].transform.parent = mainGuns [i];
                shootEffects [i].transform.localPosition = Vector3.zero;
            }
        }
        // Evolve 0 and 1 fire one plain bullet then two special ones; evolve 2 and 3 fire three
        // plain then two special. Overload uses the super bullet for every gun.
        switch (shipEvolve) {
            case 0:
                normalBullets = new string[]{bulletName, specialBullet, specialBullet};
                superBulletNames = new string[]{superBulletName, superBulletName, superBulletName};
                turretRange = 2f;
                break;
            case 1:
                normalBullets = new string[]{bulletName, specialBullet, specialBullet};
                superBulletNames = new string[]{superBulletName, superBulletName, superBulletName};
                turretRange = 2.3f;
                break;
            case 2:
                normalBullets = new string[]{bulletName, bulletName, bulletName, specialBullet, specialBullet};
                superBulletNames = new string[]{superBulletName, superBulletName, superBulletName, superBulletName, superBulletName};
                turretRange = 2.3f;
                break;
            case 3:
                normalBullets = new string[]{bulletName, bulletName, bulletName, specialBullet, specialBullet};
                superBulletNames = new string[]{superBulletName, superBulletName, superBulletName, superBulletName, superBulletName};
                turretRange = 2.3f;
                break;
        }
    }

    public override void ShipDie()
    {
        base.ShipDie();
    }

    public override void MainGun()
    {
        StartCoroutine(MainGun(normalBullets));
    }

    public override void OverloadMainGun()
    {
        StartCoroutine(MainGun(superBulletNames));
    }

    /// <summary>
    /// Fires gun i with bulletNames[i] and its own effect, then waits 0.1 /
    /// gunCoolDownSpeedMultiple seconds, for example 0.1 s at a multiple of 1.
    /// </summary>
    private IEnumerator MainGun(string[] bulletNames) {
        for (int i = 0; i < mainGuns.Length; i++) {
            shootEffects[i].Play();
            ShootMainGun(mainGuns[i], bulletNames[i]);
            float delay = 0.1f / gunCoolDownSpeedMultiple;
            yield return new WaitForSeconds(delay);
        }
    }

    private void ShootMainGun(Transform mainGun, string bulletName) {
		Bullet b = Pooling.Instance.SpawnBullet(bulletName, string.Empty);
        b.myTransform.position = mainGun.position;
        b.myTransform.localEulerAngles = mainGun.localEulerAngles;
        b.Setup(mainGun.up, bulletSpeed, mainGunDamage);
    }

    public override void TurretGun()
    {
        StartCoroutine(ShootTurretGun());
    }

    public override void OverloadTurretGun()
    {
        StartCoroutine(ShootTurretGun());
    }

    IEnumerator ShootTurretGun(){
        turretCharge.Play();
        // Charge delay: the sphere appears only if the coroutine is not stopped within this 0.5 s.
        yield return new WaitForSeconds(0.5f);
        Flare proximoSphere = Pooling.Instance.SpawnFlare(turretBulletName);
        proximoSphere.myTransform.position = mainGuns[0].position;
        proximoSphere.Setup(turretDamage, Vector2.up, turretBulletSpeed, turretRange, currentShipEvolve, this);
        // Once the sphere is out, currentTurretAttackSpeed is set back to turretAttackSpeed.
        currentTurretAttackSpeed = turretAttackSpeed;
    }

    /// <summary>
    /// Public trigger for the serialized flare particle effect.
    /// </summary>
    public void PlayFlareEffect(){
        flareEffect.Play();
    }

	public override void ShipStop() {
        base.ShipStop();
        StopAllCoroutines();
    }


}
