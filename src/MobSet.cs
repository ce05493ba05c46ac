/*
 * Keeps a named table mapping integer slots to string names and converts it to and from a
 * SimpleJSON node. The JSON form holds the name under "n" and, under "b", an array of [slot, name]
 * pairs, which the JSON constructor reads back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using SimpleJSON;

[Serializable]
public class MobSet
{
    public string setName = String.Empty;
    public Dictionary<int, string> enemyBinds = new Dictionary<int, string>();

    public MobSet()
    {
        this.setName = String.Empty;

        // Slots 0 and 1 share one name, as do 35 to 37; slots such as 7 to 10 get no entry.
        enemyBinds.Add(0, "Worker1");
        enemyBinds.Add(1, "Worker1");
        enemyBinds.Add(2, "Worker2");
        enemyBinds.Add(3, "Worker3");
        enemyBinds.Add(4, "Tanker");
        enemyBinds.Add(5, "Shooter");
        enemyBinds.Add(6, "Diver");
        enemyBinds.Add(11, "MeteorL");
        enemyBinds.Add(12, "MeteorM1");
        enemyBinds.Add(13, "MeteorS1");
        enemyBinds.Add(35, "Stalker");
        enemyBinds.Add(36, "Stalker");
        enemyBinds.Add(37, "Stalker");

    }

    public MobSet( JSONNode jsonNode)
    {
        this.setName = jsonNode["n"].Value;

        var jsonArray = jsonNode["b"].AsArray;
        this.enemyBinds = new Dictionary<int, string>();

        for (var i = 0; i < jsonArray.Count; i++)
        {
            var rowData = jsonArray[i].AsArray;
            // Dictionary.Add throws if the array repeats a slot number.
            this.enemyBinds.Add(rowData[0].AsInt, rowData[1].Value);
        }
    }

    public void Clone( MobSet mobSet)
    {
        this.setName = mobSet.setName;
        // A new dictionary, so later edits to either set leave the other unchanged.
        this.enemyBinds = new Dictionary<int, string>( mobSet.enemyBinds);
    }

    //. Object To Json
    public JSONNode ToJsonNode()
    {
        JSONObject MobSetObject = new JSONObject();

        MobSetObject.Add( "n", this.setName);

        JSONArray jsonEnemyBinds = new JSONArray();

        List<int> slots = new List<int>(enemyBinds.Keys);

        for (var i = 0; i < this.enemyBinds.Count; i++)
        {
            // Each pair is formatted as text, for example [4,"Tanker"], then parsed back into a
            // JSONArray.
            jsonEnemyBinds.Add( JSON.Parse(String.Format("[{0},\"{1}\"]", slots[i], this.enemyBinds[slots[i]])).AsArray);
        }

        MobSetObject.Add( "b", jsonEnemyBinds);

        return MobSetObject;
    }
}
