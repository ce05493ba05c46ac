/*
 * Three constants: OVERLAY_NAVIGATOR = 0, BELOW_NAVIGATOR = 1 and POPUP = 2.
 */
using UnityEngine;

public enum LAYER_TYPE
{
    OVERLAY_NAVIGATOR,
    BELOW_NAVIGATOR,
    POPUP
}
