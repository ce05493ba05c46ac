/*
 * Controls a basic creep that fires a charged shot straight down, or plays a dive animation, when
 * given actions. Action starts the Shoot coroutine for the three shoot action types, and ActionEnd
 * returns a dive to idle. Shoot and Die share the Attack component's attacking flag and the charge
 * effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Worker : Creep
{
    [SerializeField] private GameObject fxCharge;
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        // Set after base.Start, so this bullet name is the one Shoot spawns from the pool.
        bulletName = "EnemyBullet";
    }

    public override void Die(bool killed = true)
    {
        base.Die(killed);
        
        StopAllCoroutines();
        fxCharge.SetActive(false);
        // Clears the flag that a shot interrupted by StopAllCoroutines would leave raised.
        GetComponent<Attack>().attacking = false;

    }

    public override void Action(object[] args)
    {
        base.Action(args);
        // args[0] must hold an ActionType, or the cast throws.
        ActionType _actionType = (ActionType)args[0];

        if (_actionType.Equals(ActionType.ShootFree) || _actionType.Equals(ActionType.Shoot) || _actionType.Equals(ActionType.AimShoot))
        {
            StartCoroutine(Shoot());
        }
        else if (_actionType.Equals(ActionType.Dive))
        {
            PlayAnimationState(AnimatorState.Action, 1, true);
        }
    }

    public override void ActionEnd(object[] args)
    {
        base.ActionEnd(args);

        if (((ActionType) args[0]).Equals(ActionType.Dive))
        {
            PlayAnimationState(AnimatorState.Idle);
        }
    }

    private IEnumerator Shoot()
    {
        Attack attack = GetComponent<Attack>();
        attack.attacking = true;
        
        fxCharge.SetActive(true);
        InGameSound.Instance.EnemyCharge();
        // The charge effect and sound run for 0.5 s before the bullet spawns.
        yield return new WaitForSeconds(0.5f);
        
        fxCharge.SetActive(false);
        InGameSound.Instance.EnemyShoot();
        
        Bullet bullet = Pooling.Instance.SpawnObject(bulletName, "Bullets/").GetComponent<Bullet>();
        bullet.Setup(Vector2.down, bulletSpeed);
        bullet.myTransform.position = myTransform.position;
        // Points the bullet at a spot one unit below, then adds 90 degrees around z.
        Static.LookAtDirection2D(bullet.myTransform, (myTransform.position + Vector3.down));
        bullet.myTransform.localEulerAngles = new Vector3(0, 0, bullet.myTransform.localEulerAngles.z + 90);
        GameController.Instance.AddEnemyBullet(bullet);

        attack.attacking = false;

    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        base.OnTriggerEnter2D(collision);
        
    }
}
