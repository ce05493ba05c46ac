/*
 * An elite enemy that alternates two attacks. In the swarm attack it exits to the right and then
 * sweeps across the screen at three successively lower heights, each sweep preceded by a shrinking
 * warning line. In the triple-bat attack it fires two bullets that curve out to either side and
 * one that goes straight down. Two flags coordinate the loops: each waits until the other's flag
 * is false. `StartSelfBehavior` sets the triple-bat flag before starting both loops, so the swarm
 * waits until the first triple shot is done.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Vampire : Elite {
    [SerializeField]
    private LineRenderer aoeWarning;

    private bool isAttackTripleBat;
    private bool isAttackSwarn;

    protected override void Start() {
        base.Start();
        inScreen = true;
        animator.enabled = true;
    }

    /// <summary>
    /// Turns the animator on again each time the object is enabled.
    /// </summary>
    private void OnEnable() {
        animator.enabled = true;
    }

    public override void ReassignMobBevior(MobBehaviorDifficult mobDifficult, DifficultScaling difficultScaling, float bulletSpeedMod) {
        // The caller's modifier is replaced with 1.
        bulletSpeedMod = 1f;
        base.ReassignMobBevior(mobDifficult, difficultScaling, bulletSpeedMod);
    }

    protected override void OnTriggerEnter2D(Collider2D collision) {
        base.OnTriggerEnter2D(collision);
    }

    public override void Die(bool killed = true) {
        base.Die(killed);
        StopAllCoroutines();
    }

    public override void StartSelfBehavior() {
        base.StartSelfBehavior();
        isAttackSwarn    = false;
        isAttackTripleBat = true;
        StartCoroutine(SwarnAttack());
        StartCoroutine(TripleBat());
    }

    private IEnumerator SwarnAttack(float coolDown = 15f) {
        // The home position is captured once, when the coroutine starts; every swarm cycle returns
        // to it.
        var curPos   = myTransform.position;
        // The drop is split into three rows; e.g. if `MinY` is -5 and x is 1, deltaY is 2, giving
        // rows 2, 4 and 6 below home.
        var deltaY  = (Mathf.Abs(Static.MinY) + curPos.x) / 3;
        var radius  = 3f;

        while (true) {
            yield return new WaitUntil(() => !isAttackTripleBat);
            isAttackSwarn = true;
            myTransform.DOMoveX(Static.MaxX + radius, 1);
            yield return new WaitForSeconds(1f);

            for (var i = 1; i < 4; i++) {
                var swarnFrom = new Vector3(Static.MinX - radius, curPos.y - deltaY * i);
                var swarnDes  = new Vector3(Static.MaxX + radius, curPos.y - deltaY * i);
                // Before each row, the enemy jumps past the left edge, shows the warning, then
                // tweens right across the screen for 1 s.
                myTransform.position = swarnFrom;
                yield return StartCoroutine(ShowWarning(swarnFrom, swarnDes));
                myTransform.DOMoveX(Static.MaxX + radius, 1);
                yield return new WaitForSeconds(1f);
                
            }

            // After the third row, it reappears at the left at home height and slides back to its
            // home x.
            myTransform.position = new Vector3(Static.MinX - radius, curPos.y, curPos.z);
            myTransform.DOMoveX(curPos.x, 1);
            // The flag clears before the cooldown, so the triple bat can fire during it.
            isAttackSwarn = false;
            yield return new WaitForSeconds(coolDown);
        }
        
    }

    private IEnumerator TripleBat(float coolDown = 10f) {
        while (true) {
            yield return new WaitUntil(() => !isAttackSwarn);
            isAttackTripleBat = true;
            var bullet = Pooling.Instance.SpawnBullet("BossBullet/EnemyBullet", string.Empty);
            bullet.myTransform.position = myTransform.position;
            var distance = Mathf.Abs(Static.MinY) + myTransform.position.x;
            var p0 = myTransform.position;
            // The control point is 0.8 × distance directly below, and the endpoint is 1.5 ×
            // distance down and just past the left edge.
            var p1 = new Vector3(p0.x, p0.y - distance + 0.2f * distance, p0.z);
            var p2 = new Vector3(Static.MinX - 1, p0.y - distance * 1.5f, p0.z);
            var path1 = Curve.GetQuadraticBezierCurve(1f, p0, p1, p2);
            // The sampled curve is followed over 2 s.
            bullet.myTransform.DOPath(path1, 2, PathType.CatmullRom);
            
            var bullet2 = Pooling.Instance.SpawnBullet("BossBullet/EnemyBullet", string.Empty);
            bullet2.myTransform.position = myTransform.position;
            p1 = new Vector3(p0.x, p0.y - distance + 0.2f * distance, p0.z);
            p2 = new Vector3(Static.MaxX + 1, p0.y - distance * 1.5f, p0.z);
            var path2 = Curve.GetQuadraticBezierCurve(1f, p0, p1, p2);
            bullet2.myTransform.DOPath(path2, 2, PathType.CatmullRom);
            
            var bullet3 = Pooling.Instance.SpawnBullet("BossBullet/EnemyBullet", string.Empty);
            bullet3.myTransform.position = myTransform.position;
            bullet3.Setup(-bullet3.myTransform.up, 10, 10);
            // The flag clears as soon as the bullets are launched, because their own tweens and
            // setup move them from here on.
            isAttackTripleBat = false;
            yield return new WaitForSeconds(coolDown);
        }
    }

    private IEnumerator ShowWarning(Vector3 startPoint, Vector3 endPoint) {
        aoeWarning.gameObject.SetActive(true);
        aoeWarning.SetPosition(0, startPoint);
        aoeWarning.SetPosition(1, endPoint);
        // Width shrinks by 0.3 per second, so a 0.15 line lasts about 0.5 s.
        aoeWarning.widthMultiplier = 0.15f;
        var shrinkSpeed = 0.3f;

        do {
            // Each frame, the first point is reset to the renderer's own transform position,
            // replacing the start point set above.
            aoeWarning.SetPosition(0, aoeWarning.transform.position);
            aoeWarning.SetPosition(1, endPoint);
            aoeWarning.widthMultiplier -= Time.deltaTime * shrinkSpeed;
            yield return null;
        } while (aoeWarning.widthMultiplier > 0);

        aoeWarning.gameObject.SetActive(false);
    }

    public override void TakeDamage(float damage) {
        base.TakeDamage(damage);
        InGameSound.Instance.EliteTankGetHit();
    }
}
