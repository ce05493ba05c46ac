public class EnemyHealth : IHealth
{
    float currentHealth;
    float maxHealth;

    public float CurrentHealth
    {
        get { return currentHealth; }
    }

    public float MaxHealth
    {
        get { return maxHealth; }
    }

    /// <summary>
    /// True only for the hit that empties the health, so a kill is counted once.
    /// </summary>
    public bool TakeDamage(float damage)
    {
        if (currentHealth <= 0)
        {
            return false;
        }
        currentHealth -= damage;
        return currentHealth <= 0;
    }

    public void SetHealth(float health)
    {
        currentHealth = health;
    }

    public void SetMaxHealth(float maxHealth)
    {
        this.maxHealth = maxHealth;
    }
}
