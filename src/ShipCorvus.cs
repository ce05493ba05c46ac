/*
 * Drives one ship type that fires staggered main gun volleys, keeps a ring of pooled shurikens
 * orbiting it, and spawns clones at evolve level 3. SetupShip must run before any firing. It sizes
 * the bullet name arrays to the evolve level, rebuilds the shuriken ring and sets the orbit speed.
 * Shurikens are pooled once and then toggled: an inactive one is a shot ready to use, ShootTurret
 * reactivates one, and RearrangeShuriken re-spaces the active ones around the container that
 * FixedUpdate spins every physics step. ShipDie and ShipStop call HitEnemy on the shurikens, and
 * ShipDie also dismisses every clone.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class ShipCorvus : BaseShip {
    [SerializeField]
    private Transform shurikenContainer;
    [SerializeField]
    private Transform[] cloneSpawnPositions;

    /// <summary>
    /// Pooled shurikens parented under shurikenContainer; an inactive entry is one available for
    /// the next turret shot.
    /// </summary>
    private List<CorvusShuriken> shurikens = new List<CorvusShuriken>();
    /// <summary>
    /// SetupShip replaces this with 3 at evolve 0 and with 4 at evolve 1 to 3.
    /// </summary>
    private int maxShuriken = 2;
    /// <summary>
    /// Radius, in container local units, at which every shuriken is placed.
    /// </summary>
    private float distanceToShuriken = 2.16f;
    /// <summary>
    /// Degrees added per physics step. SetupShip sets it to 360 times fixedDeltaTime, which is one
    /// full turn per second, for example 7.2 per step at a 0.02 step.
    /// </summary>
    private float shurikenRotateSpeed = 360f;

    private List<CorvusClone> corvusClones = new List<CorvusClone>();

    private string[] superBulletNames;
    private string[] normalBullets;

    /// <summary>
    /// Sets the pool keys used by the spawn calls below; turretBulletName is the shuriken prefab
    /// key.
    /// </summary>
    public ShipCorvus(){
        bulletName = "CorvusBullet";
        superBulletName = "CorvusSuperBullet";
        turretBulletName = "CorvusShuriken";
    }
    protected override void Start () {
        base.Start ();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // Spins the container, and with it every parented shuriken, about Z by shurikenRotateSpeed
        // each step.
        shurikenContainer.Rotate(new Vector3(0f, 0f, shurikenRotateSpeed));
    }

    public override void SetupShip(string shipId, int shipEvolve, int shipLevel) {
        base.SetupShip(shipId, shipEvolve, shipLevel);

        // Only one effect slot is made, which matches MainGun: it plays shootEffects[0] for every
        // gun.
        shootEffects = new ParticleSystem[1];
        for (int i = 0; i < shootEffects.Length; i++) {
            // Reuses an effect already childed to the gun; otherwise spawns a pooled one and pins
            // it at the gun's origin.
            if (mainGuns[i].childCount > 0) {
                shootEffects[i] = mainGuns[i].GetChild(0).GetComponent<ParticleSystem>();
            } else {
                shootEffects [i] = Pooling.Instance.SpawnObject ("CorvusGunShoot", "Effects/").GetComponent<ParticleSystem> ();
                shootEffects [i].transform.parent = mainGuns [i];
                shootEffects [i].transform.localPosition = Vector3.zero;
            }
        }

        // Evolve 0 and 1 give three bullet names and evolve 2 and 3 give five. MainGun indexes
        // these arrays by gun, so each needs at least one entry per main gun.
        switch (shipEvolve) {
            case 0:
                normalBullets = new string[]{ bulletName, bulletName, bulletName };
                superBulletNames = new string[]{ superBulletName, superBulletName, superBulletName };
                maxShuriken = 3;
                break;
            case 1:
                normalBullets = new string[]{ bulletName, bulletName, bulletName };
                superBulletNames = new string[]{ superBulletName, superBulletName, superBulletName };
                maxShuriken = 4;
                break;
            case 2:
                normalBullets = new string[]{ bulletName, bulletName, bulletName, bulletName, bulletName };
                superBulletNames = new string[]{ superBulletName, superBulletName, superBulletName, superBulletName, superBulletName };
                maxShuriken = 4;
                break;
            case 3:
                normalBullets = new string[]{ bulletName, bulletName, bulletName, bulletName, bulletName };
                superBulletNames = new string[]{ superBulletName, superBulletName, superBulletName, superBulletName, superBulletName };
                maxShuriken = 4;
                break;
        }

        // Even spacing: 4 shurikens give 90 degrees and 3 give 120. The first one starts from
        // Vector2.up.
        float rotateAngle = 360f / maxShuriken;
        Vector2 shurikenAttackSemi = Vector2.up;
        // Returns the shurikens from any earlier setup to the pool, so repeated calls don't stack
        // extra rings.
        for(int i = shurikens.Count - 1; i >= 0; i--) {
            Pooling.Instance.ReturnObject(shurikens[i].gameObject.name, shurikens[i].gameObject, 0f);
		}
        shurikens.Clear();
        for (int i = 0; i < maxShuriken; i++) {
            CorvusShuriken shuriken = Pooling.Instance.SpawnObject(turretBulletName, "Bullets/").GetComponent<CorvusShuriken>();
            shuriken.myTransform.SetParent(shurikenContainer);
            shuriken.myTransform.localPosition = Static.GetPointFromPoint(distanceToShuriken, shurikenAttackSemi, Vector3.zero);
            // Each shuriken is set up, launched and then deactivated, so all start ready but
            // hidden until ShootTurret brings them out.
            shuriken.Setup(Vector2.down, 0f, turretDamage, false);
            shuriken.Shoot(this);
            shuriken.gameObject.SetActive(false);

            shurikens.Add(shuriken);

            shurikenAttackSemi = Static.VectorByRotateAngle(rotateAngle, shurikenAttackSemi);
        }

        shurikenRotateSpeed = 360f * Time.fixedDeltaTime;
    }

    public override void ShipDie() {
        base.ShipDie();

        // HitEnemy runs on the shurikens only while this ship's object is active.
        if(gameObject.activeSelf) {
		    for (int i = shurikens.Count - 1; i >= 0; i--) {
                shurikens[i].HitEnemy(null);
		    }
		}
        // Clones are dismissed and forgotten on death; only the evolve 3 sub turret adds them.
        for(int i = 0; i < corvusClones.Count; i++) {
            corvusClones[i].Disappear();
        }
        corvusClones.Clear();
    }
    public override void ShipStop() {
        base.ShipStop();

        if(gameObject.activeSelf) {
		    for (int i = 0; i < shurikens.Count; i++) {
                shurikens[i].HitEnemy(null);
		    }
		}
    }
    public override void MainGun() {
        StartCoroutine(MainGun(normalBullets));
    }
    public override void OverloadMainGun() {
        StartCoroutine(MainGun(superBulletNames));
    }
    public override void TurretGun() {
        ShootTurret();
    }
    public override void OverloadTurretGun() {
        ShootTurret();
    }
    public override void SubTurretGun() {
        // Clones are spawned only at evolve 3; both sub turret entry points behave the same.
        if (currentShipEvolve == 3) {
            CorvusClone();
        }
    }
    public override void OverloadSubTurretGun() {
        if (currentShipEvolve == 3) {
            CorvusClone();
        }
    }
    /// <summary>
    /// Fires gun i with bulletNames[i] and waits 0.1 / gunCoolDownSpeedMultiple seconds between
    /// guns. At a multiple of 2 that is 0.05 s, so five guns finish in about 0.25 s.
    /// </summary>
    private IEnumerator MainGun(string[] bulletNames) {
        for (int i = 0; i < mainGuns.Length; i++) {
            shootEffects[0].Play();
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
    private void ShootTurret() {
        // Picks the first hidden shuriken; when every shuriken is already out, nothing is fired.
        CorvusShuriken[] unUseShuriken = shurikens.Where(shu => !shu.gameObject.activeSelf).ToArray();
        if(unUseShuriken.Length > 0) {
            unUseShuriken[0].Setup(Vector2.down, 0f, turretDamage, false);
            // Puts it back on the ring radius along its current direction before showing it; the
            // active set is then re-spaced.
            unUseShuriken[0].myTransform.localPosition = Static.GetPointFromPoint(distanceToShuriken, unUseShuriken[0].myTransform.localPosition.normalized, Vector3.zero);
            unUseShuriken[0].gameObject.SetActive(true);
            RearrangeShuriken();
        }
    }
    /// <summary>
    /// Public hook that re-spaces the shurikens still active.
    /// </summary>
    public void ShurikenHitEnemy() {
        RearrangeShuriken();
    }
    private void RearrangeShuriken() {
        // With two or more active, the first keeps its place and the others tween over 0.5 s to
        // even angular steps from it. For example, 3 active end up 120 degrees apart.
        CorvusShuriken[] useShuriken = shurikens.Where(shu => shu.gameObject.activeSelf).ToArray();
        if(useShuriken.Length > 1) {
            Vector2 shurikenAttackSemi = useShuriken[0].myTransform.localPosition.normalized;
            float rotateAngle = 360f / useShuriken.Length;
            for (int i = 1; i < useShuriken.Length; i++) {
                shurikenAttackSemi = Static.VectorByRotateAngle(rotateAngle, shurikenAttackSemi);
                useShuriken[i].myTransform.DOLocalMove(Static.GetPointFromPoint(distanceToShuriken, shurikenAttackSemi, Vector3.zero), 0.5f);
            }
        }
	}
    private void CorvusClone() {
        InGameSound.Instance.CorvusSpawnClone();
        CorvusClone clone = (CorvusClone)Pooling.Instance.SpawnFlare("CorvusClone");
        // cloneSpawnPositions is indexed by evolve level, so it needs at least four entries for
        // evolve 3.
        clone.myTransform.position = cloneSpawnPositions[currentShipEvolve].position;
        // The target point comes from GetPointFromPoint at distance 2 along up from the spawn
        // point. The clone is kept in the list so ShipDie can remove it.
        clone.Setup(subTurretDamage, 3, subTurretBulletSpeed, Static.GetPointFromPoint(2f, Vector3.up, cloneSpawnPositions[currentShipEvolve].position), 1f, this);
        corvusClones.Add(clone);
    }
}
