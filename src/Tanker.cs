/*
 * An elite enemy that turns toward the player's ship and fires a laser on a repeating timer, and
 * it also has a separate charged single-bullet attack routine. A shared `shooting` flag keeps the
 * attacks apart: each routine waits for the flag to clear, sets it while it aims and fires, then
 * clears it. `isFree` reports false while the flag is set, and `Action` sets it too.
 * `StartSelfBehavior` starts only the laser loop. `Die` stops every coroutine and resets the
 * laser, the charge effect, the rotation and the flag.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class Tanker : Elite {
    [SerializeField]
    private Transform shootPoint;

    [SerializeField]
    private LaserBeam laser;

    [SerializeField]
    private GameObject charging;

    private bool shooting;

    protected override void Awake() {
        base.Awake();
    }

    protected override void Start() {
        base.Start();
    }

    public override void ReassignMobBevior(MobBehaviorDifficult mobDifficult, DifficultScaling difficultScaling, float bulletSpeedMod) {
        // The caller's modifier is discarded, so this enemy's bullet speed is never scaled by it.
        bulletSpeedMod = 1f;
        base.ReassignMobBevior(mobDifficult, difficultScaling, bulletSpeedMod);
    }

    private IEnumerator BigShot() {
        shooting = true;
        Bob(false, false);
        var rotating = true;
        // The angle is unsigned (0 to 180 from straight down), so the next line picks its sign
        // from `Static.AngleDir` to turn toward the ship's side.
        var angle    = Vector2.Angle(Vector2.down, GameController.Instance.ShipTransform.position - myTransform.position);
        myTransform.DORotate(new Vector3(0, 0, Static.AngleDir(-myTransform.up, GameController.Instance.ShipTransform.position - myTransform.position) < 0 ? angle : -angle), 0.2f).OnComplete(() => { rotating = false; });
        // Charging starts only after the aim tween's callback fires.
        yield return new WaitUntil(() => !rotating);
        charging.SetActive(true);
        InGameSound.Instance.EliteCharge();
        yield return new WaitForSeconds(1f);
        InGameSound.Instance.EliteStopCharge();
        InGameSound.Instance.EliteShoot();
        charging.SetActive(false);
        var shootDirection = -shootPoint.up;
        var bullet         = Pooling.Instance.SpawnObject(bulletName, "Bullets/").GetComponent<Bullet>();
        bullet.Setup(shootDirection, bulletSpeed * 1.5f, 10f);
        bullet.myTransform.position = shootPoint.position;
        Static.LookAtDirection2D(bullet.myTransform, shootPoint.position + shootDirection);
        // After the bullet faces along the shot direction, its z rotation is offset by a further
        // -90 degrees.
        bullet.myTransform.localEulerAngles = new Vector3(0, 0, bullet.myTransform.localEulerAngles.z - 90);
        GameController.Instance.AddEnemyBullet(bullet);
        // The flag clears only when the return tween finishes, so no other attack starts while the
        // body is still rotating back.
        myTransform.DORotate(Vector3.zero, 0.2f).OnComplete(() => {
            Bob(true, true);
            shooting = false;
        });
    }

    protected override void OnTriggerEnter2D(Collider2D collision) {
        base.OnTriggerEnter2D(collision);
    }

    public override void Die(bool killed = true) {
        base.Die(killed);
        // Stopping the coroutines ends both attack loops; the cleanup below covers a death in the
        // middle of an attack, including one during the charge sound.
        StopAllCoroutines();
        laser.CancelLaser();
        charging.SetActive(false);
        myTransform.localEulerAngles = Vector3.zero;
        shooting                     = false;
        InGameSound.Instance.EliteStopCharge();
    }

    public override void StartSelfBehavior() {
        base.StartSelfBehavior();
        StartCoroutine(TankerActionLaser());
    }

    public IEnumerator TankerBigShot() {
        do {
            // `Random.Range` on ints excludes the max, so r is -30..29 and the cooldown runs from
            // 3.5 s (5 - 1.5) to 6.45 s.
            var cooldown = 5 + Random.Range(-30, 30) / 100f * 5;
            if (shooting) {
                yield return new WaitUntil(() => !shooting);
            }

            // Waits for `BigShot`, which ends before its return tween completes.
            yield return StartCoroutine(BigShot());
            yield return new WaitForSeconds(cooldown);
        } while (gameObject.activeSelf);
    }

    public IEnumerator TankerActionLaser() {
        do {
            // r is 0..9, giving 2 to 2.9 s; with the extra 1.95 s below, the wait is about 3.95 to
            // 4.85 s.
            var cooldown = 2 + Random.Range(0, 10) / 100f * 10f;
            yield return new WaitForSeconds(cooldown + 1.75f + 0.2f);
            if (shooting) {
                yield return new WaitUntil(() => !shooting);
            }

            // The flag is set before the turn, so the other routine cannot start during the aim.
            shooting = true;
            var dir   = GameController.Instance.ShipTransform.position - myTransform.position;
            // The sign comes from whether the ship is to the right.
            var angle = GameController.Instance.ShipTransform.position.x > myTransform.position.x ? Vector2.Angle(Vector2.down, dir) : -Vector2.Angle(Vector2.down, dir);

            // The laser runs from the tween callback, so this loop does not wait for it; the flag
            // check in the next cycle prevents overlap.
            myTransform.DORotate(new Vector3(0, 0, angle), 0.2f).OnComplete(() => { StartCoroutine(ShootLaser()); });
        } while (gameObject.activeSelf);
    }

    public IEnumerator ShootLaser() {
        Bob(false, true);
        laser.ShootLaser(damage, -1, true, 0.75f, () => {
            InGameSound.Instance.EliteLaser(true);
        }, () => {
            InGameSound.Instance.EliteLaser(false);
        });
        // The beam stays active for 2 s before it is cancelled.
        yield return new WaitForSeconds(2);
        laser.CancelLaser();
        myTransform.DORotate(Vector3.zero, 0.2f).OnComplete(() => { Bob(true, false); });
        // The flag clears at once, while the return rotation is still tweening.
        shooting = false;
    }

    public override void Action(object[] args) {
        base.Action(args);
        shooting = true;
    }

    public override bool isFree => base.isFree && !shooting;

    public override void TakeDamage(float damage) {
        base.TakeDamage(damage);
        InGameSound.Instance.EliteTankGetHit();
    }
}
