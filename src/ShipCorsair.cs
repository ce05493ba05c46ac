/*
 * Sets up and fires this ship's weapons. SetupShip must run before firing, because it attaches an
 * effect to each main gun and picks the bullet names for each gun by evolve stage. Both main-gun
 * calls fire one pooled bullet per gun and differ only in the bullet name. Both turret calls run
 * the same rocket coroutine.
 */
using UnityEngine;
using System.Collections;

public class ShipCorsair : BaseShip
{
	private string[] normalBullets;
	private string[] superBullets;

	[SerializeField] private float rocketInitSpeed;
	[SerializeField] private float rocketAcceleration;
		
	/// <summary>
	/// These are defaults for the serialized rocket fields; Unity replaces them with any values
	/// saved on the object.
	/// </summary>
	public ShipCorsair()
	{
		bulletName = "CorsairBullet";
		superBulletName = "CorsairSuperBullet";
		turretBulletName = "CorsairRocket";
		rocketInitSpeed = 4f;
		rocketAcceleration = 12f;
	}

	#region Overriden members
	protected override void Start()
	{
		base.Start();
	}

	public override void ShipDie()
	{
		base.ShipDie();
	}

	public override void SetupShip(string shipId, int shipEvolve, int shipLevel)
	{
		base.SetupShip(shipId, shipEvolve, shipLevel);

		shootEffects = new ParticleSystem[mainGuns.Length];
		for (int i = 0; i < mainGuns.Length; i++)
		{
			// The gun's first child is used as its effect; otherwise a pooled effect is spawned
			// and placed at the gun's origin.
			if (mainGuns[i].childCount > 0)
				shootEffects[i] = mainGuns[i].GetChild(0).GetComponent<ParticleSystem>();
			else
			{
				shootEffects[i] = Pooling.Instance.SpawnObject("CryOGunShoot", "Effects/").GetComponent<ParticleSystem>();
				shootEffects[i].transform.parent = mainGuns[i];
				shootEffects[i].transform.localPosition = Vector3.zero;
			}
		}
		
		// Index i serves main gun i: evolve 0 or 1 fills two slots, and 2 or 3 fills three. Other
		// values leave the arrays as they were.
		switch (shipEvolve)
		{
			case 0:
				normalBullets = new string[] {bulletName, bulletName};
				superBullets = new string[] {superBulletName, superBulletName};
			break;
				
			case 1:
				normalBullets = new string[] {bulletName, bulletName};
				superBullets = new string[] {superBulletName, superBulletName};
			break;
				
			case 2:
				normalBullets = new string[] {bulletName, bulletName, bulletName};
				superBullets = new string[] {superBulletName, superBulletName, superBulletName};
			break;
				
			case 3:
				normalBullets = new string[] {bulletName, bulletName, bulletName};
				superBullets = new string[] {superBulletName, superBulletName, superBulletName};
			break;
		}
	}

	public override void MainGun()
	{
		for (int i = 0; i < mainGuns.Length; i++)
		{
			shootEffects[i].Play();
			ShootMainGun(mainGuns[i], normalBullets[i]);
		}
	}

	public override void OverloadMainGun()
	{
		for (int i = 0; i < mainGuns.Length; i++)
		{
			shootEffects[i].Play();
			ShootMainGun(mainGuns[i], superBullets[i]);
		}
	}

	public override void TurretGun()
	{
		StartCoroutine(ShootTurret());
	}

	public override void OverloadTurretGun()
	{
		StartCoroutine(ShootTurret());
	}
	#endregion

	#region Shooting members
	/// <summary>
	/// Rockets leave 0.15 seconds apart, so with three turrets the last one fires at 0.3 seconds.
	/// Each rocket flies straight up whatever way its turret faces.
	/// </summary>
	private IEnumerator ShootTurret()
	{
		for (int i = 0; i < turretGuns.Length; i++)
		{
			var rocket = Pooling.Instance.SpawnBullet(turretBulletName, string.Empty).GetComponent<CorsairRocket>();
			rocket.myTransform.position = turretGuns[i].position;
			rocket.Setup(Vector2.up, rocketInitSpeed, turretDamage, rocketAcceleration);
			
			yield return new WaitForSeconds(0.15f);
		}
	}

	private void ShootMainGun(Transform gunTransform, string bulletName)
	{
		var bullet = Pooling.Instance.SpawnBullet(bulletName, string.Empty);
		bullet.myTransform.position = gunTransform.position;
		// Unlike rockets, these bullets follow the gun's up axis.
		bullet.Setup((Vector2)gunTransform.up, bulletSpeed, mainGunDamage);
	}
	#endregion
}
