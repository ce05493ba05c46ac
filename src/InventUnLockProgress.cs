/*
 * Asset that stores unlock progress as one serialized list of UnlockConfig entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventUnLockProgress : ScriptableObject
{
    public List<UnlockConfig> listUnlockConfig;
}
