/*
 * Four constants numbered 0 to 3, with LOGIN first and GACHA last.
 */
using UnityEngine;

public enum ACTION_OUTGAME
{
    LOGIN,
    EVOLVE,
    SHARE,
    GACHA
}
