/// <summary>
/// Five constants, from upgrade = 0 through supplyshop_free_revive = 4.
/// </summary>
public enum Spent_gold
{
    upgrade,
    booster,
    supplyshop_boosters,
    supplyshop_classic_box,
    supplyshop_free_revive
}
