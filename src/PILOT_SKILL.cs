/*
 * Five constants, from GUNNERY = 0 through MAGNET = 4, in declaration order.
 */
using UnityEngine;

public enum PILOT_SKILL
{
    GUNNERY,
    MISSILE,
    OVERLOAD,
    SHIELD,
    MAGNET,
}
