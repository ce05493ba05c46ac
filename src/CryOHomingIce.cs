using UnityEngine;

/// <summary>
/// Ice shard of the Cryo sub turret: leaves along its setup direction, speeds up by its
/// acceleration and steers toward the enemy nearest to it.
/// </summary>
public class CryOHomingIce : Flare
{
    private float speed;
    private float acceleration;
    private float rotateSpeed = 360f;

    protected override void FixedUpdate()
    {
        Transform target = GameController.Instance.EnemyNearestToObject(myTransform);
        if (target != null)
        {
            direction = FizardMissile.TurnToward(direction, target.position - myTransform.position, rotateSpeed * Time.fixedDeltaTime);
        }
        speed += acceleration * Time.fixedDeltaTime;
        myTransform.position += direction * speed * Time.fixedDeltaTime;
        if (Mathf.Abs(myTransform.position.x) > Static.MaxX + 1f || Mathf.Abs(myTransform.position.y) > Static.MaxY + 1f)
        {
            Pooling.Instance.ReturnFlare(this);
        }
    }

    /// <summary>
    /// pars: direction (Vector3), speed (float), acceleration (float).
    /// </summary>
    public override void Setup(float damage, params object[] pars)
    {
        base.Setup(damage, pars);
        direction = ((Vector3)pars[0]).normalized;
        speed = (float)pars[1];
        acceleration = (float)pars[2];
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Enemy"))
        {
            BaseEnemy enemy = collision.GetComponent<BaseEnemy>();
            if (enemy != null && enemy.inScreen)
            {
                enemy.TakeDamage(damage);
                FlareExplode();
            }
        }
    }
}
