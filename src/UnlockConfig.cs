/*
 * Serializable pairing of a level with its list of UNLOCK_PROGRESS values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class UnlockConfig
{
    public int level;
    public List<UNLOCK_PROGRESS> listUnlock;
}
