/*
 * Four constants; the first three have the same names and values as ITEM_TYPE, and FOCUS is 3.
 */
using UnityEngine;

public enum ITEM_TYPE_PERCENT
{
    COMMON,
    RARE,
    EPIC,
    FOCUS
}
