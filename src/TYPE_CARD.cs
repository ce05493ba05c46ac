/*
 * Three constants: SHIP_PEICE = 0, TRAINING_CARD = 1 and OTHER = 2.
 */
using UnityEngine;

public enum TYPE_CARD
{
    SHIP_PEICE,
    TRAINING_CARD,
    OTHER
}
