/*
 * Four constants, from COMMON = 0 through OTHER = 3, in declaration order.
 */
using UnityEngine;

public enum ITEM_TYPE
{
    COMMON,
    RARE,
    EPIC,
    OTHER
}
