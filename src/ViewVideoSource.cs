/// <summary>
/// Five constants numbered 0 to 4, with Revive first and Quest last.
/// </summary>
public enum ViewVideoSource
{
    Revive,
    Gacha,
    Bonus,
    SupplyShop,
    Quest
}
