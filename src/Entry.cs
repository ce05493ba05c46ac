/*
 * Holds spawn-entry settings: an entry type, start and spawn positions, a spawn delay, a fly
 * speed, a checkpoint id and a list of timed groups. The parameterless constructor builds one in
 * code. The JSON constructor and ToJsonNode mirror each other over the same short keys, so data
 * round-trips, except that positions keep only x and y and are rounded to three decimals on write.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using SimpleJSON;

public class Entry
{
    public CarrierEntry carrierEntryType;
    public Vector3 startPosition = Vector3.zero;
    /// <summary>
    /// Defaults to one unit up on y when an Entry is built without JSON.
    /// </summary>
    public Vector3 spawnPosition = new Vector3(0f, 1f);
    public EntryLocation spawnLocationEnum;
    public bool useCustomPosition;
    public float spawnDelay;
    public float flySpeed;
    public List<EntryGroup> entryGroups = new List<EntryGroup>();
    public string spawnCheckPointId;
    /// <summary>
    /// In JSON each group is stored by position as [groupDelay, enemySpawnDelay], not as an object
    /// with keys.
    /// </summary>
    public struct EntryGroup
    {
        public float groupDelay;
        public float enemySpawnDelay;
    }
    public Entry()
    {
    }
    public Entry(JSONNode jsonNode)
    {
        carrierEntryType = (CarrierEntry)jsonNode["cet"].AsInt;
        spawnLocationEnum = (EntryLocation)jsonNode["sle"].AsInt;
        
        var startPositionJsonNode = jsonNode["stp"].AsArray;
        // Positions are two-element arrays, so z is always zero after reading: [2.5, -1] becomes
        // (2.5, -1, 0).
        startPosition = new Vector3(startPositionJsonNode[0].AsFloat, startPositionJsonNode[1].AsFloat);
        
        var spawnPositionJsonNode = jsonNode["spp"].AsArray;
        spawnPosition = new Vector3(spawnPositionJsonNode[0].AsFloat, spawnPositionJsonNode[1].AsFloat);
        
        // Only the value 1 means true, matching the 1 or 0 that ToJsonNode writes.
        useCustomPosition = jsonNode["ucp"].AsInt == 1;
        spawnDelay = jsonNode["sd"].AsFloat;
        flySpeed = jsonNode["fs"].AsFloat;

        spawnCheckPointId = jsonNode["sid"].Value;

        var entryGroupsJsonNode = jsonNode["eg"].AsArray;
        for (int i = 0; i < entryGroupsJsonNode.Count; i++)
        {
            var entryGroupJsonNode = entryGroupsJsonNode[i].AsArray;
            EntryGroup entryGroup = new EntryGroup();
            entryGroup.groupDelay = entryGroupJsonNode[0].AsFloat;
            entryGroup.enemySpawnDelay = entryGroupJsonNode[1].AsFloat;

            entryGroups.Add(entryGroup);
        }
    }
    
    public JSONNode ToJsonNode()
    {
        JSONNode jsonNode = new JSONObject();
        jsonNode.Add("cet", (int) carrierEntryType);
        jsonNode.Add("sle", (int) spawnLocationEnum);
        // The invariant culture makes decimals use a dot, since a comma separator would split the
        // text into four numbers when parsed. Each coordinate is rounded to three places, so
        // 1.23456 is stored as 1.235.
        var startPositionJsonNode =  JSON.Parse(string.Format(CultureInfo.InvariantCulture, "[{0},{1}]", Math.Round(startPosition.x, 3), Math.Round(startPosition.y, 3))).AsArray;
        jsonNode.Add("stp", startPositionJsonNode);
        var spawnPositionJsonNode =  JSON.Parse(string.Format(CultureInfo.InvariantCulture, "[{0},{1}]", Math.Round(spawnPosition.x, 3), Math.Round(spawnPosition.y, 3))).AsArray;
        jsonNode.Add("spp", spawnPositionJsonNode);
        jsonNode.Add("ucp", useCustomPosition ? 1 : 0);
        jsonNode.Add("sd", spawnDelay);
        jsonNode.Add("fs", flySpeed);
        
        jsonNode.Add("sid", spawnCheckPointId);
        
        var entryGroupsJsonNode = new JSONArray();
        for (int i = 0; i < entryGroups.Count; i++)
        {
            var entryGroupJsonNode = new JSONArray();
            entryGroupJsonNode.Add(entryGroups[i].groupDelay);
            entryGroupJsonNode.Add(entryGroups[i].enemySpawnDelay);
            entryGroupsJsonNode.Add(entryGroupJsonNode);
        }
        
        jsonNode.Add("eg", entryGroupsJsonNode);
        
        return jsonNode;
    }
}
