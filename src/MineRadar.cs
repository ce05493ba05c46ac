/*
 * A proximity sensor for a CreepMine: when the ship is inside its circle trigger, it starts the
 * mine's delayed explosion and turns itself off.
 */
using UnityEngine;


public class MineRadar : MonoBehaviour
{
    [SerializeField] CircleCollider2D circleCollider;
    [SerializeField] CreepMine creepMine;

    public void EnableCollider()
    {
        this.circleCollider.enabled = true;
    }

    public void DisableCollider()
    {
        this.circleCollider.enabled = false;
    }


    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag.Equals("Ship"))
        {
            this.creepMine.TriggerMine();
            // Turning off stops repeat TriggerMine calls on each physics step; CreepMine
            // re-enables it on Init.
            this.circleCollider.enabled = false;
        }
    }
}
