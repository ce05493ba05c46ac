/// <summary>
/// Damage goes through the mini-boss behaviour, which runs the phases and the death.
/// </summary>
public class MiniBoss : BaseEnemy
{
    public override void StartSelfBehavior()
    {
        MobBehavior behavior = GetComponent<MobBehavior>();
        behavior.SpawnBoss();
        behavior.StartBehavior();
    }

    public override void TakeDamage(float damage)
    {
        MobBehavior behavior = GetComponent<MobBehavior>();
        if (!behavior.Dead)
        {
            HitFlash();
            behavior.TakeDamage(damage);
        }
    }
}
