/*
 * Three constants: TAB_SHIP = 0, TAB_DRONE = 1 and TAB_TRAINING_CARD = 2.
 */
using UnityEngine;

public enum TAB_UPGRADE_SWITCH
{
    TAB_SHIP,
    TAB_DRONE,
    TAB_TRAINING_CARD,
}
