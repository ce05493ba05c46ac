/*
 * Four attack constants numbered 0 to 3, starting with LEFT_HAND_ATTACK = 0.
 */
using UnityEngine;

public enum GOLEM_ATTACK_TYPE
{
    LEFT_HAND_ATTACK,
    RIGHT_HAND_ATTACK,
    CLAP_ATTACK,
    MIDDLE_ATTACK
}
