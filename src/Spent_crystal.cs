/// <summary>
/// Eight constants numbered 0 to 7, with revive_x1 first and supplyshop_buy_training_card last.
/// </summary>
public enum Spent_crystal
{
    revive_x1,
    revive_x2,
    revive_x4,
    gacha_x1,
    gacha_x5,
    supplyshop_buy_gold,
    supplyshop_buy_shippart,
    supplyshop_buy_training_card
}
