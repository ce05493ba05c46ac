/*
 * Asset that stores booster settings as one serialized list of BoosterConfig entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventBooster : ScriptableObject
{
    public List<BoosterConfig> listBooster;
}
