/*
 * A base boss controller that runs a list of MobPhase entries, each with its own share of health
 * and its own named hit boxes, and moves or turns parts with DOTween. Start indexes child hit
 * boxes and guns by GameObject name, SpawnBoss initialises the hit boxes, and StartBehavior begins
 * phase 0. Damage flows through TakeDamage into both the enemy's total health and the current
 * phase. When the phase is over, its hit boxes explode, PhaseEnd runs, and either the next phase
 * starts or BossDie runs. movingObjects and rotatingObjects record the instance ids of transforms
 * whose tweens are still running, so subclasses can poll them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using System;

public class MobBehavior : MonoBehaviour
{
    protected bool dead;

    public bool Dead
    {
        get { return dead; }
    }

    public int CurrentPhaseIndex
    {
        get { return currentPhaseIndex; }
    }

    [SerializeField]
    protected Animator animator;
    protected Transform myTransform;
    protected BossMovement bossMovement;
    [SerializeField]
    protected List<MobPhase> phases = new List<MobPhase>();
    protected MobPhase currentPhase;
    protected int currentPhaseIndex;
    protected float maxX;
    protected float maxY;
    [SerializeField]
    protected BaseEnemy baseEnemy;
    protected GameObject[] hardModeParts;
    /// <summary>
    /// Keyed by GameObject name. Dictionary.Add throws on a duplicate key, so child hit boxes and
    /// child guns each need unique names.
    /// </summary>
    protected Dictionary<string, BossHitBox> hitboxes = new Dictionary<string, BossHitBox>();
    protected Dictionary<string, UbhBaseShot> guns = new Dictionary<string, UbhBaseShot>();

    /// <summary>
    /// Pool keys for the boss explosion effects.
    /// </summary>
    protected string bossExplodeDie1 = "BossExplode_Die1";
    protected string bossExplodeDie2 = "BossExplode_Die2";
    protected string bossExplodeObject = "BossExplode_Object";
    protected string bossExplodePhase = "BossExplode_Phase";


    /// <summary>
    /// An id is added once per tween and removed once when that tween completes. A transform with
    /// two overlapping tweens appears twice, and List.Remove drops one copy, so it still counts as
    /// busy until both finish.
    /// </summary>
    protected List<int> movingObjects = new List<int>();
    protected List<int> rotatingObjects = new List<int>();

    void Awake()
    {
        myTransform = transform;
        animator = GetComponentInChildren<Animator>();
        baseEnemy = GetComponent<BaseEnemy>();
        bossMovement = GetComponent<BossMovement>();

        // Each effect is spawned and handed straight back with delay 0, bossExplodeObject three
        // times, before any fight begins.
        Pooling.Instance.ReturnObject(bossExplodeDie1, Pooling.Instance.SpawnObject(bossExplodeDie1, "Effects/"), 0);
        Pooling.Instance.ReturnObject(bossExplodeDie2, Pooling.Instance.SpawnObject(bossExplodeDie2, "Effects/"), 0);
        Pooling.Instance.ReturnObject(bossExplodeObject, Pooling.Instance.SpawnObject(bossExplodeObject, "Effects/"), 0);
        Pooling.Instance.ReturnObject(bossExplodeObject, Pooling.Instance.SpawnObject(bossExplodeObject, "Effects/"), 0);
        Pooling.Instance.ReturnObject(bossExplodeObject, Pooling.Instance.SpawnObject(bossExplodeObject, "Effects/"), 0);
        Pooling.Instance.ReturnObject(bossExplodePhase, Pooling.Instance.SpawnObject(bossExplodePhase, "Effects/"), 0);
    }

    protected virtual void Start()
    {
        BossHitBox[] hitboxList = GetComponentsInChildren<BossHitBox>();
        for (int i = 0; i < hitboxList.Length; i++)
        {
            hitboxes.Add(hitboxList[i].name, hitboxList[i]);
        }
        UbhShotCtrl gunParent = GetComponent<UbhShotCtrl>();
        UbhBaseShot[] gunList = transform.GetComponentsInChildren<UbhBaseShot>();
        for (int i = 0; i < gunList.Length; i++)
        {
            // Each gun is bound to the UbhShotCtrl on this object.
            gunList [i].SetShotCtrl(gunParent);
            guns.Add(gunList[i].name, gunList[i]);
        }
        maxX = Static.MaxX;
        maxY = Static.MaxY;

        movingObjects.Clear();
        rotatingObjects.Clear();
    }

    protected virtual void OnEnable()
    {
        for (int i = 0; i < phases.Count; i++)
        {
            // Hides the damaged-state objects of every phase when the object is enabled, so a
            // reused boss starts undamaged.
            phases[i].DisableAllDamagedPart();
        }
    }

    public virtual void SpawnBoss()
    {
        BossHitBox[] hitboxList = GetComponentsInChildren<BossHitBox>();
        for (int i = 0; i < hitboxList.Length; i++)
        {
            hitboxList[i].Init(this);
        }
        UIInGame.Instance.ShowBossHealthBar(false, true);
        dead = false;

        // Filled once, on the first spawn, with the "Invisible"-tagged objects under this
        // transform. Each later spawn only resets their layer.
        if (hardModeParts == null)
            hardModeParts = GameObject.FindGameObjectsWithTag("Invisible").Where(go => go.transform.IsChildOf(myTransform)).ToArray();
        
        for (int i = 0; i < hardModeParts.Length; i++)
        {
            hardModeParts[i].layer = LayerMask.NameToLayer("Invisible");
        }
    }

    public virtual void SetBossScaling(DifficultScaling difficultScaling, float myDifficult)
    {
       
    }

    /// <summary>
    /// Needs at least one phase; an empty list throws here.
    /// </summary>
    public virtual void StartBehavior()
    {
        dead = false;
        currentPhaseIndex = 0;
        currentPhase = phases[currentPhaseIndex];
        StartNewPhase();
    }

    /// <summary>
    /// A hook for subclasses to run a transition first; the base version starts the phase at once.
    /// </summary>
    public virtual void StartNewPhase()
    {
        StartPhase();
    }

    public virtual void StartPhase()
    {
        currentPhase.StartPhase();
        StartCoroutine(EnableHitBox());
        UIInGame.Instance.ShowBossHealthBar(true, false);
    }

    protected virtual void PhaseEnd()
    {
        baseEnemy.ExitAttackLoop();
        baseEnemy.ExitActionLoop();
        UIInGame.Instance.HideBossHealthBar();
    }

    /// <summary>
    /// Shifts a stored path so that it starts at the object. Example: original points (0,0),(1,2)
    /// with the object at (5,5) give an offset of (5,5) and the path (5,5),(6,7). An empty stored
    /// path throws at path[0].
    /// </summary>
    protected Vector3[] PathFromOriginalPath(string pathName, Transform objTransform)
    {
        Vector3[] originalPath = GameData.Instance.paths[pathName].path;
        Vector3[] path = new Vector3[originalPath.Length];
        path[0] = objTransform.position;
        Vector3 offset = objTransform.position - originalPath[0];

        for (int j = 1; j < path.Length; j++)
        {
            path[j] = originalPath[j] + offset;
        }
        return path;
    }

    /// <summary>
    /// The short form uses CatmullRom with OutQuad easing, while the full overload defaults to
    /// Linear easing.
    /// </summary>
    protected void MoveObject(Transform objTransform, Vector3[] path, float duration, Action onMoveFinish = null)
    {
        MoveObject(objTransform, path, duration, PathType.CatmullRom, Ease.OutQuad, onMoveFinish);
    }

    protected void MoveObject(Transform objTransform, Vector3[] path, float duration, PathType pathType = PathType.CatmullRom, Ease ease = Ease.Linear, Action onMoveFinish = null)
    {
        // The object is snapped to path[0] before the tween starts. Its id stays registered until
        // OnComplete runs, and DOTween does not fire OnComplete for a tween that is killed before
        // it finishes.
        int objId = objTransform.GetInstanceID();
        movingObjects.Add(objId);
        objTransform.position = path[0];
        objTransform.DOPath(path, duration, pathType, PathMode.Full3D, 5, Color.cyan).SetEase(ease)
            .OnComplete(() =>
            {
                movingObjects.Remove(objId);
                if (onMoveFinish != null)
                    onMoveFinish.Invoke();
            });
    }

    protected void MoveObjectLocal(Transform objTransform, Vector3[] path, float duration, Action onMoveFinish = null)
    {
        MoveObjectLocal(objTransform, path, duration, PathType.CatmullRom, Ease.OutQuad, onMoveFinish);
    }

    /// <summary>
    /// The same as MoveObject, but in local space and with OutQuad as the default easing.
    /// </summary>
    protected void MoveObjectLocal(Transform objTransform, Vector3[] path, float duration, PathType pathType = PathType.CatmullRom, Ease ease = Ease.OutQuad, Action onMoveFinish = null)
    {
        int objId = objTransform.GetInstanceID();
        movingObjects.Add(objId);
        objTransform.localPosition = path[0];
        objTransform.DOLocalPath(path, duration, pathType, PathMode.Full3D, 5, Color.cyan).SetEase(ease)
            .OnComplete(() =>
                {
                    movingObjects.Remove(objId);
                    if (onMoveFinish != null)
                        onMoveFinish.Invoke();
                });
    }

    protected bool IsObjectMoving(int id)
    {
        if (movingObjects.Contains(id))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    protected Vector2 GetObjCoordinate(Transform objTransform)
    {
        Vector2 objPosition = objTransform.position;
        // Converts a position to a percentage of the screen bounds read in Start. Example: x 2.5
        // with maxX 5 gives 50.
        return new Vector2(objPosition.x / maxX * 100, objPosition.y / maxY * 100);
    }

    protected void Rotate(Transform objTransform, int hour, float duration, Action actionOnFinish = null)
    {
        int objId = objTransform.GetInstanceID();
        rotatingObjects.Add(objId);
        // Clock-face target as an absolute angle. Example: hour 3 gives angle -90 and z 90, and
        // hour 6 gives z 0.
        float angle = hour * 30 - 180;
        objTransform.DORotate(new Vector3(0f, 0f, -angle), duration, RotateMode.Fast)
            .OnComplete(() =>
                {
                    rotatingObjects.Remove(objId);
                    if (actionOnFinish != null)
                        actionOnFinish.Invoke();
                });
    }

    protected void Rotate(Transform objTransform, bool clockwise, float degree, float duration, Action actionOnFinish = null)
    {
        if (clockwise)
        {
            Rotate(objTransform, degree, duration, actionOnFinish);
        }
        else
        {
            // Counter-clockwise is the clockwise call with the degree negated.
            Rotate(objTransform, -degree, duration, actionOnFinish);
        }
    }

    protected void Rotate(Transform objTransform, float degree, float duration, Action actionOnFinish = null)
    {
        int objId = objTransform.GetInstanceID();
        rotatingObjects.Add(objId);
        // The target is the current z minus degree, so a positive degree turns clockwise.
        // RotateMode.Fast takes the shortest route, so turns larger than 180 degrees go the other
        // way.
        objTransform.DORotate(new Vector3(0f, 0f, objTransform.eulerAngles.z - degree), duration, RotateMode.Fast)
            .OnComplete(() =>
                    {
                        rotatingObjects.Remove(objId);
                        if (actionOnFinish != null)
                            actionOnFinish.Invoke();
                    });
    }

    /// <summary>
    /// Rotate "up" of transform to "desDirection"
    /// </summary>
    /// <param name="objTransform">Object transform.</param>
    /// <param name="desDiretion">Des direction.</param>
    /// <param name="duration">Duration.</param>
    protected void RotateToCoordinate(Transform objTransform, Vector2 desDiretion, float offset, float duration, Action actionOnFinish = null)
    {
        // Negating both vectors leaves the unsigned angle unchanged. The sign is flipped when
        // Static.AngleDir returns a positive value, then the offset is added and the result is
        // used as a relative turn.
        float angle = Vector2.Angle(-(Vector2)objTransform.up, -desDiretion);
        if (Static.AngleDir(-(Vector2)objTransform.up, -desDiretion) > 0f)
            angle = -angle;
        angle += offset;
        Rotate(objTransform, angle, duration, actionOnFinish);
    }

    protected bool IsObjectRotating(int id)
    {
        if (rotatingObjects.Contains(id))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    protected IEnumerator Shoot(string gunName, float countDown = -1)
    {
        // An unknown gun name throws KeyNotFoundException. The coroutine ends only when the gun
        // reports that it is no longer shooting.
        UbhBaseShot gun = guns[gunName];
        gun.Shot();
        yield return new WaitUntil(delegate
        {
            return !gun.IsShooting;
        }); 
    }

    protected bool GunIsShooting(string gunName)
    {
        return guns[gunName].IsShooting;
    }

    protected void ActiveInvulnerableHitBox(string hitBoxName)
    {
        hitboxes[hitBoxName].Init(this);
    }

    protected IEnumerator EnableHitBox(float invulnerableDelay = 0)
    {
        // The phase's share of the maximum health. Example: MaxHealth 1000 and phaseHealthPercento
        // 40 give 400.
        float phaseHealth = baseEnemy.health.MaxHealth * currentPhase.phaseHealthPercento / 100;
        for (int i = 0; i < currentPhase.hitBoxNames.Count; i++)
        {
            hitboxes[currentPhase.hitBoxNames[i]].Init(this);
        }
        // A positive argument is written into the phase itself, so it also applies the next time
        // this phase runs.
        if (invulnerableDelay > 0)
            currentPhase.invulnerableHitBoxDelay = invulnerableDelay;

        currentPhase.SetPhaseHealth(phaseHealth);
        yield return new WaitForSeconds(currentPhase.invulnerableHitBoxDelay);
        // After the delay, invulnerable is cleared on each of the phase's hit boxes.
        for (int i = 0; i < currentPhase.hitBoxNames.Count; i++)
        {
            hitboxes[currentPhase.hitBoxNames[i]].invulnerable = false;
        }
    }

    protected void SetHitBoxInVulnerable(string hitBoxName, bool invulnerable)
    {
        hitboxes[hitBoxName].invulnerable = invulnerable;
    }

    public virtual void HitBoxBroken(Transform damagedPart, BossHitBox hitBox)
    {
        // Turns on every damaged object of the current phase, whichever hit box broke.
        for (int j = 0; j < currentPhase.damagedParts.Count; j++)
        {
            for (int i = 0; i < currentPhase.damagedParts[j].damaged.Count; i++)
            {
                currentPhase.damagedParts[j].damaged[i].SetActive(true);
            }
        }
    }

    public virtual void BossDie()
    {
        // Stops every gun's coroutines, then on the last wave the player's ship stops shooting,
        // becomes invulnerable and has its hit boxes disabled.
        foreach (UbhBaseShot gun in guns.Values)
        {
            gun.StopAllCoroutines();
        }
        GameController.Instance.waveTiming = false;
        if (GameController.Instance.IsLastWave)
        {
            GameController.Instance.PlayerShip.ShipStopShooting();
            GameController.Instance.PlayerShip.invulnerable = true;
            GameController.Instance.PlayerShip.DisableAllHitBox();
        }
        UIInGame.Instance.HideBossHealthBar();
        dead = true;
        // A boss with no death sequence of its own drops its gold and leaves the wave after the
        // hit box explosions; the mini-bosses stop this with their other loops and run their own.
        StartCoroutine(LeaveWave());
    }

    private IEnumerator LeaveWave()
    {
        // Waits 2.5 s, plays the death explosion and hands it back after 1.5 s, then drops gold
        // and removes the enemy from the wave.
        yield return new WaitForSeconds(2.5f);
        Pooling.Instance.ReturnObject(bossExplodeDie2, Pooling.Instance.SpawnObject(bossExplodeDie2, myTransform.position, true, "Effects/"), 1.5f);
        GameController.Instance.DropGold(baseEnemy, myTransform.position);
        GameController.Instance.RemoveEnemy(baseEnemy, false);
    }

    public virtual void TakeDamage(float damage)
    {
        baseEnemy.health.TakeDamage(damage);
        // A fraction, not a percent. Example: a phase of 400 after 100 damage gives 0.75. It can
        // go below zero on the killing hit.
        float healthPercent = currentPhase.TakeDamage(damage);
        UIInGame.Instance.SetBossHealth(currentPhaseIndex, healthPercent);

        if (currentPhase.IsPhaseOver)
        {
            // The finished phase's hit boxes explode before PhaseEnd and the phase change.
            for (int i = 0; i < currentPhase.hitBoxNames.Count; i++)
            {
                BossHitBox hitbox = hitboxes[currentPhase.hitBoxNames[i]];
                hitbox.HitBoxExplode();
            }

            // The index advances before the bounds check. Past the last phase the boss dies;
            // otherwise StartNewPhase begins the next phase.
            currentPhaseIndex++;
            PhaseEnd();
            if (currentPhaseIndex >= phases.Count)
            {
                BossDie();
            }
            else
            {
                currentPhase = phases[currentPhaseIndex];
                StartNewPhase();
            }
        }
    }
}
