/*
 * Two constants, NAVI_TIP = 0 and NORMAL = 1, in declaration order.
 */
using UnityEngine;
using UnityEngine.UI;

public enum TOOLTIP_TYPE
{
    NAVI_TIP,
    NORMAL
}
