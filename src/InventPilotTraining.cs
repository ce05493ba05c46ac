/*
 * Asset grouping pilot training entries into six separately serialized lists. Each entry carries a
 * name, a TRANING_TYPE, a level, a required card count, a description, and active and inactive
 * sprites for both the item and its slot.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PilotTraningConfig
{
    public string nameTraining;
    public TRANING_TYPE type;
    public int level;
    public int cardRequire;
    public string descTraining;
    public Sprite spItemActive;
    public Sprite spSlotActive;
    public Sprite spItemDeActive;
    public Sprite spSlotDeActive;
}

[System.Serializable]
public class InventPilotTraining : ScriptableObject
{

    public List<PilotTraningConfig> listGunConfig;
    public List<PilotTraningConfig> listOverLoadConfig;
    public List<PilotTraningConfig> listShieldConfig;
    public List<PilotTraningConfig> listMissileConfig;
    public List<PilotTraningConfig> listWealthConfig;
    public List<PilotTraningConfig> listDronesConfig;
}
