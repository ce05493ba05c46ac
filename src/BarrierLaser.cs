/*
 * A laser segment enemy stretched between two Barrier endpoints. While either endpoint moves,
 * LateUpdate recenters it, resizes its line and collider, and turns it toward the first barrier.
 * Bullets and the ship react on contact, but the laser takes no damage.
 */
using System;
using UnityEngine;

public class BarrierLaser : BaseEnemy {

	[SerializeField]
	private Barrier barrier1;
	[SerializeField]
	private Barrier barrier2;

	private LineRenderer lineRenderer;
	private BoxCollider2D boxCollider2D;

	protected override void Start() {
		base.Start();
		lineRenderer = GetComponent<LineRenderer>();
		boxCollider2D = GetComponent<BoxCollider2D>();
	}

	public void Init(Barrier barrier1 = null, Barrier barrier2 = null) {
		this.barrier1 = barrier1;
		this.barrier2 = barrier2;
	}

	void LateUpdate() {
		// Unity's bool conversion treats a missing or destroyed barrier as false, so the laser
		// then stays where it is.
		if(barrier1 && barrier2) {
			if(barrier1.isMoving || barrier2.isMoving) {
				// For example, endpoints at (0,0) and (4,0) give center (2,0) and distance 4, so
				// the line runs from -2 to 2 along local x.
				myTransform.localPosition = (barrier1.myTransform.localPosition + barrier2.myTransform.localPosition) / 2;

				float distance = Vector3.Distance(barrier1.myTransform.localPosition, barrier2.myTransform.localPosition);
				lineRenderer.SetPosition(0, new Vector3(-distance / 2, 0));
				lineRenderer.SetPosition(1, new Vector3(distance / 2, 0));
				boxCollider.size = new Vector2(distance, 0.2f);

				Static.LookAtDirection2D(myTransform, barrier1.myTransform.position);
			}
		}
	}

	protected override void OnBecameInvisible() {
		inScreen = false;
	}

	protected override void OnBecameVisible() {
		inScreen = true;
	}

	protected override void OnTriggerEnter2D(Collider2D collision) {
		if(collision.tag.Equals("Bullet")) {
			Bullet bullet = collision.GetComponent<Bullet>();
			bullet.HitEnemy(this);
		}
		else if(collision.tag.Equals("Ship")) {
			collision.GetComponent<ShipController>().ShipGetHit();
		}
	}

	/// <summary>
	/// Left empty, so the laser cannot be destroyed by damage.
	/// </summary>
	public override void TakeDamage(float damage) {}
}
