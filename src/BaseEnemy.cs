/*
 * Core enemy component. Init and SetProp, or InitMinion and SetMiniProp, prepare health, behaviour
 * components and the flash sprite; while on screen, trigger hits apply bullet damage or hit the
 * ship. Damage flashes a child sprite, and when health reports a kill it spawns a pooled explosion
 * and asks GameController to remove the enemy. isFree combines every attached behaviour's isFree
 * with isDoingSomething. Coroutines drive the hit flash and a vertical bob of the first child,
 * Update sinks a floating enemy until it passes minY, and the PlayAnimationState family writes
 * Animator parameters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BaseEnemy : MonoBehaviour 
{
	/// <summary>
	/// Holds one component per behaviour type; SetProp and InitMinion add a component only when its
	/// key is missing, so repeated setup on the same object does not stack duplicate components.
	/// </summary>
	public Dictionary<BehaviorType, EnemyBehavior> behaviors = new Dictionary<BehaviorType, EnemyBehavior>();
    [HideInInspector]
    public string enemyName = string.Empty;
    private Transform mytransform;
    public Transform myTransform
    {
        get { return mytransform; }
    }

    public BoxCollider2D boxCollider;
    [SerializeField]
    protected Animator animator;
    [SerializeField]
    protected string bulletName = "EnemyBullet";
    [SerializeField]
    protected float bulletSpeed;
    [SerializeField]
    protected string explodeEffectName = "EnemyExplode";
    protected float aimShootSpeedMultiply = 0.75f;

    public bool inScreen;
    public bool isDoingSomething;
    
    public EnemyType enemyType;
    public EnemySlot enemySlot;
    public int damage;
    public IHealth health;
    [SerializeField]
    protected SpriteRenderer flashRenderer;
    /// <summary>
    /// Alpha written at the start of a hit flash; EnemyHitFlash also scales its fade step by this
    /// value.
    /// </summary>
    protected float maxFlashAlpha = 1f;
    protected bool flashing;

    public bool atEndPoint;

    [SerializeField]
    protected float bobOffset = 0.125f;
    [SerializeField]
    protected float bobSpeed = 0.55f;
    /// <summary>
    /// Bob(false) clears isBobing so the Bobing loop ends on its next frame; backToZero then
    /// decides whether the model eases back to y 0.
    /// </summary>
    protected bool isBobing;
    protected bool backToZero;

    protected bool isFloating;
    protected float floatSpeed = 1f;
    protected float minY;

    public int goldCarry;

    protected virtual void Awake()
    {
        mytransform = transform;
        health = new EnemyHealth();

        // Floating enemies are removed once they sink below this, which is 1.5 units under
        // Static.MinY.
        minY = Static.MinY - 1.5f;
    }

	protected virtual void Start () 
	{
        boxCollider = GetComponent<BoxCollider2D>();
    }

    protected virtual void OnDisable()
    {
        
    }

	protected virtual void OnTriggerEnter2D (Collider2D collision) 
	{
        // Collisions are ignored while off screen, so an enemy outside the view can neither be
        // shot nor hit the ship.
        if (inScreen)
        {
            if (collision.tag.Equals("Bullet"))
            {
                Bullet bullet = collision.GetComponent<Bullet>();
                // The bullet is told about the hit first, then its damage value is applied to this
                // enemy.
                bullet.HitEnemy(this);
                TakeDamage(bullet.damage);
            }
            else if (collision.tag.Equals("Ship"))
            {
                collision.GetComponent<ShipController>().ShipGetHit();
            }
        }
    }

    public virtual void Action(params object[] args)
    {
    }

    public virtual void ActionEnd(params object[] args)
    {
        if (((ActionType)args[0]).Equals(ActionType.Dive))
        {
            this.PostEvent(EventID.DIVE_END, this);
        }
    }

    public virtual void StartSelfBehavior()
    {
    }

    public virtual void TakeDamage(float damage)
    {
        HitFlash();

        InGameSound.Instance.MiniBossGetHit();

        // health.TakeDamage returns true on a killing hit; the explosion is spawned from the pool
        // and handed back to it after 1.5 seconds.
        if (health.TakeDamage(damage))
        {
            Pooling.Instance.ReturnObject(explodeEffectName, Pooling.Instance.SpawnObject(explodeEffectName, myTransform.position, true, "Effects/"), 1.5f);
            GameController.Instance.RemoveEnemy(this, true);

            QuestDataCollection.Instance.KilledEnemy(ENEMY_NAME.DIVER);
        }
    }

    protected void HitFlash()
    {
        if (flashRenderer)
        {
            // A new flash starts only after the previous one has fully faded and its coroutine has
            // ended; Unity will not start a coroutine on an inactive object, hence the activeSelf
            // check.
            if (!flashing && flashRenderer.color.a <= 0f)
            {
                if (gameObject.activeSelf)
                {
                    Color hitColor = flashRenderer.color;
                    hitColor.a = maxFlashAlpha;
                    flashRenderer.color = hitColor;
                    flashing = true;
                    StartCoroutine(EnemyHitFlash());
                }
            }
        }
    }
    IEnumerator EnemyHitFlash ()
	{
		// The per-frame fade step comes from the fixed timestep, not frame time: with
		// fixedDeltaTime 0.02 and alpha 1, each frame removes 0.2, so the flash lasts about five
		// frames at any frame rate.
		float delta = 10f * Time.fixedDeltaTime * maxFlashAlpha;
		Color color = flashRenderer.color;

		do
		{
			color.a -= delta;
			flashRenderer.color = color;
            yield return null;
        } while (color.a > 0f && flashRenderer != null);
        // Clamping to exactly zero lets the next HitFlash pass its alpha <= 0 check.
        color.a = 0f;
            flashRenderer.color = color;

		flashing = false;
	}

    public void SetPreference()
    {
        // Uses the animator on the first child and keeps it disabled until OnBecameVisible turns
        // it on.
        animator = myTransform.GetChild(0).GetComponent<Animator>();
        animator.enabled = false;
    }

	public virtual void Init (Enemy enemy, EnemySlot enemySlot)
	{
        animator.enabled = false;
        enemyType = enemy.enemyType;

        // Only Creep and Elite enemies search their children for a sprite named Flash; other types
        // keep the serialized flashRenderer.
        if (enemyType.Equals(EnemyType.Creep) || enemyType.Equals(EnemyType.Elite))
        {
            SpriteRenderer[] sprs = GetComponentsInChildren<SpriteRenderer>();
            for (int i = 0; i < sprs.Length; ++i)
            {
                if (sprs[i].gameObject.name == "Flash")
                {
                    Color flashColor = sprs[i].color;
                    flashColor.a = 0;
                    sprs[i].color = flashColor;
                    flashRenderer = sprs[i];
                    break;
                }
            }
        }

	}

   public void SetProp(Enemy enemy, MobBehaviorDifficult difficult, EnemySlot es, DifficultScaling difficultScaling)
    {
        enemyType = enemy.enemyType;

        health.SetHealth(enemy.baseHP);
        health.SetMaxHealth(enemy.baseHP);
        atEndPoint = false;

        // Both scale factors multiply; for example 4 times 1.5 gives a bullet speed of 6.
        bulletSpeed = difficultScaling.bulletSpeed * difficult.bulletSpeed;
        goldCarry = 0;
        // Keeps a new EnemySlot filled by Copy rather than holding the caller's instance.
        enemySlot = new EnemySlot();
        enemySlot.Copy(es);
        isFloating = false;

        // Each listed behaviour type adds its matching component once; types other than Shoot,
        // Dive and Stalk add nothing.
        for (int i = 0, iend = enemy.behaviors.Count; i < iend; ++i)
        {
            if (!behaviors.ContainsKey(enemy.behaviors[i]))
            {
                switch (enemy.behaviors[i])
                {
                    case BehaviorType.Shoot:
                        behaviors.Add(BehaviorType.Shoot, gameObject.AddComponent<Attack>());
                        break;
                    case BehaviorType.Dive:
                        behaviors.Add(BehaviorType.Dive, gameObject.AddComponent<Dive>());
                        break;
                    case BehaviorType.Stalk:
                        behaviors.Add(BehaviorType.Stalk, gameObject.AddComponent<Stalk>());
                        break;
                }
            }
        }


    }

    public virtual void ReassignMobBevior(MobBehaviorDifficult mobDifficult, DifficultScaling difficultScaling, float bulletSpeedMod)
    {
        // The extra modifier scales the same product; 4 times 1.5 times 0.5 gives 3.
        bulletSpeed = difficultScaling.bulletSpeed * mobDifficult.bulletSpeed * bulletSpeedMod;
    }

    protected virtual void SetStalkType()
    {
    }


	protected virtual void Update () 
	{
        if (isFloating)
        {
            // Sinks at floatSpeed units per second until it drops below minY.
            myTransform.position = myTransform.position + Vector3.down * floatSpeed * Time.deltaTime;
            if (myTransform.position.y < minY)
            {
                isFloating = false;
                // Passes false here, unlike the kill path in TakeDamage, which passes true.
                GameController.Instance.RemoveEnemy(this, false);
            }
        }
    }

    protected virtual void OnBecameVisible()
    {
        // The animator stays off from Init or SetPreference until the enemy first becomes visible.
        animator.enabled = true;
        inScreen = true;
    }

    protected virtual void OnBecameInvisible()
    {
        inScreen = false;
        
    }

    public virtual void Die(bool killed = true)
    {
        // Stops bobbing and lets the model ease back to y 0, then hides any flash in progress.
        Bob(false, true);
        if (flashRenderer != null)
        {
            Color hitColor = flashRenderer.color;
            hitColor.a = 0;
            flashRenderer.color = hitColor;
        }
        flashing = false;
        isFloating = false;
    }

    public virtual bool isFree
    {
        get {
            // An empty behaviours map counts as free, which leaves only isDoingSomething deciding
            // the result.
            bool free = true;
            foreach (var item in behaviors.Values)
            {
                if (!item.isFree())
                {
                    free = false;
                    break;
                }
            }

            return free && !isDoingSomething; 
            
        }
    }

    public void Floating(float floatSpeed)
    {
        this.floatSpeed = floatSpeed;
        isFloating = true;
    }


    public void Bob(bool start = true, bool backToZero = true)
    {
        this.backToZero = backToZero;
        if (start)
        {
            if (!isBobing)
            {
                isBobing = true;
                StartCoroutine(Bobing());
            }
        }
        else
        {
            isBobing = false;
        }
    }

    IEnumerator Bobing()
    {
        Transform model = myTransform.GetChild(0);
        float offset = bobOffset;
        float bobMaxSpeed = this.bobSpeed;
        float bobSpeed = bobMaxSpeed;

        // Acceleration is speed squared over offset; with speed 0.55 and offset 0.125 it is 0.55 /
        // 0.227, about 2.42 units per second squared.
        float accel = bobMaxSpeed / (offset / bobMaxSpeed);

        bool movingUp = false;
        while (isBobing && model  != null)
        {
            Vector3 pos = model.localPosition;
            float mov = bobSpeed * Time.deltaTime;
            if (movingUp)
            {
                pos.y += mov;
            }
            else
            {
                pos.y -= mov;
            }
            float y = pos.y;

            // Past half the offset in the travel direction the speed decreases, and the direction
            // flips once the model passes the full offset; on the opposite half the speed
            // increases again.
            if (movingUp)
            {
                if (y > offset * .5f)
                {
                    bobSpeed +=-accel * Time.deltaTime;

                    if (y > offset)
                    {
                        movingUp = false;
                    }
                }
                else if (y < -offset * .5f)
                {
                    bobSpeed += accel * Time.deltaTime;
                }
            }
            else
            {
                if (y > offset * .5f)
                {
                    bobSpeed += accel * Time.deltaTime;
                }
                else if (y < -offset * .5f)
                {
                    bobSpeed += -accel * Time.deltaTime;

                    if (y < -offset)
                    {
                        movingUp = true;
                    }
                }
            }
            model.localPosition = pos;
            yield return null;
        }

        if (backToZero)
        {
            // A DOTween move eases the model back to local y 0 over 0.2 seconds.
            model.DOLocalMoveY(0, 0.2f);
        }
    }

    public void PlayAnimationState(AnimatorState state)
    {
        PlayAnimationState(state, false);
    }
    public void PlayAnimationState(AnimatorState state, bool looping = false)
    {
        PlayAnimationState(state,0, looping, false ,false);
    }
    public void PlayAnimationState(AnimatorState state, bool looping = false, bool hasFinishAnimation = false, bool hasStartAnimation = false)
    {
        PlayAnimationState(state, 0, looping, hasFinishAnimation, hasStartAnimation);
    }
    /// <summary>
    /// The shorter overloads call this one with index 0. Dead and Stunned set only their own
    /// parameters and leave the other flags unchanged.
    /// </summary>
    public void PlayAnimationState(AnimatorState state,int index = 0, bool looping = false, bool hasFinishAnimation = false, bool hasStartAnimation = false)
    {
        switch (state)
        {
            case AnimatorState.Idle:
                animator.SetBool("Dead", false);
                animator.SetBool("Stunned", false);
                animator.SetBool("Flying", false);
                animator.SetBool("AttackLoop", false);
                animator.SetBool("ActionLoop", false);
                break;
            case AnimatorState.Flying:
                animator.SetBool("Dead", false);
                animator.SetBool("Stunned", false);
                animator.SetBool("Flying", true);
                animator.SetBool("AttackLoop", false);
                animator.SetBool("ActionLoop", false);
                break;
            case AnimatorState.Dead:
                animator.SetBool("Dead", true);
                animator.SetTrigger("Die");
                break;
            case AnimatorState.Stunned:
                animator.SetBool("Stunned", true);
                animator.SetTrigger("Stun");
                animator.SetInteger("AnimIndex", index);
                break;
            case AnimatorState.Attack:
                TriggerAttack(index, looping, hasFinishAnimation, hasStartAnimation);
                break;
            case AnimatorState.Action:
                animator.SetBool("Stunned", false);
                TriggerAction(index, looping, hasFinishAnimation, hasStartAnimation);
                break;
            default:
                break;
        }
    }
    public void TriggerAttack(int index, bool looping = false, bool hasFinishAnimation = false, bool hasStartAnimation = false)
    {
        // Writes the loop, end and start flags and the attack index together with both the
        // SubAttack and Attack triggers; ExitAttackLoop later clears only the loop flag.
        animator.SetBool("AttackLoop", looping);
        animator.SetBool("HasEnd", hasFinishAnimation);
        animator.SetBool("HasStart", hasStartAnimation);
        animator.SetInteger("AttackIndex", index);
        animator.SetTrigger("SubAttack");
        animator.SetTrigger("Attack");
    }
    public void ExitAttackLoop()
    {
        animator.SetBool("AttackLoop", false);
    }
    public void TriggerAction(int index, bool looping = false, bool hasFinishAnimation = false, bool hasStartAnimation = false)
    {
        // Same pattern as TriggerAttack, using the action parameters and the SubAction and Action
        // triggers.
        animator.SetBool("ActionLoop", looping);
        animator.SetBool("HasEnd", hasFinishAnimation);
        animator.SetBool("HasStart", hasStartAnimation);
        animator.SetInteger("ActionIndex", index);
        animator.SetTrigger("SubAction");
        animator.SetTrigger("Action");
    }
    public void ExitActionLoop()
    {
        animator.SetBool("ActionLoop", false);
    }
    public float GetCurrentAnimStateDuration()
    {
        // Reports the length of the state currently playing on layer 0.
        return animator.GetCurrentAnimatorStateInfo(0).length;
    }
    public string GetCurrentAnimation()
    {
        
        // Returns an empty string when layer 0 has no clip playing or the clip is missing.
        if (animator.GetCurrentAnimatorClipInfo(0).Length > 0 && animator.GetCurrentAnimatorClipInfo(0)[0].clip)
        {
            return animator.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        }
        return string.Empty;
    }
    public float GetAnimtionLengthByName(string animationName)
    {
        // The first clip whose name matches wins; 0 is returned when none matches.
        float length = 0;
        RuntimeAnimatorController ac = animator.runtimeAnimatorController;
        for (int i = 0; i < ac.animationClips.Length; i++)
        {
            if (ac.animationClips[i].name.Equals(animationName))
            {
                length = ac.animationClips[i].length;
                break;
            }
        }

        return length;
    }
    #region Rule Copy
    /// <summary>
    /// Sets the type to Creep, finds the Flash sprite as Init does, and adds Shoot and Dive
    /// behaviours without reading any Enemy data.
    /// </summary>
    public void InitMinion()
    {
        enemyType = EnemyType.Creep;

        SpriteRenderer[] sprs = GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < sprs.Length; ++i)
        {
            if (sprs[i].gameObject.name == "Flash")
            {
                Color flashColor = sprs[i].color;
                flashColor.a = 0;
                sprs[i].color = flashColor;
                flashRenderer = sprs[i];
                break;
            }
        }

        if (!behaviors.ContainsKey(BehaviorType.Shoot))
            behaviors.Add(BehaviorType.Shoot, gameObject.AddComponent<Attack>());

        if (!behaviors.ContainsKey(BehaviorType.Dive))
            behaviors.Add(BehaviorType.Dive, gameObject.AddComponent<Dive>());
    }

    /// <summary>
    /// Resets state like SetProp but sets only health from the argument; bullet speed, slot and
    /// behaviours stay as they were.
    /// </summary>
    public virtual void SetMiniProp(float health)
    {
        this.health.SetHealth(health);
        this.health.SetMaxHealth(health);
        atEndPoint = false;
        goldCarry = 0;
        isFloating = false;

    }

    #endregion
}
