/*
 * Keeps the game's data for every scene. Awake keeps a single instance across scene loads, reads
 * the stored user node, parses every table, and only then creates DataKeeper and QuestKeeper.
 * LoadData rebuilds each lookup from scratch on every call, keyed by each record's name or id, so
 * a later duplicate replaces an earlier one. The getters and AddValue work on the node in memory,
 * and only SaveUserData writes it to PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Persistent singleton: the save (dataKeeper), the game data tables read from Resources/Data/GameData, and a
/// key/value node store kept in the PlayerPrefs key "userdata".
/// </summary>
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

    JSONNode userNode;

    void Awake()
    {
        // A second copy, such as one in a reloaded scene, destroys itself so the first instance
        // and its data are kept.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        string saved = PlayerPrefs.GetString("userdata", string.Empty);
        // When nothing is stored, the node starts as an empty object.
        userNode = saved == string.Empty ? new JSONObject() : JSON.Parse(saved);
        LoadData();
        // The keepers are created only after every table has been loaded.
        dataKeeper = new DataKeeper();
        questKeeper = new QuestKeeper();
    }

    static string Table(string name)
    {
        // A missing table asset throws a NullReferenceException here.
        return Resources.Load<TextAsset>("Data/GameData/" + name).text;
    }

    public void LoadData()
    {
        ships = new Dictionary<string, ShipData>();
        JSONArray array = JSON.Parse(Table("ships")).AsArray;
        for (int i = 0; i < array.Count; i++)
        {
            ShipData ship = new ShipData(array[i]);
            ships[ship.shipId] = ship;
        }
        drones = new Dictionary<DRONE_NAME, DroneData>();
        array = JSON.Parse(Table("drones")).AsArray;
        for (int i = 0; i < array.Count; i++)
        {
            DroneData drone = new DroneData(array[i]);
            drones[drone.droneName] = drone;
        }
        paths = new Dictionary<string, Path>();
        array = JSON.Parse(Table("paths")).AsArray;
        for (int i = 0; i < array.Count; i++)
        {
            Path path = new Path(array[i]);
            paths[path.name] = path;
        }
        enemies = new Dictionary<string, Enemy>();
        foreach (Enemy enemy in JsonUtility.FromJson<List<Enemy>>(Table("enemies"))) enemies[enemy.enemyName] = enemy;
        formations = new Dictionary<string, Formation>();
        foreach (Formation formation in JsonUtility.FromJson<List<Formation>>(Table("formations"))) formations[formation.formationName] = formation;
        dropItems = new Dictionary<string, DropItem>();
        foreach (DropItem dropItem in JsonUtility.FromJson<List<DropItem>>(Table("dropItems"))) dropItems[dropItem.itemName] = dropItem;
        difficultScaling = JsonUtility.FromJson<DifficultScaling>(Table("difficultScaling"));
        bossScalings = JSON.Parse(Table("bossScalings")).AsArray;
    }

    public void SaveUserData()
    {
        dataKeeper.SaveAllData();
        PlayerPrefs.SetString("userdata", userNode.ToString());
        // The save time is stored under lastsavetime alongside the user node.
        PlayerPrefs.SetInt("lastsavetime", Static.CurrentTimeInSecond);
    }

    public void ClearUserData()
    {
        userNode = new JSONObject();
        // The stored key is deleted and the cleared DataKeeper is saved; the new empty node is
        // written only on the next SaveUserData.
        PlayerPrefs.DeleteKey("userdata");
        dataKeeper.ClearData();
        dataKeeper.SaveAllData();
    }

    public bool NodeHasKey(string key)
    {
        return userNode.NodeHasKey(key);
    }

    public JSONNode GetNode(string key)
    {
        // A missing key gives null here and the caller's default in the typed getters.
        return userNode.NodeHasKey(key) ? userNode[key] : null;
    }

    public int GetNodeIntValue(string key, int defaultValue)
    {
        return userNode.NodeHasKey(key) ? userNode[key].AsInt : defaultValue;
    }

    public float GetNodeFloatValue(string key, float defaultValue)
    {
        return userNode.NodeHasKey(key) ? userNode[key].AsFloat : defaultValue;
    }

    public string GetNodeStringValue(string key, string defaultValue)
    {
        return userNode.NodeHasKey(key) ? userNode[key].Value : defaultValue;
    }

    public void AddValue(string key, int value)
    {
        // An existing key is overwritten.
        userNode[key] = value;
    }

    public void AddValue(string key, float value)
    {
        userNode[key] = value;
    }

    public void AddValue(string key, string value)
    {
        userNode[key] = value;
    }
}
