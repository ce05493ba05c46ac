/*
 * Moves the enemy sideways toward the ship's x, at most 3 units per second, for 3 seconds after
 * Action, then reports the end of the action.
 */
using UnityEngine;

/// <summary>
/// Follows the ship's x for a few seconds.
/// </summary>
public class Stalk : EnemyBehavior
{
    private float stalkTime;
    private float stalkSpeed = 3f;

    public override bool isFree()
    {
        return stalkTime <= 0;
    }

    public override void Action(params object[] args)
    {
        stalkTime = 3f;
        baseEnemy.Action(ActionType.Stalk);
    }

    void Update()
    {
        if (stalkTime > 0)
        {
            stalkTime -= Time.deltaTime;
            Vector3 pos = baseEnemy.myTransform.position;
            // Clamping the step makes the enemy stop at the ship's x instead of overshooting; at
            // 60 fps each step is at most 0.05.
            pos.x += Mathf.Clamp(GameController.Instance.ShipTransform.position.x - pos.x, -stalkSpeed * Time.deltaTime, stalkSpeed * Time.deltaTime);
            baseEnemy.myTransform.position = pos;
            if (stalkTime <= 0)
            {
                baseEnemy.ActionEnd(ActionType.Stalk);
            }
        }
    }
}
