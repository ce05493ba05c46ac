/// <summary>
/// A health contract: current and maximum values, setters for both, and TakeDamage returning a
/// bool.
/// </summary>
public interface IHealth
{
    float CurrentHealth { get; }
    float MaxHealth { get; }
    bool TakeDamage(float damage);
    void SetHealth(float health);
    void SetMaxHealth(float maxHealth);
}
