/*
 * Drives a coral mini boss through two attack phases while it loops along a flight path.
 * StartNewPhase at index 0 launches the phase-one attacks, a health watcher and the flight loop,
 * and the watcher starts phase two once health falls to 60 percent. Bubble, aimed and egg attacks
 * run as separate endless coroutines that take turns through three shared flags. Each loop waits
 * until the other loops' flags are clear, raises its own flag while firing and clears it before
 * its cooldown. The egg itself is fired by an animation event routed to ShootEgg. BossDie stops
 * every coroutine and tween, then plays the death sequence.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class CoralBehavior : MinibossBehavior
{
    [SerializeField] private Transform[] pointShooting;
    [SerializeField] private Transform bubblePoint;
    [SerializeField] private ParticleSystem[] fx_shooting;
    [SerializeField] private ParticleSystem fx_bubble;

    /// <summary>
    /// Turn flags shared by the attack loops; a raised flag holds the other loops at their
    /// WaitUntil.
    /// </summary>
    private bool       isAttackBubble;
    private bool       isAttackAimed;
    private bool       isAttackEgg;
    private Coroutine corBubbleAttack;
    private Coroutine corAimedAttack;

    protected override void Start()
    {
        base.Start();
        baseEnemy.SetPreference();
        animator.enabled = true;
        // The first child carries the animation event catcher, and its first action callback fires
        // the egg, so the egg's timing follows the animation clip.
        EventAniCatcher aniCatcher = transform.GetChild(0).GetComponent<EventAniCatcher>();
        aniCatcher.CallBackDoAction1 = ShootEgg;
    }

    void OnEnable()
    {
        animator.enabled = true;
    }

    public override void StartBehavior()
    {
        base.StartBehavior();
        baseEnemy.PlayAnimationState(AnimatorState.Idle, true);
    }

    public override void StartNewPhase()
    {
        switch (currentPhaseIndex)
        {
            case 0:
                StartCoroutine(Phase1());
                StartCoroutine(CheckChangePhase());
                StartCoroutine(MoveFlight());
                break;
            // Phase two is started by CheckChangePhase, not here.
            case 1:
                break;
        }
    }

    private IEnumerator CheckChangePhase()
    {
        while (true)
        {
            yield return new WaitForSeconds(2);
            // Ratio of the first phase hitbox's current health to the boss max health. For
            // example, 600 of 1000 gives 0.6, which starts phase two.
            float curRemainPercentHealth = hitboxes[currentPhase.hitBoxNames[0]].health.CurrentHealth /
                                           baseEnemy.health.MaxHealth;
            if (curRemainPercentHealth <= 0.6f)
            {
                // Only the phase-one loops whose handles were stored are stopped. The flags are
                // cleared so the new phase-two loops are not held waiting.
                if (corBubbleAttack != null)
                {
                    StopCoroutine(corBubbleAttack);
                }

                if (corAimedAttack != null)
                {
                    StopCoroutine(corAimedAttack);
                }

                isAttackBubble = false;
                isAttackAimed = false;
                StartCoroutine(Phase2());
                // Leaving the loop ends the watcher, so phase two starts only once.
                break;
            }
        }
    }

    private IEnumerator Phase1()
    {
        StartPhase();
        yield return new WaitForSeconds(1);
        // Raising the aimed flag before either loop starts keeps the bubble loop from taking the
        // first turn, so the aimed volley opens the phase.
        isAttackAimed  = true;
        corBubbleAttack = StartCoroutine(StartBubbleShooting(5f));
        corAimedAttack  = StartCoroutine(StartAimedShooting(2f));
    }

    private IEnumerator Phase2()
    {
        // The egg flag is set before the loops start, so the egg loop opens phase two while the
        // other two wait.
        isAttackEgg = true;
        StartCoroutine(StartEggShooting(5f));
        StartCoroutine(StartBubbleShooting(5f));
        StartCoroutine(StartAimedShooting(2f));
        yield return null;
    }

    protected override void PhaseEnd()
    {
        base.PhaseEnd();
    }

    private IEnumerator StartBubbleShooting(float coolDown = 5f)
    {
        while (true)
        {
            yield return new WaitUntil(() => !isAttackEgg && !isAttackAimed);
            isAttackBubble = true;
            baseEnemy.PlayAnimationState(AnimatorState.Action, 2);
            yield return new WaitForSeconds(0.13f);
            // Fires fifteen bubbles 0.09 s apart, each aimed at the ship and then turned by an
            // integer offset from -30 to 29.
            for (int i = 0; i < 15; i++)
            {
                BubbleBullet bullet = (BubbleBullet) Pooling.Instance.SpawnBullet("BossBullet/BubbleBullet");
                Vector3 direct = (GameController.Instance.ShipTransform.position - bubblePoint.position).normalized;
                bullet.transform.position = bubblePoint.position;
                direct = Static.VectorByRotateAngle(Random.Range(-30, 30), direct);
                // Speed is 4, varied by up to 30 percent: a roll of -30 gives 2.8, and a roll of
                // 29 gives 5.16.
                float speed = 4f + Random.Range(-30, 30) / 100f * 4f;
                bullet.Setup(direct, speed);
                // Each bubble goes back to the pool after 4 s.
                Pooling.Instance.ReturnObject("BubbleBullet", bullet.gameObject, 4f);
                yield return new WaitForSeconds(0.09f);
            }

            isAttackBubble = false;
            yield return new WaitForSeconds(coolDown);
        }
    }

    private IEnumerator StartAimedShooting(float coolDown = 2f)
    {
        while (true)
        {
            yield return new WaitUntil(() => !isAttackEgg && !isAttackBubble);
            isAttackAimed = true;
            // Fires two rounds, each firing once from four shooting points in turn, 0.15 s apart,
            // then pausing 0.5 s, so the volley holds the turn for about 2.2 s. This needs at
            // least four entries in pointShooting and fx_shooting.
            for (int j = 0; j < 2; j++)
            {
                baseEnemy.PlayAnimationState(AnimatorState.Action, 2);

                for (int i = 0; i < 4; i++)
                {
                    fx_shooting[i].Play();
                    Bullet bullet = Pooling.Instance.SpawnBullet("BossBullet/CoralBullet");
                    Vector3 direct = (GameController.Instance.ShipTransform.position - pointShooting[i].position).normalized;
                    bullet.transform.position = pointShooting[i].position;
                    bullet.Setup(direct, 8f);
                    yield return new WaitForSeconds(0.15f);
                }

                yield return new WaitForSeconds(0.5f);
            }

            isAttackAimed = false;
            yield return new WaitForSeconds(coolDown);
        }
    }

    private IEnumerator StartEggShooting(float coolDown = 5f)
    {
        while (true)
        {
            yield return new WaitUntil(() => !isAttackAimed && !isAttackBubble);
            isAttackEgg = true;
            fx_bubble.gameObject.SetActive(true);
            yield return new WaitForSeconds(1);
            baseEnemy.PlayAnimationState(AnimatorState.Action, 1);
            yield return new WaitForSeconds(1);
            isAttackEgg = false;
            // With the default cooldown of 5 this waits 4 s, so a full cycle is 1 + 1 + 4 seconds.
            yield return new WaitForSeconds(coolDown - 1);
        }
    }

    private void ShootEgg()
    {
        // Hides the charge effect that StartEggShooting turned on, then fires an egg from
        // bubblePoint toward the ship at speed 3.
        fx_bubble.gameObject.SetActive(false);
        EggBullet bullet = (EggBullet) Pooling.Instance.SpawnBullet("BossBullet/EggBullet");
        Vector3 direct = (GameController.Instance.ShipTransform.position - bubblePoint.position).normalized;
        bullet.transform.position = bubblePoint.position;
        bullet.Setup(direct, 3f);
        bullet.SetUpBulletEgg(2, 5);
    }

    public override void BossDie()
    {
        base.BossDie();
        isAttackEgg    = false;
        isAttackBubble = false;
        isAttackAimed  = false;
        // Coroutines are stopped before DeadAnimation starts; otherwise StopAllCoroutines would
        // cancel the death sequence too.
        StopAllCoroutines();
        StartCoroutine(DeadAnimation());
        // Kills the flight path tween so the boss stops moving while it dies.
        baseEnemy.myTransform.DOKill(false);
        QuestDataCollection.Instance.KillMiniBoss();
    }

    private IEnumerator DeadAnimation()
    {
        baseEnemy.PlayAnimationState(AnimatorState.Dead);
        InGameSound.Instance.MiniBossDie();
        ParticleSystem explode1 =
            Pooling.Instance.SpawnObject(bossExplodeDie1, myTransform.position, true, "Effects/")
                .GetComponent<ParticleSystem>();
        explode1.Play();
        Pooling.Instance.ReturnObject(bossExplodeDie1, explode1.gameObject, explode1.main.duration);
        // The camera shake, second explosion, gold drop and removal all come 2.5 s after the first
        // explosion.
        yield return new WaitForSeconds(2.5f);
        CameraShake.Instance.Shake(1f, 0.2f);
        ParticleSystem explode2 =
            Pooling.Instance.SpawnObject(bossExplodeDie2, myTransform.position, true, "Effects/")
                .GetComponent<ParticleSystem>();
        explode2.Play();
        GameController.Instance.DropGold(baseEnemy , baseEnemy.myTransform.position);
        Pooling.Instance.ReturnObject(bossExplodeDie2, explode2.gameObject, explode2.main.duration);
        GameController.Instance.RemoveEnemy(baseEnemy, false);
        
        
    }

    public override void TakeDamage(float damage)
    {
        base.TakeDamage(damage);
        InGameSound.Instance.MiniBossGetHit();
    }

    IEnumerator MoveFlight()
    {
        Vector3[] pathMove = PathFromOriginalPath("MinibossFlightPath", myTransform);
        bool      isLoopPath;
        while (true)
        {
            // Reset before each tween so the wait blocks until this lap's OnComplete fires; each
            // lap takes 6 s at linear ease.
            isLoopPath = false;
            baseEnemy.myTransform.DOPath(pathMove, 6, PathType.CatmullRom, PathMode.Full3D, 5, Color.green)
                .SetEase(Ease.Linear)
                .OnComplete(() => isLoopPath = true);
            yield return new WaitUntil(() => isLoopPath);
        }
    }
}
