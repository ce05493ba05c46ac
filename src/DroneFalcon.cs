/*
 * A drone whose attack pattern depends on its evolve level, chosen in SetupDrone as the
 * shootAction delegate. Evolve 1 fires a three-bullet burst. Evolves 2 and 3 fire three bursts and
 * then one charged big bullet, counted by normalShotCount. Evolve 4 first checks the nearest
 * enemy, and when it lies within 10 degrees of the drone's facing, turns toward it before
 * shooting. Each routine sets attackCoolDown to attackSpeed only after its coroutine has finished
 * firing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class DroneFalcon : BaseDrone
{
    [SerializeField]
    private ParticleSystem chargeEffect;

    /// <summary>
    /// Bursts left before the next charged shot; shared by Evolve2Shoot and Evolve4ShootCo, so
    /// evolve 4 keeps the same three-then-one rhythm.
    /// </summary>
    private int normalShotCount = 3;

    public DroneFalcon()
    {
        droneName = DRONE_NAME.Falcon;
        bulletName = "FalconBullet";
    }

    protected override void Start()
    {
        base.Start();
        // The pooled muzzle effect is parented to the gun at zero local offset so it follows the
        // gun.
        shootEffect = Pooling.Instance.SpawnObject("ValiantGunShoot", "Effects/").GetComponent<ParticleSystem>();
        shootEffect.transform.SetParent(gun);
        shootEffect.transform.localPosition = Vector3.zero;
    }

    public override void SetupDrone(int evolve, int level)
    {
        base.SetupDrone(evolve, level);
        // An evolve outside 1 to 4 leaves shootAction unchanged.
        switch (evolve)
        {
            case 1:
                shootAction = Evolve1Shoot;
                break;
            case 2:
                shootAction = Evolve2Shoot;
                break;
            case 3:
                shootAction = Evolve2Shoot;
                break;
            case 4:
                shootAction = Evolve4Shoot;
                break;
        }
    }

    private void Evolve1Shoot()
    {
        StartCoroutine(Evolve1ShootCo());
    }

    private IEnumerator Evolve1ShootCo()
    {
        // Three bullets fired 0.05 s apart; the cooldown is reset after the third wait, 0.15 s
        // after the first shot.
        for (int i = 0; i < 3; i++)
        {
            shootEffect.Play();
            Bullet bullet = Pooling.Instance.SpawnBullet(bulletName, "DroneBullet/");
            bullet.myTransform.position = gun.position;
            bullet.myTransform.eulerAngles = gun.eulerAngles;
            bullet.Setup(gun.up, bulletSpeed, mainDamage);
            yield return new WaitForSeconds(0.05f);
        }
        attackCoolDown = attackSpeed;
    }

    private void Evolve2Shoot()
    {
        // Starting at 3, the count goes 3→2, 2→1 and 1→0 as three bursts, then the fourth call
        // fires the charged shot and resets it to 3.
        if (normalShotCount > 0)
        {
            normalShotCount--;
            StartCoroutine(Evolve1ShootCo());
        }
        else
        {
            normalShotCount = 3;
            StartCoroutine(Evolve2ShootCo());
        }
    }

    private IEnumerator Evolve2ShootCo()
    {
        chargeEffect.Play();
        yield return new WaitForSeconds(0.5f);
        chargeEffect.Stop();
        Bullet bullet = Pooling.Instance.SpawnBullet("FalconBigBullet", "DroneBullet/");
        bullet.myTransform.position = gun.position;
        bullet.myTransform.eulerAngles = gun.eulerAngles;
        // After the 0.5 s charge, the big bullet carries secondaryDamage instead of mainDamage.
        bullet.Setup(gun.up, bulletSpeed, secondaryDamage);
        attackCoolDown = attackSpeed;
    }

    private void Evolve4Shoot()
    {
        Transform target = GameController.Instance.EnemyNearestToObject(myTransform);
        if (target)
        {
            float angle = Vector2.Angle(myTransform.up, target.position - myTransform.position);
            // Only a target within 10 degrees of the drone's up vector triggers the aim;
            // otherwise, or with no enemy, the evolve-2 pattern fires straight ahead.
            if (angle < 10)
            {
                Static.LookAtDirection2DMinus90(myTransform, target.position);
                StartCoroutine(Evolve4ShootCo());
            }
            else
            {
                Evolve2Shoot();
            }
        }
        else
        {
            Evolve2Shoot();
        }

    }

    private IEnumerator Evolve4ShootCo()
    {
        if (normalShotCount > 0)
        {
            normalShotCount--;
            // Waiting on the nested coroutine keeps the drone turned toward the target until
            // firing ends; its rotation is reset afterwards.
            yield return StartCoroutine(Evolve1ShootCo());
        }
        else
        {
            normalShotCount = 3;
            yield return StartCoroutine(Evolve2ShootCo());
        }
        myTransform.localEulerAngles = Vector3.zero;
    }
}
