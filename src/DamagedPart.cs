/*
 * Serializable struct that pairs a parent Transform with a list of GameObjects.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public struct DamagedPart
{
    public Transform damagedParent;
    public List<GameObject> damaged;
}
