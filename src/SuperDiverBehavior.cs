/*
 * Drives a miniboss that loops a flight path, fires lock-on bullet volleys and paired homing
 * missiles, and, once its health falls to 60%, adds dive attacks that drop area bombs. Start
 * builds the dive points and takes the main gun, SetMiniBossScaling replaces the stat defaults
 * from JSON, and StartBehavior records basePos and starts the flight loop. For phase index 0,
 * StartNewPhase starts Phase1, which polls every delaySeekAttack seconds, and CheckChangeStatus,
 * which switches on the dive phase. The attack coroutines coordinate through shared flags: each
 * clears its own ready flag and sets it again after its cooldown. BossDie stops every coroutine
 * and tween before the death sequence runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SuperDiverBehavior : MinibossBehavior
{
    [SerializeField]
    private ParticleSystem particleGun;
    [SerializeField]
    private ParticleSystem particleCharge;
    [SerializeField]
    private LineRenderer aoeWarning;

    [SerializeField]
    private AnimationClip dieAnim;

    [SerializeField]
    private Vector3[] missileSpawnPoints;

    /// <summary>
    /// Taken from the "MainGun" entry of guns in Start; the cast throws if that entry is not a
    /// UbhLinearLockOnShot.
    /// </summary>
    private UbhLinearLockOnShot mGun;
    /// <summary>
    /// Fixed reappearance points for dives; index 0 is always used after the first dive of a
    /// sequence.
    /// </summary>
    private List<Vector3> listPointToDive = null;
    /// <summary>
    /// Per-sequence copy of listPointToDive that GetPosToDive removes from, so no point repeats
    /// within one sequence.
    /// </summary>
    private List<Vector3> listChargePointToDive = null;

    private Vector3 basePos;

    private bool canAttackLockBullet = false;
    /// <summary>
    /// True while AttackLockBullet is firing its volleys; Phase1 won't start a dive during that
    /// time.
    /// </summary>
    private bool lockBulletShooting = false;
    private bool canAttackDive = false;
    /// <summary>
    /// Stays true until MoveToBasePos finishes, so missiles and normal-mode bullets keep waiting
    /// through the return flight.
    /// </summary>
    private bool diveAttacking = false;
    /// <summary>
    /// Set once health reaches 60%; it makes each dive start RandomAOEExplode.
    /// </summary>
    private bool hasAoe = false;

    private float coolDownAttackLockBullet = 0.1f;
    private float coolDownAttackDive = 10f;
    private float delaySeekAttack = 2f;

    /// <summary>
    /// Handle of the last dive coroutine, so CheckChangeStatus can stop it.
    /// </summary>
    private Coroutine attackDive = null;
    /// <summary>
    /// Remaining volleys in AttackLockBullet; each call resets it to 6.
    /// </summary>
    private int numberShooting = 0;

    /// <summary>
    /// Dives only start in Phase1 after CheckChangeStatus sets this.
    /// </summary>
    private bool inPhase2 = false;

    #region Stat fields

    /// <summary>
    /// Defaults used until SetMiniBossScaling overwrites them.
    /// </summary>
    private float mGunCoolDown = 1.5f;

    private float diveTime = 2f;
    private float aoeExplodeDelay = 1.25f;

    /// <summary>
    /// Speed and turn rate handed to each homing missile.
    /// </summary>
    private float tmSpeed = 6f;
    private float tmRotate = 50f;

    #endregion

    #region Init
    protected override void Start()
    {
        base.Start();

        listPointToDive = new List<Vector3>();
        listChargePointToDive = new List<Vector3>();
        mGun = (UbhLinearLockOnShot)guns["MainGun"];
        mGun._TargetTransform = GameController.Instance.ShipTransform;

        // Index 0, near the top centre, is where the boss always reappears after its first dive.
        listPointToDive.Add(new Vector3(0f, 10.55f, 0f));
        listPointToDive.Add(new Vector3(-3.73f, 10.42f, 0f));
        listPointToDive.Add(new Vector3(-6.24f, 9.55f, 0f));

        listPointToDive.Add(new Vector3(3.64f, 10.47f, 0f));
        listPointToDive.Add(new Vector3(5.95f, 9.23f, 0f));

        // Hidden until a dive winds up.
        particleCharge.gameObject.SetActive(false);

        baseEnemy.SetPreference();

        animator.enabled = true;

        canAttackDive = true;
        canAttackLockBullet = true;
        hasAoe = false;
    }

    public override void SetMiniBossScaling(DifficultScaling difficultScaling, float myDifficult)
    {
        base.SetMiniBossScaling(difficultScaling, myDifficult);

        SimpleJSON.JSONNode curScaling = null;
        // Only the first row whose boss_name is "SuperDiver" is used.
        for (int i = 0; i < GameData.Instance.bossScalings.Count; i++)
        {
            SimpleJSON.JSONNode curParameter = GameData.Instance.bossScalings[i];
            if (curParameter["boss_name"].Value.Equals("SuperDiver"))
            {
                curScaling = curParameter;
                break;
            }
        }
        // Each stat is computed from myDifficult, the boss difficulty range and that row's min/max
        // pair for the stat.
        mGun._BulletSpeed = Static.DifficultStatCalculate(myDifficult, difficultScaling.minBossDifficult, difficultScaling.maxBossDifficult, curScaling["as_bulletspeed_min"].AsFloat, curScaling["as_bulletspeed_max"].AsFloat);
        mGunCoolDown = Static.DifficultStatCalculate(myDifficult, difficultScaling.minBossDifficult, difficultScaling.maxBossDifficult, curScaling["as_cooldown_min"].AsFloat, curScaling["as_cooldown_max"].AsFloat);
        tmSpeed = Static.DifficultStatCalculate(myDifficult, difficultScaling.minBossDifficult, difficultScaling.maxBossDifficult, curScaling["tm_speed_min"].AsFloat, curScaling["tm_speed_max"].AsFloat);
        tmRotate = Static.DifficultStatCalculate(myDifficult, difficultScaling.minBossDifficult, difficultScaling.maxBossDifficult, curScaling["tm_rotate_min"].AsFloat, curScaling["tm_rotate_max"].AsFloat);
        diveTime = Static.DifficultStatCalculate(myDifficult, difficultScaling.minBossDifficult, difficultScaling.maxBossDifficult, curScaling["dive_divetime_min"].AsFloat, curScaling["dive_divetime_max"].AsFloat);
        aoeExplodeDelay = Static.DifficultStatCalculate(myDifficult, difficultScaling.minBossDifficult, difficultScaling.maxBossDifficult, curScaling["aoe_delay_min"].AsFloat, curScaling["aoe_delay_max"].AsFloat);
    }

    public override void StartBehavior()
    {
        base.StartBehavior();

        // MoveToBasePos flies back to this point after each dive sequence.
        basePos = baseEnemy.myTransform.position;

        MoveAround();
        baseEnemy.PlayAnimationState(AnimatorState.Idle, true);
    }

    public override void StartNewPhase()
    {
        switch (currentPhaseIndex)
        {
            // Only phase index 0 starts coroutines; index 1 starts nothing here.
            case 0:
                StartCoroutine(Phase1());
                StartCoroutine(CheckChangeStatus());
                break;
            case 1:
                break;
        }
    }
    
    protected override void PhaseEnd()
    {
        base.PhaseEnd();
        // DOKill removes the flight-path tween, so its OnComplete never restarts the loop.
        StopMoveFlight();
    }

    public override void BossDie()
    {
        base.BossDie();
        // Stopping coroutines before DeadAnimation starts keeps it from being stopped along with
        // the attacks; DOKill also ends the flight loop.
        StopAllCoroutines();
        baseEnemy.myTransform.DOKill();
        StartCoroutine(DeadAnimation());
        QuestDataCollection.Instance.KillMiniBoss();
    }
    #endregion

    IEnumerator DeadAnimation()
    {
        baseEnemy.PlayAnimationState(AnimatorState.Dead);
        InGameSound.Instance.MiniBossDie();
        var explode1 = Pooling.Instance.SpawnObject(bossExplodeDie1, myTransform.position).GetComponent<ParticleSystem>();
        explode1.Play();
        // Each explosion goes back to the pool once its main duration has elapsed.
        Pooling.Instance.ReturnObject(bossExplodeDie1, explode1.gameObject, explode1.main.duration);

        yield return new WaitForSeconds(2.5f);
        CameraShake.Instance.Shake(1, 0.2f);

        var explode2 = Pooling.Instance.SpawnObject(bossExplodeDie2, myTransform.position).GetComponent<ParticleSystem>();
        explode2.Play();
        GameController.Instance.DropGold(baseEnemy, baseEnemy.myTransform.position);
        Pooling.Instance.ReturnObject(bossExplodeDie2, explode2.gameObject, explode2.main.duration);

        // Flags return to their Start values.
        canAttackDive = true;
        canAttackLockBullet = true;
        hasAoe = false;

        GameController.Instance.RemoveEnemy(baseEnemy, false);
    }
    #region Phase 1

    IEnumerator Phase1()
    {
        StartPhase();
        canAttackLockBullet = true;
        yield return new WaitForSeconds(1f);
        // Missiles run in their own loop every 4 seconds, separate from the polling below.
        StartCoroutine(ShootHomingMissile(4f));
        inPhase2 = false;
        #region AttackLootCycle

        while (true)
        {
            // A dive starts only in the second stage and never during a bullet volley.
            if (canAttackDive && !lockBulletShooting && inPhase2)
            {
                attackDive = StartCoroutine(AttackDive(4f, coolDownAttackDive, diveTime));
            }

            // In hard mode, lock-on volleys may start even mid-dive; otherwise they wait for the
            // dive to end.
            if (GameController.Instance.isHardMode)
            {
                if (canAttackLockBullet)
                {
                    StartCoroutine(AttackLockBullet());
                }
            }
            else
            {
                if (canAttackLockBullet && !diveAttacking)
                {
                    StartCoroutine(AttackLockBullet());
                }
            }

            yield return new WaitForSeconds(delaySeekAttack);
        }

        #endregion
    }

    IEnumerator CheckChangeStatus()
    {
        do
        {
            // Fraction of health left, such as 60 / 100 = 0.6, which already meets the threshold.
            var curRemainPercentHealth = hitboxes[currentPhase.hitBoxNames[0]].health.CurrentHealth / baseEnemy.health.MaxHealth;
            if (curRemainPercentHealth <= 0.6f)
            {
                coolDownAttackDive = 10f;
                hasAoe = true;
                inPhase2 = true;
                // With no dive in progress, any stored dive coroutine is stopped and canAttackDive
                // is set, so Phase1's next poll can dive at once instead of waiting for a
                // cooldown.
                if (!diveAttacking)
                {
                    if (attackDive != null)
                    {
                        StopCoroutine(attackDive);
                    }
                    canAttackDive = true;
                    numberShooting = 0;
                }
                // Triggers only once; the check repeats every 2 seconds until then.
                break;
            }
            yield return new WaitForSeconds(2f);
        } while (!hasAoe);
    }
    #endregion

    #region Move
    private void MoveAround(Vector3[] path = default(Vector3[]))
    {
        // Without an argument, the path is rebuilt relative to the current transform; the
        // recursive OnComplete reuses it, so the loop repeats the same path.
        if (path == default(Vector3[]))
        {
            path = PathFromOriginalPath("MinibossFlightPath", myTransform);
        }

        // A 6-second linear Catmull-Rom pass with resolution 5; on completion it starts again.
        baseEnemy.myTransform.DOPath(path,
            6, PathType.CatmullRom, PathMode.Full3D, 5,
             Color.green).SetEase(Ease.Linear).
             OnComplete(() => { MoveAround(path); });
    }

    private void StopMoveFlight()
    {
        baseEnemy.myTransform.DOKill();
    }
    #endregion

    #region Attack Dive
    IEnumerator AttackDive(float numDive, float coolDown, float timeDive = 2f)
    {
        // Counts down the dives left; numDive 4 gives four dives.
        float sumDive = numDive;
        canAttackDive = false;
        diveAttacking = true;

        bool nextStepDeive = false;

        Vector3 posShip = Vector3.zero;
        Vector3 posToDive = baseEnemy.myTransform.position;

        int curDive = 0;

        // Refills the pool of reappearance points that GetPosToDive takes from, without the
        // points left from the last sequence.
        listChargePointToDive.Clear();
        listChargePointToDive.AddRange(listPointToDive);

        StopMoveFlight();

        // Turns toward the ship for 0.3 s, then shows the charge effect and waits 0.75 s more
        // before the first dive.
        baseEnemy.myTransform.DORotate(new Vector3(0f, 0f, GetAngleForward(baseEnemy.myTransform.position, GameController.Instance.ShipTransform.position, 1)), 0.3f);

        yield return new WaitForSeconds(0.3f);

        particleCharge.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.75f);

        baseEnemy.PlayAnimationState(AnimatorState.Action, 1, true, false, true);

        do
        {
            curDive++;
            nextStepDeive = false;
            posShip = GameController.Instance.ShipTransform.position;

            float distance = 15;

            // Target lies 15 units from the dive start toward the ship, which can be past it;
            // start (0,10) with the ship at (0,-5) gives (0,-5).
            var targetDive = posToDive + (posShip - posToDive).normalized * distance;

            baseEnemy.myTransform.DORotate(new Vector3(0f, 0f, GetAngleForward(baseEnemy.myTransform.position, targetDive, 1)), 0.2f);
            InGameSound.Instance.MiniBossDive();
            StartCoroutine(ShowWarningAoe(posToDive, targetDive));
            // Wind-up while the warning line shrinks.
            yield return new WaitForSeconds(0.75f);
            particleCharge.gameObject.SetActive(true);
            // On arrival the boss jumps to a pool point and resets its rotation; nextStepDeive
            // releases the wait below. curDive is read there, and it hasn't changed because the
            // loop waits.
            baseEnemy.myTransform.DOMove(targetDive, timeDive).OnComplete(() =>
            {
                posToDive = GetPosToDive(curDive);

                baseEnemy.myTransform.position = posToDive;
                baseEnemy.myTransform.rotation = Quaternion.Euler(Vector3.zero);
                particleCharge.gameObject.SetActive(false);
                nextStepDeive = true;
            });

            if (hasAoe)
            {
                // Started as the dive begins, so bombs land around the moving boss along its path.
                StartCoroutine(RandomAOEExplode());
            }

            sumDive--;
            yield return new WaitUntil(() => nextStepDeive);
        } while (sumDive > 0);

        baseEnemy.ExitActionLoop();
        particleCharge.gameObject.SetActive(false);
        // diveAttacking is cleared only after the return flight, and canAttackDive only after the
        // further cooldown.
        yield return StartCoroutine(MoveToBasePos());
        diveAttacking = false;
        yield return new WaitForSeconds(coolDown);
        canAttackDive = true;
    }

    float GetAngleForward(Vector3 from, Vector3 to, float distance)
    {
        var direction = (to - from).normalized;

        // Angle from straight down, positive when the target is to the right: from (0,0) to (1,-1)
        // gives +45.
        return Vector2.Angle(direction, Vector2.down) * (from.x < to.x ? 1 : -1);
    }

    Vector3 GetPosToDive(int numDive)
    {
        Vector3 result;

        // The first dive of each sequence always takes index 0; later dives take a random
        // remaining point.
        if (numDive == 1)
        {
            result = listChargePointToDive[0];
            listChargePointToDive.RemoveAt(0);
            return result;
        }

        int rand = Random.Range(0, listChargePointToDive.Count);

        result = listChargePointToDive[rand];
        listChargePointToDive.RemoveAt(rand);

        return result;
    }

    IEnumerator MoveToBasePos()
    {
        var curPos = baseEnemy.myTransform.position;
        // Turns the boss toward basePos so it faces along the 1-second return move.
        float angle = Vector2.Angle(basePos - curPos, Vector2.down) * (basePos.x < curPos.x ? -1 : 1);

        baseEnemy.myTransform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
        baseEnemy.myTransform.DOMove(basePos, 1f);

        yield return new WaitForSeconds(1f);
        baseEnemy.myTransform.rotation = Quaternion.Euler(Vector3.zero);

        // Restarts the flight loop, with the path rebuilt from the base position.
        MoveAround();
    }

    #endregion

    #region Attack LockBullet
    IEnumerator AttackLockBullet()
    {
        canAttackLockBullet = false;
        lockBulletShooting = true;
        // Six volleys. Each fires one gun shot, then four muzzle flashes spaced mGunCoolDown / 4
        // apart; 1.5 gives 0.375 s, so 1.5 s per volley and 9 s in all.
        numberShooting = 6;
        int shotCountPerVolley = 4;
        float shootDelay = mGunCoolDown;

        do
        {
            numberShooting--;
            mGun.Shot();
            InGameSound.Instance.MiniBossShootMedium();
            float paticleDelay = shootDelay / shotCountPerVolley;
            for (int i = 0; i < shotCountPerVolley; i++)
            {
                particleGun.Clear();
                particleGun.Play();
                yield return new WaitForSeconds(paticleDelay);
            }
        } while (numberShooting > 0);

        lockBulletShooting = false;
        // Short gap before Phase1 may start another volley.
        yield return new WaitForSeconds(coolDownAttackLockBullet);
        canAttackLockBullet = true;
    }
    #endregion

    #region AOE Explode

    IEnumerator RandomAOEExplode(int totalShotCount = 5)
    {
        int shotCount = totalShotCount;
        int randomIndex = 0;
        // The first bomb comes after 0.2 s and the rest 0.08 s apart, so five bombs span 0.52 s.
        float delayBoom = 0.2f;

        do
        {
            // Candidates are recomputed each time, so they follow the boss as it dives.
            var randomAOEPoints = GetTargetAoeInAroundDive().ToArray();
            randomIndex = Random.Range(0, randomAOEPoints.Length);

            Vector3 posAoe = randomAOEPoints[randomIndex];

            yield return new WaitForSeconds(delayBoom);
            DelayBoomBullet(posAoe, aoeExplodeDelay);
            delayBoom = 0.08f;
            shotCount--;
        } while (shotCount > 0);
    }

    List<Vector3> GetTargetAoeInAroundDive()
    {
        List<Vector3> result = new List<Vector3>();

        float r = 1.25f;
        float divetargetRamdius = 2f;

        // aroundR = 3.75 gives atan(3) ≈ 71.57°, and floor(360 / 71.57) = 5 points on a radius-2
        // circle at 0°, 71.6°, 143.1°, 214.7° and 286.3°.
        float aroundR = 2 * r + r;

        float angle = Mathf.Atan(aroundR / r) * 180 / Mathf.PI;


        float circles = Mathf.Floor(360 / angle);

        for (int i = 0; i < circles; i++)
        {
            float theta = angle * i;

            float x = baseEnemy.myTransform.position.x + (divetargetRamdius * Mathf.Cos(theta * Mathf.Deg2Rad));
            float y = baseEnemy.myTransform.position.y + (divetargetRamdius * Mathf.Sin(theta * Mathf.Deg2Rad));

            // z is taken from the ship, so bombs sit on its plane.
            result.Add(new Vector3(x, y, GameController.Instance.ShipTransform.position.z));
        }
        return result;
    }

    IEnumerator ShowWarningAoe(Vector3 startPoint, Vector3 endPoint)
    {
        aoeWarning.gameObject.SetActive(true);
        // The start of the line follows the line's own transform each frame, while the end stays
        // fixed on the dive target.
        aoeWarning.SetPosition(0, aoeWarning.transform.position);
        aoeWarning.SetPosition(1, endPoint);
        aoeWarning.widthMultiplier = 0.15f;

        var shrinkSpeed = 0.3f;

        do
        {
            aoeWarning.SetPosition(0, aoeWarning.transform.position);
            aoeWarning.SetPosition(1, endPoint);
            // Width 0.15 shrinking at 0.3 per second hides the line after about 0.5 s.
            aoeWarning.widthMultiplier -= Time.deltaTime * shrinkSpeed;

            yield return null;
        } while (aoeWarning.widthMultiplier > 0);

        aoeWarning.gameObject.SetActive(false);
    }

    private void DelayBoomBullet(Vector3 destination, float delay)
    {
        // A pooled ring zone is placed at the point and passed the delay from aoeExplodeDelay.
        ToxicZone bullet = Pooling.Instance.SpawnObject("SuperShooterBulletRing").GetComponent<ToxicZone>();
        bullet.myTransform.position = destination;
        bullet.StartFloating(Vector2.down, 0, true, delay, 0.5f);
        InGameSound.Instance.MiniBossTargetBomb();
    }
    #endregion

    #region Shoot homing missile
    IEnumerator ShootHomingMissile(float coolDown)
    {
        while (true)
        {
            // Missiles pause during dives and while the boss is off screen.
            yield return new WaitUntil(() => !diveAttacking);
            yield return new WaitUntil(() => baseEnemy.inScreen);

            for (int i = 0; i < 2; i++)
            {
                HeatSeekingMissile curBullet = Pooling.Instance.SpawnObject("HomingMissile").GetComponent<HeatSeekingMissile>();
                curBullet.myTransform.position = myTransform.position;
                curBullet.SetSpeed(tmSpeed);
                curBullet.SetRotateSpeed(tmRotate);
                Vector3 directionShoot = GameController.Instance.ShipTransform.position - myTransform.position;
                if (i == 0)
                {
                    // Random.Range with ints excludes the maximum, so the two missiles veer 25 to
                    // 44 degrees on opposite sides of the line to the ship.
                    directionShoot = Static.VectorByRotateAngle(Random.Range(25, 45), directionShoot);
                }
                else
                {
                    directionShoot = Static.VectorByRotateAngle(-Random.Range(25, 45), directionShoot);
                }
                curBullet.Shoot(GameController.Instance.ShipTransform, directionShoot);
            }
            yield return new WaitForSeconds(coolDown);
        }
    }
    #endregion

    public override void TakeDamage(float damage)
    {
        base.TakeDamage(damage);
        InGameSound.Instance.MiniBossGetHit();
    }
}
