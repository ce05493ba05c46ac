/*
 * Eight tab constants numbered 0 to 7; TAB_EMPTY is 4 and TAB_LEADERBOARD is 7.
 */
using UnityEngine;

public enum TAB_TYPE
{
    TAB_PLAY,
    TAB_UPGRADE,
    TAB_QUEST,
    TAB_GACHA,
    TAB_EMPTY,
    TAB_SETTING,
    TAB_SHOP,
    TAB_LEADERBOARD,
}
