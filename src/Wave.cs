/*
 * Holds one wave definition (its type, name, formation name and enemy sets) and converts it to and
 * from SimpleJSON nodes with the short keys wt, wn, fn, enemyset, ud and e. Reading accepts either
 * a list of sets or one flat set. Writing always produces the list form, so a written node reads
 * back through the list branch.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;

public class Wave
{
    public WaveType waveType;
    public string formationName = string.Empty;
    public string waveName = string.Empty;
    public List<EnemySet> enemySets = new List<EnemySet>();

    public Wave()
	{}

    public Wave(JSONNode jsonNode)
    {
        // A missing wt reads as 0 through AsInt, so it maps to the enum's zero value.
        waveType = (WaveType)jsonNode["wt"].AsInt;
        waveName = jsonNode["wn"].Value;
        formationName = jsonNode["fn"].Value;
        enemySets = new List<EnemySet>();
        // SimpleJSON reports an absent key as equal to null, so nodes without enemyset fall to the
        // flat layout and yield exactly one set.
        if (jsonNode["enemyset"]  != null)
        {            
            for (int j = 0; j < jsonNode["enemyset"].AsArray.Count; j++)
            {
                JSONNode set = jsonNode["enemyset"].AsArray[j];
                var enemyset = new EnemySet();
                enemyset.useDifficultScaling = set["ud"].AsInt == 1;
                enemyset.enemies = new Dictionary<string, string>();
                
                for (int i = 0; i < set["e"].AsArray.Count; i++)
                {
                    // Dictionary.Add throws if the same first element appears twice within one
                    // set.
                    enemyset.enemies.Add(set["e"].AsArray[i].AsArray[0].Value,set["e"].AsArray[i].AsArray[1].Value);
                }
                enemySets.Add(enemyset);
            }
        }
        else
        {
            var enemyset = new EnemySet();
            enemyset.useDifficultScaling = jsonNode["ud"].AsInt == 1;
            enemyset.enemies = new Dictionary<string, string>();

            for (int i = 0; i < jsonNode["e"].AsArray.Count; i++)
            {
                enemyset.enemies.Add(jsonNode["e"].AsArray[i].AsArray[0].Value, jsonNode["e"].AsArray[i].AsArray[1].Value);
            }
            enemySets.Add(enemyset);
        }        
    }
    
    public JSONNode ToJsonNode()
    {
        var node = new JSONObject();

        node.Add("wt", (int)waveType);
        node.Add("wn", waveName);
        node.Add("fn", formationName);
        var sets = new JSONArray();
        for (var j = 0; j < this.enemySets.Count; j++)
        {
            var enemyset = this.enemySets[j];
            var set = new JSONObject();
            set.Add("ud",enemyset.useDifficultScaling ? 1 : 0);

            var enemies = new JSONArray();
            var keys = new List<String>(enemyset.enemies.Keys);

            for (int i = 0; i < keys.Count; i++)
            {
                // Each pair is rebuilt as a two-element string array; for example, key a with
                // value b gives ["a","b"].
                enemies.Add(JSON.Parse($"[\"{keys[i]}\",\"{enemyset.enemies[keys[i]]}\"]"));
            }
            set.Add("e",enemies);
            sets.Add(set);
        }                
        node.Add("enemyset", sets);
        return node;
    }
}
