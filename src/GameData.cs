using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static GameData Instance;
    public DataKeeper dataKeeper;
    public QuestKeeper questKeeper;
    public FormulaType formulaType;
    public FormulaType upgradeType;
    public DifficultScaling difficultScaling;
    public JSONArray bossScalings;
    public Dictionary<string, ShipData> ships;
    public Dictionary<DRONE_NAME, DroneData> drones;
    public Dictionary<string, Enemy> enemies;
    public Dictionary<string, Formation> formations;
    public Dictionary<string, Path> paths;
    public Dictionary<string, DropItem> dropItems;

    public void LoadData()
    {
        throw new NotImplementedException();
    }

    public void SaveUserData()
    {
        throw new NotImplementedException();
    }

    public void ClearUserData()
    {
        throw new NotImplementedException();
    }

    public bool NodeHasKey(string key)
    {
        throw new NotImplementedException();
    }

    public JSONNode GetNode(string key)
    {
        throw new NotImplementedException();
    }

    public int GetNodeIntValue(string key, int defaultValue)
    {
        throw new NotImplementedException();
    }

    public float GetNodeFloatValue(string key, float defaultValue)
    {
        throw new NotImplementedException();
    }

    public string GetNodeStringValue(string key, string defaultValue)
    {
        throw new NotImplementedException();
    }

    public void AddValue(string key, int value)
    {
        throw new NotImplementedException();
    }

    public void AddValue(string key, float value)
    {
        throw new NotImplementedException();
    }

    public void AddValue(string key, string value)
    {
        throw new NotImplementedException();
    }
}
