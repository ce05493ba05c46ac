/*
 * Runs an elite enemy with three endless attack loops started by StartSelfBehavior: a four-bullet
 * burst on its own timer, a slow zone dropped at the ship's position, and volleys of homing
 * missiles. The slow zone and missile loops take turns through isAttackSlow and isAttackMissile,
 * each waiting until the other's flag is clear. Slow zones and the revive event both call
 * SetSlowShip, which slows the player ship and later ramps its speed back in a coroutine. Die
 * stops every loop, resets the swing transforms' scale and releases the ship's slow.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Voodoo : Elite
{
    [SerializeField] private Transform     pointShooting;
    [SerializeField] private ParticleSystem particleMissile;
    [SerializeField] private ParticleSystem fx_voodoo_charge;
    [SerializeField] private Transform[]    swing;
    
    private SlowZone       slowZone;
    private Coroutine      corSlowShip;
    private EventAniCatcher aniCatcher;

  
    private Vector3 targetShooting;
    private bool    isAttackMissile;
    private bool    isAttackSlow;


    protected override void Awake()
    {
        base.Awake();
        
    }

    protected override void Start()
    {
        base.Start();
        inScreen = true;
        animator.enabled = true;
        aniCatcher = transform.GetChild(0).GetComponent<EventAniCatcher>();
        aniCatcher.CallBackDoAction1 = Shoot;
        
    }

    void OnEnable()
    {
        animator.enabled = true;
        // Registered here and removed in OnDisable, so the revive listener exists only while this
        // enemy is active.
        EventDispatcher.Instance.RegisterListener(EventID.REVIVE_SHIP, SetSlowShip);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        EventDispatcher.Instance.RemoveListener(EventID.REVIVE_SHIP , SetSlowShip);
    }

    #region Action

    public override void ReassignMobBevior(MobBehaviorDifficult mobDifficult, DifficultScaling difficultScaling,
        float         bulletSpeedMod)
    {
        // Whatever speed modifier the caller passes is replaced by 1 before it reaches the base
        // class.
        bulletSpeedMod = 1;
        base.ReassignMobBevior(mobDifficult, difficultScaling, bulletSpeedMod);
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        base.OnTriggerEnter2D(collision);
        
    }

    public override void Die(bool killed = true)
    {
        base.Die(killed);

        StopAllCoroutines();
        isAttackSlow    = false;
        isAttackMissile = false;
        // Each swing axis is snapped to 1 or -1 by its sign. For example, (-1.3, 0.8, 1) becomes
        // (-1, 1, 1).
        for (int i = 0; i < swing.Length; i++)
        {
            float scaleX = swing[i].localScale.x < 0 ? -1 : 1;
            float scaleY = swing[i].localScale.y < 0 ? -1 : 1;
            float scaleZ = swing[i].localScale.z < 0 ? -1 : 1;
            swing[i].localScale = new Vector3(scaleX, scaleY, scaleZ);
        }
        // The parameterless SetSlow is the same call SetSlowShip uses to end the slow when this
        // object is inactive.
        GameController.Instance.PlayerShip.SetSlow();
        InGameSound.Instance.EliteStopCharge();
    }

    public override void StartSelfBehavior()
    {
        base.StartSelfBehavior();
        // Raising the slow flag before the loops start holds the missile loop, so a slow zone
        // comes first.
        isAttackSlow = true;
        StartCoroutine(Attack1());
        StartCoroutine(AttackSlowZone());
        StartCoroutine(ShootHomingMissile());
    }

    
    private IEnumerator Attack1(float coolDown = 6f)
    {
        while(true)
        {
            fx_voodoo_charge.gameObject.SetActive(true);
            fx_voodoo_charge.Play();
            animator.SetTrigger("Attack2");
            yield return new WaitForSeconds(0.75f);
            // Four bullets start from the diagonal (1,1), and each next direction is turned by 360
            // / 4 = 90. The division is integer, so a count that does not divide 360 loses the
            // remainder; for example, 7 gives 51.
            Vector3 initDir = new Vector3(1,1);
            int iceCount = 4;
            var angle = 360 / iceCount;
            for (int i = 0; i < iceCount; i++)
            {
                VoodooBullet2 bullet = Pooling.Instance.SpawnObject("VoodooBullet2", "Bullets/BossBullet/")
                    .GetComponent<VoodooBullet2>();
                bullet.myTransform.position = transform.position;
                // The second argument grows by 0.35 per bullet: 0, 0.35, 0.70, 1.05.
                bullet.Attack1(initDir , 0.35f * i);
                initDir = Static.VectorByRotateAngle(angle , initDir);
            }
            
            yield return new WaitForSeconds(1f);
            animator.SetTrigger("EndAttack");
            fx_voodoo_charge.gameObject.SetActive(false);
            // One cycle lasts 0.75 + 1 + 6 = 7.75 s by default, and this loop ignores the turn
            // flags.
            yield return new WaitForSeconds(coolDown);
        }
       
    }
    
    private IEnumerator AttackSlowZone(float coolDown = 14f)
    {
        while (true)
        {
            yield return new WaitUntil(() => !isAttackMissile);
            isAttackSlow = true;
            // The position is captured once, so the zone lands where the ship was when the attack
            // began.
            targetShooting = GameController.Instance.ShipTransform.position;
            animator.SetTrigger("Attack2");
            slowZone               =  Pooling.Instance.SpawnObject("SlowZone", "Bullets/BossBullet/").GetComponent<SlowZone>();
            // Ship collisions with the zone call SetSlowShip, and the zone returns to the pool
            // after 10 s.
            slowZone.ActShipCollision = SetSlowShip;
            slowZone.transform.position = targetShooting;
            Pooling.Instance.ReturnObject("SlowZone", slowZone.gameObject, 10f);
            yield return new WaitForSeconds(1f);
            animator.SetTrigger("EndAttack");
            yield return new WaitForSeconds(0.5f);
            isAttackSlow = false;
            yield return new WaitForSeconds(coolDown);
        }
        
       
    }

    private float GetAngleForward(Vector3 from, Vector3 to, float distance)
    {
        var direction = (to - from).normalized;
        return Vector2.Angle(direction, Vector2.down) * (from.x < to.x ? 1 : -1);
    }

    public override void Action(object[] args)
    {
        base.Action(args);
    }

    #endregion
    
    public override void TakeDamage(float damage)
    {
        base.TakeDamage(damage);
        InGameSound.Instance.EliteTankGetHit();
    }

    private void SetSlowShip(object isSlow)
    {
        // The unboxing cast requires a bool payload, whether it comes from the slow zone or the
        // revive event.
        if ((bool) isSlow)
        {
            // A ramp-back still running is cancelled so that it cannot raise the speed over the
            // new 0.1 slow.
            if (corSlowShip != null)
            {
                StopCoroutine(corSlowShip);
            }
            GameController.Instance.PlayerShip.SetSlow(0.1f);
        }
        else if (gameObject.activeSelf)
        {
            corSlowShip = StartCoroutine(SetNormalSlowShip());
        }
        else
        {
            GameController.Instance.PlayerShip.SetSlow();
        }
    }

    /// <summary>
    /// Raises the ship's slow modifier by 1 per second, once each frame, until it reaches 1;
    /// starting from 0.1 this takes about 0.9 s.
    /// </summary>
    private IEnumerator SetNormalSlowShip()
    {
        float slow = GameController.Instance.PlayerShip.SlowModifier;
        while (slow < 1)
        {
            slow += 1 * Time.deltaTime;
            GameController.Instance.PlayerShip.SetSlow(slow);
            yield return null;
        }
        Debug.Log("Slow: " + GameController.Instance.PlayerShip.SlowModifier);

    }

    private void Shoot()
    {
       
    }

    private IEnumerator ShootHomingMissile()
    {
        while (true)
        {    
            // Waits for the slow zone's turn to finish before claiming the missile turn.
            yield return new WaitUntil(() => !isAttackSlow);
            isAttackMissile = true;
            for (var i = 0; i < 3; i++)
            {
              
                animator.SetTrigger("Attack1");
                yield return new WaitForSeconds(0.05f);
                VoodooMissile missile = Pooling.Instance.SpawnObject("VoodooMissile", "Bullets/").GetComponent<VoodooMissile>();
                
                missile.myTransform.position = pointShooting.position;
                // Each missile starts at pointShooting, heading along its negative up axis, and is
                // given the ship transform as its target.
                missile.Shoot(GameController.Instance.ShipTransform, -pointShooting.up);
                
                if (particleMissile != null)
                {
                    particleMissile.Play();
                }
                
                yield return new WaitForSeconds(0.5f);
            }

            // Gives a random cooldown of 1.4 to 2.58 s: a roll of -30 gives 2 - 0.6 = 1.4, and a
            // roll of 29 gives 2.58.
            float coolDown = 2f + UnityEngine.Random.Range(-30, 30) * 2 / 100f;
            yield return new WaitForSeconds(0.5f);
            // The missile flag clears 0.5 s after the last missile, and then the cooldown runs.
            isAttackMissile = false;
            yield return new WaitForSeconds(coolDown);
        }
    }
}
