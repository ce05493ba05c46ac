/*
 * Drives an ice ship that fires simultaneous main gun volleys and turret ice shots whose scatter
 * count depends on evolve level. At evolve 3 it adds a sub turret burst of four homing ice pieces
 * and an ice shield. SetupShip must run first: it builds a muzzle effect for each main and turret
 * gun and selects the per-evolve bullet names, ice sprites and scatter count. After each normal
 * turret shot, the turret ice sprite is hidden and then faded back in by a coroutine over half the
 * turret attack speed. SetGunDamage refreshes the shield's damage, and OnShipIn restores it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ShipCryo : BaseShip {
    [SerializeField]
    private SpriteRenderer[] mainGunIces0, mainGunIces1, mainGunIces2, mainGunIces3;
    [SerializeField]
    private SpriteRenderer turretIce0, turretIce1, turretIce2, turretIce3;
    [SerializeField]
    private CryOIceShield iceShield;

    private string[] superBulletNames;
    private string[] normalBullets;
    private SpriteRenderer[] mainGunIces;
    private SpriteRenderer turretIce;
    /// <summary>
    /// Set by SetupShip: false at evolve 0, true from 1 to 3.
    /// </summary>
    private bool turretDoSplashDamage = false;

    private float cryOHomingIceAccel = 30f;
    /// <summary>
    /// Handed to every CryoIce the turret fires; SetupShip makes it 6 at evolve 0 and 8 otherwise.
    /// </summary>
    private int iceScatterCount = 6;

    public ShipCryo(){
        bulletName = "CryoBullet";
        superBulletName = "CryoSuperBullet";
        turretBulletName = "CryoIce";
        subTurretBulletName = "CryOHomingIce";
    }
    protected override void Start () {
        base.Start ();
    }

    protected override void FixedUpdate () {
        base.FixedUpdate();
    }

    public override void SetupShip(string shipId, int shipEvolve, int shipLevel) {
        base.SetupShip(shipId, shipEvolve, shipLevel);

        // Each gun gets one effect, reused from the gun's first child or spawned from the pool and
        // pinned to the gun origin. The turret guns below get the same treatment.
        shootEffects = new ParticleSystem[mainGuns.Length];
        for (int i = 0; i < shootEffects.Length; i++) {
            if (mainGuns[i].childCount > 0) {
                shootEffects[i] = mainGuns[i].GetChild(0).GetComponent<ParticleSystem>();
            } else {
                shootEffects [i] = Pooling.Instance.SpawnObject ("CryOGunShoot", "Effects/").GetComponent<ParticleSystem> ();
                shootEffects [i].transform.parent = mainGuns [i];
                shootEffects [i].transform.localPosition = Vector3.zero;
            }
        }
        turretShootEffects = new ParticleSystem[turretGuns.Length];
        for (int i = 0; i < turretShootEffects.Length; i++) {
            if (turretGuns[i].childCount > 0) {
                turretShootEffects[i] = turretGuns[i].GetChild(0).GetComponent<ParticleSystem>();
            } else {
                turretShootEffects [i] = Pooling.Instance.SpawnObject ("CryOGunShoot", "Effects/").GetComponent<ParticleSystem> ();
                turretShootEffects [i].transform.parent = turretGuns [i];
                turretShootEffects [i].transform.localPosition = Vector3.zero;
            }
        }
        // Evolve 2 and 3 share one sprite set. Evolve 3 also arms the shield with turretDamage and
        // sets the sub turret cooldown to 1.5.
        switch (shipEvolve) {
            case 0:
                normalBullets = new string[]{ bulletName, bulletName, bulletName };
                superBulletNames = new string[]{ superBulletName, superBulletName, superBulletName };
                turretDoSplashDamage = false;
                mainGunIces = mainGunIces0;
                turretIce = turretIce0;
                iceScatterCount = 6;
                break;
            case 1:
                normalBullets = new string[]{ bulletName, bulletName, bulletName };
                superBulletNames = new string[]{ superBulletName, superBulletName, superBulletName };
                turretDoSplashDamage = true;
                mainGunIces = mainGunIces1;
                turretIce = turretIce1;
                iceScatterCount = 8;
                break;
            case 2:
                normalBullets = new string[]{ bulletName, bulletName, bulletName, bulletName, bulletName };
                superBulletNames = new string[]{ superBulletName, superBulletName, superBulletName, superBulletName, superBulletName };
                turretDoSplashDamage = true;
                mainGunIces = mainGunIces2;
                turretIce = turretIce2;
                iceScatterCount = 8;
                break;
            case 3:
                normalBullets = new string[]{ bulletName, bulletName, bulletName, bulletName, bulletName };
                superBulletNames = new string[]{ superBulletName, superBulletName, superBulletName, superBulletName, superBulletName };
                turretDoSplashDamage = true;
                mainGunIces = mainGunIces2;
                turretIce = turretIce2;
                iceScatterCount = 8;
                iceShield.SetupShield(turretDamage);
                subTurretAttackCoolDown = 1.5f;
                break;
        }
    }

    public override void ShipDie()
    {
        base.ShipDie();
    }

    public override void MainGun()
    {
        // All main guns fire in the same call, each with its own effect and its own entry in
        // normalBullets, so the array needs one name per gun.
        for (int i = 0; i < mainGuns.Length; i++)
        {
            shootEffects[i].Play();
            ShootMainGun(mainGuns[i], normalBullets[i]);
        }
    }

    public override void OverloadMainGun()
    {
        for (int i = 0; i < mainGuns.Length; i++)
        {
            shootEffects[i].Play();
            ShootMainGun (mainGuns [i], superBulletNames[i]);
        }
    }

    public override void TurretGun()
    {
		// Hides the turret ice sprite by zeroing alpha before the shots, and TurretIceGrowOut
		// fades it back in. The overload variant fires without this hide and fade.
		Color turretIceColor = turretIce.color;
        turretIceColor.a = 0f;
        turretIce.color = turretIceColor;

		for (int i = 0; i < turretGuns.Length; i++) {
            ShootTurret(turretGuns[i], turretBulletName);
		}
        StartCoroutine(TurretIceGrowOut());
    }

    public override void OverloadTurretGun()
    {
        for (int i = 0; i < turretGuns.Length; i++)
        {
            ShootTurret (turretGuns[i], turretBulletName);
        }
    }

    public override void SubTurretGun() {
        if(currentShipEvolve == 3) {
            ShootSubTurret();
        }
        // The cooldown resets to currentSubTurretAttackSpeed plus 2 at every evolve level, even
        // when nothing is fired below evolve 3.
        subTurretAttackCoolDown = currentSubTurretAttackSpeed + 2f;
    }
    public override void OverloadSubTurretGun() {
        if(currentShipEvolve == 3) {
            ShootSubTurret();
        }
        subTurretAttackCoolDown = currentSubTurretAttackSpeed + 2f;
    }

    private void ShootMainGun(Transform mainGun, string bulletName) {
		Bullet b = Pooling.Instance.SpawnBullet(bulletName, string.Empty);
        b.myTransform.position = mainGun.position;
        b.myTransform.localEulerAngles = mainGun.localEulerAngles;
        b.Setup(mainGun.up, bulletSpeed, mainGunDamage);
    }

    private void ShootTurret(Transform turretGun, string bulletName) {
        Bullet b = Pooling.Instance.SpawnBullet (bulletName, string.Empty);
        b.myTransform.position = turretGun.position;
        b.myTransform.localEulerAngles = turretGun.localEulerAngles;
        b.Setup (turretGun.up, turretBulletSpeed, turretDamage);
        ((CryoIce) b).scatterCount = iceScatterCount;
    }

    /// <summary>
    /// Same fade as TurretIceGrowOut, but timed by attackSpeed and applied to every main gun
    /// sprite, starting from the first sprite's colour.
    /// </summary>
    private IEnumerator MainIceGrowOut(){
        float delay = attackSpeed / 2f;
        Color mainIceColor = mainGunIces[0].color;
        float growSpeed = 1f / delay;
        do{
            mainIceColor.a += growSpeed * Time.deltaTime;
            for(int i = 0; i < mainGunIces.Length; i++)
                mainGunIces[i].color = mainIceColor;
            yield return null;
        }while(mainIceColor.a < 0.95f);
        mainIceColor.a = 1f;
        for(int i = 0; i < mainGunIces.Length; i++)
            mainGunIces[i].color = mainIceColor;
    }

    private IEnumerator TurretIceGrowOut(){
        // Fades in over half the turret attack speed. At turretAttackSpeed 2, alpha rises by 1 per
        // second, so from 0 it takes about 0.95 s before alpha snaps to 1. The do-while always
        // runs at least one frame.
        float delay = turretAttackSpeed / 2f;
        Color turretIceColor = turretIce.color;
        float growSpeed = 1 / delay;
        do{
            turretIceColor.a += growSpeed * Time.deltaTime;
            turretIce.color = turretIceColor;
            yield return null;
        }while(turretIceColor.a < 0.95f);
        turretIceColor.a = 1f;
        turretIce.color = turretIceColor;
    }

    private void ShootSubTurret () {
        // Four shots start on the (1,1) diagonal, and each next direction is passed through
        // VectorByRotateAngle with 360 / 4 = 90. This is integer division, which is exact only for
        // counts that divide 360.
        Vector3 shootSemi = new Vector3(1f, 1f);
        int maxShoot = 4;
        float rotateAngle = 360 / maxShoot;
        // A one-off explosion effect is spawned at the ship and handed straight back to the pool
        // with a 1 second argument.
        Pooling.Instance.ReturnBulletExplode(Pooling.Instance.SpawnBulletExplode("CryO_Ice_Exp", myTransform.position), 1f);
        for (int i = 0; i < maxShoot; i++) {
            CryOHomingIce homingIce = (CryOHomingIce) Pooling.Instance.SpawnFlare(subTurretBulletName);
            homingIce.myTransform.position = myTransform.position;
            homingIce.Setup(subTurretDamage, shootSemi, subTurretBulletSpeed, cryOHomingIceAccel);
            shootSemi = Static.VectorByRotateAngle(rotateAngle, shootSemi);
        }
    }

    /// <summary>
    /// Refills the ice shield.
    /// </summary>
    void OnShipIn()
    {
        iceShield.RestoreShield();
    }

    /// <summary>
    /// Keeps the shield's damage in step with the turretDamage the base call has just recomputed.
    /// </summary>
    public override void SetGunDamage()
    {
        base.SetGunDamage();
        iceShield.SetupShield(turretDamage);
    }
}
