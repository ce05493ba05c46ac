/*
 * Internal enum, visible only inside its assembly, with four sides numbered 0 to 3.
 */
using UnityEngine;

internal enum MeteorSide
{
    LEFT,
    RIGHT,
    TOP,
    BOTTOM,
}
