/*
 * Twenty constants numbered 0 to 19 in declaration order, from map = 0 to nav_play = 19; inserting
 * a member shifts every later value.
 */
using UnityEngine;

public enum DirectPoint
{
    map,
    previous_level,
    replay,
    home_ship,
    popup,
    home,
    endlevel,
    popup_sale,
    popup_special_offer,
    splash,
    backfrom_map,
    shop,
    upgrade,
    defeat_popup,
    endless,
    nav_gacha,
    nav_quest,
    nav_shop,
    nav_upgrade,
    nav_play
}
