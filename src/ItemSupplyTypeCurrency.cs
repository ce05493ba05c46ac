/*
 * Three constants: Gold = 0, Crystal = 1 and GoldAds = 2, in declaration order.
 */
using UnityEngine;

public enum ItemSupplyTypeCurrency
{
    Gold,
    Crystal,
    GoldAds
}
