/*
 * Two constants, REWARD = 0 and COLLECT = 1, in declaration order.
 */
using UnityEngine;

public enum GOLD_REWARD
{
    REWARD,
    COLLECT
}
