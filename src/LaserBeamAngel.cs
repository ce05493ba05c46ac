/*
 * Fires a laser beam between two effect transforms. ShootLaser turns on the charge and end-point
 * effects and starts a coroutine. The coroutine can first show a shrinking warning line, then
 * draws the beam and raycasts each frame from the start effect toward the end effect, passing any
 * hit to LaserHitObject. The shooting flag is shared: CancelLaser clears it and stops all
 * coroutines, and the coroutine clears it itself when a duration runs out. Sound starts and stops
 * through the caller's callbacks when given, otherwise through InGameSound.
 */
using System;
using System.Collections;
using UnityEngine;

public class LaserBeamAngel : MonoBehaviour
{
	private Transform mytransform;

	public Transform myTransform
	{
		get { return mytransform; }
	}

	[SerializeField]
	protected LineRenderer lineRenderer;

	[SerializeField]
	protected LineRenderer laserWarningRenderer;

	[SerializeField]
	protected float laserWidth = 1f;

	[SerializeField]
	private Transform startEffect;

	[SerializeField]
	private Transform endEffect;

	[SerializeField]
	private LayerMask collideMask;

	[SerializeField]
	protected float damagePerSecond;

	[SerializeField]
	private ParticleSystem fx_charge;

	protected bool shooting;

	protected float laserLength;
	protected Vector2 laserBoxSize;

	private Action StopLaserSoundAction;

	/// <summary>
	/// Both renderers stay hidden until a shot begins; the LineRenderer on this object replaces any
	/// assigned in the inspector.
	/// </summary>
	private void Awake()
	{
		mytransform = transform;
		lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.sortingOrder = 12;
		laserLength = Static.MaxY * 2;
		laserBoxSize = new Vector2(laserWidth, 5);
		lineRenderer.enabled = false;
		laserWarningRenderer.enabled = false;
	}

	/// <summary>
	/// The damage argument overwrites damagePerSecond, so later calls to the parameterless overload
	/// reuse it. A call made while already shooting starts a second coroutine alongside the first.
	/// </summary>
	public void ShootLaser(float damage, float duration = -1, bool hasWarning = false, float warningTime = 1f, Action playLaserSound = null, Action stopLaserSound = null)
	{
		fx_charge.gameObject.SetActive(true);
		fx_charge.Play();
		startEffect.gameObject.SetActive(true);
		endEffect.gameObject.SetActive(true);
		shooting = true;
		damagePerSecond = damage;
		StopLaserSoundAction = stopLaserSound;
		StartCoroutine(Laser(duration, hasWarning, warningTime, playLaserSound, stopLaserSound));
	}

	public void ShootLaser(float duration = -1, bool hasWarning = false, float warningTime = 1f, Action playLaserSound = null, Action stopLaserSound = null)
	{
		ShootLaser(damagePerSecond, duration, hasWarning, warningTime, playLaserSound, stopLaserSound);
	}

	public void CancelLaser()
	{
		fx_charge.gameObject.SetActive(false);
		// This also stops the Laser coroutine before it reaches its own teardown, which is why the
		// renderers, effects and sound are reset here.
		StopAllCoroutines();
		shooting = false;
		laserWarningRenderer.enabled = false;
		lineRenderer.enabled = false;

		startEffect.gameObject.SetActive(false);
		endEffect.gameObject.SetActive(false);


		if (StopLaserSoundAction != null)
		{
			StopLaserSoundAction();
		}
		else
		{
			InGameSound.Instance.LaserLaser(false);
		}
	}



	IEnumerator Laser(float duration, bool hasWarning = false, float warningTime = 1f, Action playLaserSound = null, Action stopLaserSound = null)
	{
		// -1 means the beam runs until cancelled; any other value counts down per frame, so 0
		// still draws the beam for one frame.
		bool hasDuration = duration != -1;
		if (hasWarning)
		{
			laserWarningRenderer.enabled = true;
			laserWarningRenderer.widthMultiplier = 0.5f;
			laserWarningRenderer.SetPosition(0, startEffect.position);
			laserWarningRenderer.SetPosition(1, endEffect.position);
			do
			{
				laserWarningRenderer.SetPosition(0, startEffect.position);
				laserWarningRenderer.SetPosition(1, endEffect.position);
				// The width falls from 0.5 to 0 over warningTime seconds; with warningTime 2 it
				// loses 0.25 per second.
				laserWarningRenderer.widthMultiplier -= (0.5f / warningTime) * Time.deltaTime;
				yield return null;
			} while (laserWarningRenderer.widthMultiplier > 0);

			laserWarningRenderer.widthMultiplier = 0.5f;
			laserWarningRenderer.enabled = false;
		}

		Vector2 sp = startEffect.position;
		Vector2 ep = endEffect.position;
		lineRenderer.SetPosition(0, sp);
		lineRenderer.SetPosition(1, ep);
		lineRenderer.enabled = true;

		if (playLaserSound != null)
		{
			playLaserSound();
		}
		else if (InGameSound.Instance != null)
		{
			InGameSound.Instance.LaserLaser(true);
		}

		while (shooting)
		{
			// Waiting for end of frame means the effect positions are read after this frame's
			// movement; together with the yield below, the loop runs once per frame.
			yield return new WaitForEndOfFrame();
			Vector2 startPoint = startEffect.position;
			Vector2 endPoint = endEffect.position;
			// The ray is 10 units long, points toward the end effect and tests only layers in
			// collideMask; with no hit, endPoint stays at the end effect.
			RaycastHit2D hit = Physics2D.Raycast(startPoint, (endPoint - startPoint).normalized, 10f, collideMask.value);
			if (hit.collider == null)
			{
				hit = Physics2D.Raycast(startPoint, (endPoint - startPoint).normalized, 10f, collideMask.value);
				if (hit.collider == null)
				{
					hit = Physics2D.Raycast(startPoint, (endPoint - startPoint).normalized, 10f, collideMask.value);
					if (hit.collider != null)
					{
						LaserHitObject(hit, startPoint, ref endPoint);
					}
				}
				else
				{
					LaserHitObject(hit, startPoint, ref endPoint);
				}
			}
			else
			{
				LaserHitObject(hit, startPoint, ref endPoint);
			}
			lineRenderer.SetPosition(0, startPoint);
			lineRenderer.SetPosition(1, endPoint);
			if (hasDuration)
			{
				duration -= Time.deltaTime;
				if (duration <= 0)
				{
					shooting = false;
				}
			}
			yield return null;
		}

		if (stopLaserSound != null)
		{
			stopLaserSound();
		}
		else if (InGameSound.Instance != null)
		{
			InGameSound.Instance.LaserLaser(false);
		}

		lineRenderer.enabled = false;
		startEffect.gameObject.SetActive(false);
		endEffect.gameObject.SetActive(false);
	}

	/// <summary>
	/// endPoint is set back to the end effect, so the beam is drawn there even on a hit. Enemy
	/// damage is scaled by deltaTime, so one second of contact deals damagePerSecond, while a ship
	/// gets ShipGetHit on every frame of contact.
	/// </summary>
	protected virtual void LaserHitObject(RaycastHit2D hit, Vector2 startPoint, ref Vector2 endPoint)
	{
		endPoint = endEffect.position;
		if (hit.collider.tag.Equals("Enemy"))
		{
			hit.collider.GetComponent<BaseEnemy>().TakeDamage(damagePerSecond * Time.deltaTime);
		}
		else if (hit.collider.tag.Equals("Ship"))
		{
			hit.collider.GetComponent<ShipController>().ShipGetHit();
		}
	}
}
