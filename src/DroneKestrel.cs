/*
 * Kestrel drone that fires a short laser at the nearest enemy, enemy bullet or collision bullet
 * within 3 units. FixedUpdate counts the cooldown down and raises attackable, and OnTriggerStay2D
 * spends that flag by calling the shootAction chosen in SetupDrone. A shot that finds no target
 * hands the flag straight back, so the next trigger frame tries again. From evolve 2 on, every
 * fourth attack is replaced by a burst of secondary-damage lasers.
 */
using System.Collections;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class DroneKestrel : BaseDrone {
	[SerializeField] LaserBeam laserBeam;
	const float laserRange = 3f;
	float minX;
	float minY;
	bool attackable;
	bool useSecondaryDamage;
	int normalShotCount = 3;
	int laserShotCount = 1;

	public DroneKestrel() {
		droneName = DRONE_NAME.Kestrel;
	}

	protected override void Start() {
		base.Start();
		minX = -(Static.MaxX - 0.2f);
		minY = -(Static.MaxY - 0.2f);
	}

	void OnDisable() {
		laserBeam.CancelLaser();
		myTransform.localEulerAngles = Vector3.zero;
	}

	protected override void FixedUpdate() {
		// Counts down only while no attack is pending, so an unspent attack does not keep running
		// the cooldown.
		if (shootable && limiting && !attackable) {
			attackCoolDown -= Time.fixedDeltaTime;
			if (attackCoolDown < 0) {
				attackable = true;
				attackCoolDown = attackSpeed;
			}
		}
	}

	void OnTriggerStay2D(Collider2D collision) {
		if (attackable) {
			attackable = false;
			attackCoolDown = attackSpeed;
			shootAction();
		}
	}

	public override void SetupDrone(int evolve, int level) {
		base.SetupDrone(evolve, level);
		// Evolve 2 bursts two lasers, while 3 and 4 burst three; any other value keeps the
		// shootAction left by the base setup.
		switch (evolve) {
			case 1: {
				shootAction = Shoot1;
				laserShotCount = 1;
				break;
			}
			case 2: {
				shootAction = Evolve2Shoot;
				laserShotCount = 2;
				break;
			}
			case 3:
			case 4: {
				shootAction = Evolve2Shoot;
				laserShotCount = 3;
				break;
			}
		}
	}
	
	void Shoot1() {
		useSecondaryDamage = false;
		if (!Evolve1Shoot(true)) {
			attackable = true;
		}
	}

	bool Evolve1Shoot(bool rotateBack) {
		Transform target = null;
		var enemies = Physics2D.OverlapCircleAll(myTransform.position, laserRange, 1 << LayerMask.NameToLayer("Enemy"));
		var enemyBullets = Physics2D.OverlapCircleAll(myTransform.position, laserRange, 1 << LayerMask.NameToLayer("EnemyBullet"));
		var collisionBullets = Physics2D.OverlapCircleAll(myTransform.position, laserRange, 1 << LayerMask.NameToLayer("EnemyCollisionBullet"));
		var candidates = enemies.Concat(enemyBullets).Concat(collisionBullets).ToArray();
		// Keeps only candidates inside the inset screen box and not below the beam origin, then
		// takes the nearest by squared distance.
		target = candidates.Where(t => InScreen(t.transform.position) && t.transform.position.y >= laserBeam.myTransform.position.y).Select(t => t.transform).OrderBy(e => (e.position - laserBeam.myTransform.position).sqrMagnitude).FirstOrDefault();
		if (target != null) {
			StartCoroutine(Evolve1ShootCo(target, 0.2f, rotateBack));
			return true;
		}
		// With nothing to hit, the drone eases back to its resting angle over 0.35 s.
		myTransform.DORotate(Vector3.zero, 0.35f);
		return false;
	}

	IEnumerator Evolve1ShootCo(Transform target, float time, bool rotateBack) {
		Static.LookAtDirection2DMinus90(myTransform, target.position);
		laserBeam.ShootAtTarget(target, useSecondaryDamage ? secondaryDamage : mainDamage, time);
		var currentTime = 0f;
		do {
			// Turns toward the target for the whole beam time but stops tracking once the target
			// is deactivated, keeping the last heading.
			if (target.gameObject.activeSelf) {
				Static.LookAtDirection2DMinus90(myTransform, target.position);
			}
			currentTime += Time.deltaTime;
			yield return null;
		} while (currentTime < time);
		if (rotateBack) {
			myTransform.DORotate(Vector3.zero, 0.35f);
		}
	}

	void Evolve2Shoot() {
		if (normalShotCount > 0) {
			normalShotCount--;
			useSecondaryDamage = false;
			if (!Evolve1Shoot(true)) {
				attackable = true;
			}
		} else {
			normalShotCount = 3;
			useSecondaryDamage = true;
			StartCoroutine(Evolve2ShootCo());
		}
	}

	IEnumerator Evolve2ShootCo() {
		for (int i = 0; i < laserShotCount; i++) {
			// Only the last laser of the burst rotates back, so with three shots the drone stays
			// aimed through shots one and two, 0.22 s apart.
			Evolve1Shoot(i == laserShotCount - 1);
			yield return new WaitForSeconds(0.22f);
		}
		// Restarts the cooldown once the burst ends, so the wait counts from the last laser and
		// not from the trigger.
		attackCoolDown = attackSpeed;
	}

	bool InScreen(Vector3 pos) {
		bool inScreen = true;
		// Accepts a box inset 0.2 from the play bounds; if MaxX were 3, minX is -2.8 and x must
		// lie between -2.8 and 2.8.
		if (pos.x < minX || pos.x > -minX) {
			inScreen = false;
		} else if (pos.y < minY || pos.y > -minY) {
			inScreen = false;
		}
		return inScreen;
	}
}
