/// <summary>
/// Nine constants numbered 0 to 8, with purchase first and gacha last.
/// </summary>
public enum Earn_crystal
{
    purchase, // in-app purchases
    subscription,
    campaign,
    endless,
    dailygift,
    dailyquest,
    achievement,
    viewads,
    gacha,
}
