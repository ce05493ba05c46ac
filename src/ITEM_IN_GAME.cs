/*
 * Six constants numbered 0 to 5, with GOLD first and GUN_UPGRADE last.
 */
using UnityEngine;

public enum ITEM_IN_GAME
{
    GOLD,
    SHIELD,
    OVERLOAD,
    MISSILE,
    MAGNET,
    GUN_UPGRADE,
}
