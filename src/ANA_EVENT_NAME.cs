/// <summary>
/// Lists 44 lowercase event constants, numbered 0 to 43 in declaration order. The blank lines only
/// group them and do not reset the numbering, so upgrade_ship is 11 and daily_gift_exit is 43.
/// ToString returns the exact lowercase name.
/// </summary>
public enum ANA_EVENT_NAME
{
    splash,
    start_session,
    end_session,
    tutorial_start,
    tutorial_step,
    tutorial_complete,
    level_start,
    level_end,
    upgrade_enter,
    view_ship,
    view_index,

    upgrade_ship,
    test_ship,
    unlock_ship,
    evolve_ship,
    pilot_train_enter,

    pilot_train_upgrade,
    pilot_train_unlock,
    pilot_train_exit,
    upgrade_exit,
    map_enter,

    map_exit,
    shop_enter,
    custom_in_app_purchase,
    custom_in_app_select,
    app_remove,

    shop_exit,
    home_enter,
    home_exit,
    endless_enter,
    endless_play,

    endless_end,
    gold_earned,
    gold_spent,
    gem_earned,
    gem_spent,

    quest_enter,
    quest_claimed,
    quest_exit,
    gacha_enter,
    gacha_exit,

    setting_exit,
    profile_exit,
    daily_gift_exit,
}
