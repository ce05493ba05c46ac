/*
 * A mine enemy that blows up at once when a bullet kills it or the ship touches it, or after a
 * one-second warning when its radar senses the ship. Each explosion spawns a pooled effect, and
 * for spiked mines it also fires five bullets. It hits the ship if the ship is within explodeAoe,
 * then removes itself through GameController.
 */
using System.Collections;
using UnityEngine;

public class CreepMine : BaseEnemy
{
	[SerializeField] MineRadar mineRadar;
	[SerializeField] ParticleSystem warning;
	[SerializeField] bool spikedMine;
	[SerializeField] float explodeAoe = 1.5f;

	public override void Init(Enemy enemy, EnemySlot enemySlot)
	{
		base.Init(enemy, enemySlot);
		// Re-arms both colliders on reuse, because the radar switches itself off when triggered
		// and TakeDamage switches off the body collider.
		this.mineRadar.EnableCollider();
		this.boxCollider.enabled = true; 
	}

	public override void SetMiniProp(float health)
	{
		base.SetMiniProp(health);
		this.mineRadar.EnableCollider();
		this.boxCollider.enabled = true;
	}

	protected override void OnTriggerEnter2D(Collider2D collision)
	{
		if (inScreen)
		{
			if (collision.tag.Equals("Bullet"))
			{
				var bullet = collision.GetComponent<Bullet>();
				bullet.HitEnemy(this);
				this.TakeDamage(bullet.damage);
			}
			else if (collision.tag.Equals("Ship"))
			{
				MineExplode(true);
			}
		}
	}

	public override void TakeDamage(float damage)
	{
		this.HitFlash();
		InGameSound.Instance.MiniBossGetHit();
		if (this.health.TakeDamage(damage))
		{
			// Turning the body collider off on death stops later bullets from starting a second
			// explosion.
			this.boxCollider.enabled = false;
			this.MineExplode(true);
			QuestDataCollection.Instance.KilledEnemy(ENEMY_NAME.DIVER);
		}
	}

	public void TriggerMine()
	{
		this.MineExplode(false);
	}

	public void MineExplode(bool immediately)
	{
		// Unity can't start a coroutine on an inactive object, so inactive mines are skipped.
		if(this.gameObject.activeSelf)
			StartCoroutine(this.MineExplodeCoroutine(immediately));
	}

	IEnumerator MineExplodeCoroutine(bool immediately)
	{
		if (!immediately)
		{
			this.warning.Play();
			yield return new WaitForSeconds(1);
		}

		Pooling.Instance.ReturnObject(explodeEffectName, Pooling.Instance.SpawnObject(explodeEffectName, myTransform.position, true, "Effects/"), 1.5f);

		if (spikedMine)
		{
			var direction = (GameController.Instance.ShipTransform.position - this.myTransform.position).normalized;
			var changeBy = 72f;
			// The first bullet aims at the ship and the direction turns 72 degrees four times,
			// giving 0, 72, 144, 216 and 288 degrees.
			for (int i = 0; i < 5; i++)
			{
				var bullet = Pooling.Instance.SpawnObject(this.bulletName, "Bullets/").GetComponent<Bullet>();
				bullet.myTransform.position = this.myTransform.position;
				Static.LookAtDirection2DMinus90(bullet.myTransform, this.myTransform.position + direction);
				bullet.Setup(direction, bulletSpeed, 10);
				bullet.Floating(this.isFloating, this.floatSpeed);
				if (i < 4)
				{
					direction = Static.VectorByRotateAngle(changeBy, direction);
				}
			}
		}

		// Compares squared values, so with explodeAoe 1.5 the ship is hit within 2.25 squared
		// units.
		if (Vector2.SqrMagnitude(myTransform.position - GameController.Instance.ShipTransform.position) <= explodeAoe * explodeAoe)
		{
			GameController.Instance.PlayerShip.ShipGetHit();
		}

		this.boxCollider.enabled = true;
		GameController.Instance.RemoveEnemy(this, false);
	}
}
