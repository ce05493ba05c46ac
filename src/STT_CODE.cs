/*
 * Status codes with explicit values: OK = 0, ERROR = 1, and the gift-code failures set to -1, -2
 * and -3.
 */
using UnityEngine;

public enum STT_CODE
{
    OK = 0,
    ERROR = 1,
    GIFTCODE_INVALID = -1,
    GIFTCODE_UNAVAILABLE = -2,
    GIFTCODE_USED = -3,
}
