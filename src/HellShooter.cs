/*
 * Serializable struct that pairs a UbhBaseShot field with an int named shotCount.
 */
using UnityEngine;

[System.Serializable]
public struct HellShooter
{
    public UbhBaseShot shot;
    public int shotCount;
}
