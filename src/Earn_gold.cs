/// <summary>
/// Twelve constants numbered 0 to 11; dailygift is 5 here but 4 in Earn_crystal, because of bonus.
/// </summary>
public enum Earn_gold
{
    purchase,
    subscription,
    campaign,
    endless,
    bonus,
    dailygift,
    dailyquest,
    achievement,
    viewads,
    supplyshop,
    gacha,
    supplyshop_ads
}
