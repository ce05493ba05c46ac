/*
 * Serializable struct for one obstacle placement. It holds an id, a name and a local position,
 * optional rotation settings (arms, angle, direction, speed, length) and optional movement
 * settings (direction, offset, looping, speed, delay, auto-destroy).
 */
using UnityEngine;

[System.Serializable]
public struct ObstacleNode
{
    public int nodeId;
    public string obstacleName;
    public Vector3 localPosition;
    public bool isRotate;
    public int armCount;
    public float startAngle;
    public int rotateDirection;
    public float rotateSpeed;
    public float armLength;
    public bool isMoving;
    public Vector2 moveDirection;
    public float offset;
    public bool looping;
    public float moveSpeed;
    public bool autoDestroy;
    public float moveDelay;
}
