/*
 * Serializable record pairing a behaviour script with a percento value and wave type.
 */
using UnityEngine;
using DG.Tweening;
using SimpleJSON;

[System.Serializable]
public class RandomBehavior
{
    public BehaviorScript behaviorScript;
    public int percento;
    public WaveType waveType;
}
