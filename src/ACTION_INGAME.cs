/*
 * Two constants: KILL_ENEMY = 0 and PASS_LEVEL = 1, numbered in declaration order.
 */
using UnityEngine;

public enum ACTION_INGAME
{
    KILL_ENEMY,
    PASS_LEVEL
}
