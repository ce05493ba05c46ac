/*
 * Gives an enemy a shooting behaviour gated by a countdown. Action forwards the requested shot
 * type to the owning enemy, then refills the cooldown and starts a per-frame coroutine that drains
 * it. isFree reports ready only once the countdown reaches zero and attacking is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Attack : EnemyBehavior 
{
    [SerializeField]
    private float coolDown;
    public bool attacking;

    public override bool isFree()
    {
        return coolDown <= 0f && !attacking;
    }



    protected override void Start()
    {
        base.Start();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(CoolDown());
    }

    public override void Action(object[] args)
    {
        base.Action(args);
        switch ((ActionType)args[0])
        {
            case ActionType.Shoot:
                baseEnemy.Action(ActionType.Shoot);
                break;
            case ActionType.AimShoot:
                baseEnemy.Action(ActionType.AimShoot);
                break;
            case ActionType.ShootFree:
                baseEnemy.Action(ActionType.ShootFree);
                break;
            default:
                break;
        }
        // The extra 0.5 seconds makes the wait after a shot longer than ResetCoolDown's value; a
        // base of 2 gives 2.5 seconds.
        coolDown = Static.enemyAttackCoolDown + 0.5f;
        StartCoroutine(CoolDown());
    }

    public void ResetCoolDown()
    {
        coolDown = Static.enemyAttackCoolDown;
    }

    private IEnumerator CoolDown()
    {
        while (coolDown > 0)
        {
            yield return null;
            coolDown -= Time.deltaTime;
        }
    }

}
