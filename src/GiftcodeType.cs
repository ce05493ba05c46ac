/*
 * Three constants: ONE_TIME = 0, MULTI_TIME = 1 and LIMIT_AMOUNT = 2.
 */
using UnityEngine;

public enum GiftcodeType
{
    ONE_TIME,
    MULTI_TIME,
    LIMIT_AMOUNT
}
