/*
 * Two constants, Barrier = 0 and Meteor = 1, in declaration order.
 */
using UnityEngine;

public enum ObstacleType
{
    Barrier,
    Meteor
}
