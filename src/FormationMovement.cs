/*
 * Four constants: Idle = 0, Swing = 1, Swap = 2 and Circle = 3.
 */
using UnityEngine;

public enum FormationMovement
{
    Idle,
    Swing,
    Swap,
    Circle

}
