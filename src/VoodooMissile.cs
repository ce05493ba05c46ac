using UnityEngine;

/// <summary>
/// Missile that turns toward its target as it flies, until it hits the ship or leaves the screen.
/// </summary>
public class VoodooMissile : VoodooBullet2
{
    private float turnRate = 2f;
    private Transform target;

    public void Shoot(Transform target, Vector3 direction)
    {
        this.target = target;
        this.direction = direction.normalized;
    }

    protected override void Update()
    {
        if (target)
        {
            direction = Vector3.Lerp(direction, (target.position - myTransform.position).normalized, turnRate * Time.deltaTime).normalized;
        }
        Fly();
    }
}
