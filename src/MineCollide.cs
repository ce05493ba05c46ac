/*
 * A child trigger that makes its parent CreepMine explode at once on touching a
 * CollideEnemy-tagged collider.
 */
using UnityEngine;

public class MineCollide : MonoBehaviour
{
	CreepMine mine;

	private void Awake()
	{
		mine = transform.parent.GetComponent<CreepMine>();
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.tag.Equals("CollideEnemy"))
		{
			mine.MineExplode(true);
		}
	}
}
