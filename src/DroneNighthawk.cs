/*
 * Nighthawk drone that fires a rail shot straight along its gun. Damage goes at once to the
 * nearest enemies on the ray, and then a pooled bullet and a line trail play out the flight.
 * SetupDrone picks the pattern, and from evolve 2 the drone fires three normal shots and then one
 * charged shot that waits 0.5 s, pierces four enemies and uses secondary damage. At evolve 4 the
 * drone first snaps toward an enemy within 10 degrees of its facing. normalShotCount is shared by
 * both patterns, so the three-then-charged cycle carries across them.
 */
using System.Collections;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class DroneNighthawk : BaseDrone {
	[SerializeField] ParticleSystem chargeEffect;
	[SerializeField] LineRenderer normalRailTrail;
	[SerializeField] LineRenderer bigRailTrail;
	bool railGunShooting;
	int normalShotCount = 3;
	int hitableCount = 1;

	public DroneNighthawk() {
		droneName = DRONE_NAME.Nighthawk;
		bulletName = "NighthawkRailGunBullet";
	}

	protected override void Start() {
		base.Start();
		// The muzzle effect comes from the pool and is pinned to the gun so it follows the gun's
		// aim.
		shootEffect = Pooling.Instance.SpawnObject("NighthawkRailGunShoot", "Effects/").GetComponent<ParticleSystem>();
		shootEffect.transform.SetParent(gun);
		shootEffect.transform.localPosition = Vector3.zero;
	}
	
	void OnEnable() {
		// Hides both trails in case the drone was disabled mid-shot, before the fade had switched
		// them off.
		normalRailTrail.enabled = false;
		bigRailTrail.enabled = false;
	}

	public override void SetupDrone(int evolve, int level) {
		base.SetupDrone(evolve, level);
		switch (evolve) {
			case 1: {
				shootAction = Evolve1Shoot;
				break;
			}
			case 2:
			case 3: {
				shootAction = Evolve2Shoot;
				break;
			}
			case 4: {
				shootAction = Evolve4Shoot;
				break;
			}
		}
	}
	
	void Evolve1Shoot() {
		hitableCount = 2;
		StartCoroutine(RailGun());
	}

	void Evolve2Shoot() {
		if (normalShotCount > 0) {
			normalShotCount--;
			hitableCount = 2;
			StartCoroutine(RailGun());
		} else {
			normalShotCount = 3;
			hitableCount = 4;
			StartCoroutine(RailGun(true));
		}
	}

	void Evolve4Shoot() {
		var target = GameController.Instance.EnemyNearestToObject(myTransform);
		if (target) {
			// Only small turns are snapped; a target further off, or no target, fires straight
			// ahead through Evolve2Shoot.
			var angle = Vector2.Angle(myTransform.up, target.position - myTransform.position);
			if (angle < 10f) {
				Static.LookAtDirection2DMinus90(myTransform, target.position);
				StartCoroutine(Evolve4ShootCo());
			} else {
				Evolve2Shoot();
			}
		} else {
			Evolve2Shoot();
		}
	}

	IEnumerator Evolve4ShootCo() {
		if (normalShotCount > 0) {
			normalShotCount--;
			hitableCount = 2;
			yield return StartCoroutine(RailGun());
		} else {
			normalShotCount = 3;
			hitableCount = 4;
			yield return StartCoroutine(RailGun(true));
		}
		// Runs after the rail gun coroutine has fully finished, trail fade included, and then
		// restores the resting angle.
		myTransform.localEulerAngles = Vector3.zero;
	}

	IEnumerator RailGun(bool charge = false) {
		railGunShooting = true;
		if (charge) {
			chargeEffect.Play();
			yield return new WaitForSeconds(0.5f);
			chargeEffect.Stop();
		}
		var railBulletSpeed = 70f;
		var distance = Static.MaxY * 2;
		// The ray, the bullet and the trail all follow gun.up, so an aimed shot hits where it flies.
		var hits = Physics2D.RaycastAll(gun.position, gun.up, distance, 1 << LayerMask.NameToLayer("Enemy"));
		// Takes the nearest hitableCount enemies on the ray; with hitableCount 2 and three enemies
		// hit, only the two closest are damaged.
		var enemies = hits.Select(h => h.transform.GetComponent<BaseEnemy>()).OrderBy(e => (e.myTransform.position - gun.position).sqrMagnitude).Take(hitableCount).ToArray();
		if (enemies.Length > 0) {
			// The shot stops at the last enemy struck only when the pierce limit is used up;
			// otherwise it travels the full 2 * MaxY.
			if (enemies.Length == hitableCount) {
				distance = Vector3.Distance(gun.position, enemies[enemies.Length - 1].myTransform.position);
			}
			for (int i = 0; i < enemies.Length; i++) {
				if (charge) {
					enemies[i].TakeDamage(secondaryDamage);
				} else {
					enemies[i].TakeDamage(mainDamage);
				}
			}
		}

		// At 70 units per second, a 14-unit shot flies for 0.2 s, and the bullet tween and the
		// trail growth share this time.
		var moveTime = distance / railBulletSpeed;
		var destination = Static.GetPointFromPoint(distance, gun.up, gun.position);
		shootEffect.Play();
		var railBullet = Pooling.Instance.SpawnBullet(charge ? "NighthawkRailGunBulletBig" : bulletName, "DroneBullet/");
		railBullet.myTransform.position = gun.position;
		railBullet.Setup(gun.up, 0, 0);
		Static.LookAtDirection2DMinus90(railBullet.myTransform, destination);
		railBullet.myTransform.DOMove(destination, moveTime).OnComplete(() => {
			// Damage was already applied from the raycast, so on arrival HitEnemy gets no enemy.
			railBullet.HitEnemy(null);
		});
		var railTrail = charge ? bigRailTrail : normalRailTrail;
		railTrail.enabled = true;
		var underColor = Color.white;
		railTrail.startColor = underColor;
		railTrail.endColor = underColor;
		railTrail.SetPosition(0, gun.position);
		var originPos = gun.position;
		var currentTime = 0f;
		do {
			var pos = Vector3.Lerp(originPos, destination, currentTime / moveTime);
			railTrail.SetPosition(1, pos);
			currentTime += Time.deltaTime;
			yield return null;
		} while (currentTime <= moveTime);
		currentTime = 0f;
		var trailColor = Color.white;
		var fadeSpeed = 2.5f;
		do {
			// Alpha drops by 2.5 per second, so the trail fades from 1 to below 0.01 in about 0.4
			// s before it is forced to zero and hidden.
			trailColor.a -= fadeSpeed * Time.deltaTime;
			railTrail.startColor = trailColor;
			railTrail.endColor = trailColor;
			currentTime += Time.deltaTime;
			yield return null;
		} while (trailColor.a > 0.01f);
		trailColor.a = 0f;
		railTrail.startColor = trailColor;
		railTrail.endColor = trailColor;
		railTrail.enabled = false;
		// railGunShooting covers the whole shot, including charge, flight and fade.
		railGunShooting = false;
	}
}
