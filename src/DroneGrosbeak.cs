/*
 * A drone that fires homing missiles at the nearest enemy, with its pattern and the missiles' turn
 * rate set by evolve level in SetupDrone. Evolve 1 fires one missile per attack with mainDamage.
 * Evolves 2 to 4 fire three single missiles and then, after a 0.5 s charge, a volley of three with
 * secondaryDamage. Evolve 4 raises the turn rate from 90 to 180.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class DroneGrosbeak : BaseDrone
{
    [SerializeField]
    private ParticleSystem chargeEffect;

    /// <summary>
    /// Read by Evolve1Shoot for the missile's damage; Evolve2Shoot sets it before each call, so
    /// only the volley uses secondaryDamage.
    /// </summary>
    private bool useSecondaryDamage = false;

    private int normalShotCount = 3;

    private float rotateSpeed = 180;

    public DroneGrosbeak()
    {
        droneName = DRONE_NAME.Grosbeak;
        bulletName = "GrosbeakMissile";
    }

    protected override void Start()
    {
        base.Start();
        // The pooled muzzle effect is attached to the gun at zero local offset and stored in the
        // inherited shootEffect.
        ParticleSystem shootEffect = Pooling.Instance.SpawnObject("FizardGunShoot", "Effects/").GetComponent<ParticleSystem>();
        shootEffect.transform.SetParent(gun);
        shootEffect.transform.localPosition = Vector3.zero;
        this.shootEffect = shootEffect;
    }

    public override void SetupDrone(int evolve, int level)
    {
        base.SetupDrone(evolve, level);
        // An evolve outside 1 to 4 keeps the previous shootAction and rotateSpeed.
        switch (evolve)
        {
            case 1:
                shootAction = Evolve1Shoot;
                rotateSpeed = 90f;
                useSecondaryDamage = false;
                break;
            case 2:
                shootAction = Evolve2Shoot;
                rotateSpeed = 90f;
                break;
            case 3:
                shootAction = Evolve2Shoot;
                rotateSpeed = 90f;
                break;
            case 4:
                shootAction = Evolve2Shoot;
                rotateSpeed = 180f;
                break;
        }
    }

    private void Evolve1Shoot()
    {
        shootEffect.Play();
        Transform target = GameController.Instance.EnemyNearestToObject(myTransform);
        FizardMissile bullet = Pooling.Instance.SpawnBullet(bulletName, "DroneBullet/").GetComponent<FizardMissile>();
        bullet.myTransform.position = gun.position;
        bullet.SetRotateSpeed(rotateSpeed);
        bullet.Setup(gun.up, bulletSpeed, useSecondaryDamage ? secondaryDamage : mainDamage);
        bullet.Shoot(target, gun.up, 0f, false);
        // The missile is turned to face along the gun's up direction after Shoot is called.
        Static.LookAtDirection2D(bullet.myTransform, myTransform.position + gun.up);
        bullet.SetPiercing(0);
    }

    private void Evolve2Shoot()
    {
        if (normalShotCount > 0)
        {
            normalShotCount--;
            useSecondaryDamage = false;
            Evolve1Shoot();
        }
        else
        {
            // Starting at 3, three calls fire single missiles, and the fourth starts the volley
            // and resets the count.
            normalShotCount = 3;
            useSecondaryDamage = true;
            StartCoroutine(Evolve2ShootCo());
        }
    }

    private IEnumerator Evolve2ShootCo()
    {
        chargeEffect.Play();
        yield return new WaitForSeconds(0.5f);
        chargeEffect.Stop();
        // Three missiles 0.15 s apart; the cooldown is set after the last wait, 0.95 s after the
        // charge begins.
        for (int i = 0; i < 3; i++)
        {
            Evolve1Shoot();
            yield return new WaitForSeconds(0.15f);
        }
        attackCoolDown = attackSpeed;
    }
}
