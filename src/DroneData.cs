/*
 * Holds a drone's name, four base-damage entries and a rarity modifier, and converts them to and
 * from a compact JSON object. The JSON constructor and ToJsonNode use the same short keys (dn, dd
 * with mbd/sbd/as, rm), so a node written by one can be read back by the other.
 */
using System;
using SimpleJSON;

[Serializable]
public class DroneData
{
    public DRONE_NAME droneName;
    public DroneBaseDamage[] droneBaseDamages;
    public float rarityMod;
    
    public DroneData(){}
    public DroneData(JSONNode jsonNode)
    {
        droneName = (DRONE_NAME)jsonNode["dn"].AsInt;

        // The array is always four long, and the loop below reads damages[0] to damages[3]
        // whatever the stored array holds.
        droneBaseDamages = new DroneBaseDamage[4];
        if (jsonNode["dd"] != null)
        {
            var damages = jsonNode["dd"].AsArray;
            for (int i = 0; i < droneBaseDamages.Length; i++)
            {
                DroneBaseDamage droneBaseDamage = new DroneBaseDamage();
                var damage = damages[i];
                droneBaseDamage.mainBaseDamage = damage["mbd"].AsFloat;
                droneBaseDamage.secondaryBaseDamage = damage["sbd"].AsFloat;
                droneBaseDamage.attackSpeed = damage["as"].AsFloat;
                droneBaseDamages[i] = droneBaseDamage;
            }
        }
        else
        {
            // With no dd key, all four slots still get default entries, so ToJsonNode and other
            // readers never meet a null element.
            droneBaseDamages[0] = new DroneBaseDamage();
            droneBaseDamages[1] = new DroneBaseDamage();
            droneBaseDamages[2] = new DroneBaseDamage();
            droneBaseDamages[3] = new DroneBaseDamage();
        }

        // A missing rm gives a modifier of 1, while a stored 0.5 is kept as 0.5.
        rarityMod = jsonNode["rm"] == null ? 1f : jsonNode["rm"].AsFloat;
    }
    public JSONNode ToJsonNode()
    {
        JSONNode jsonNode = new JSONObject();
        jsonNode.Add("dn", (int)droneName);

        var damages = new JSONArray();
        for (int i = 0; i < droneBaseDamages.Length; i++)
        {
            var damage = new JSONObject();
            damage.Add("mbd", droneBaseDamages[i].mainBaseDamage);
            damage.Add("sbd", droneBaseDamages[i].secondaryBaseDamage);
            damage.Add("as", droneBaseDamages[i].attackSpeed);
            damages.Add(damage);
        }

        jsonNode.Add("dd", damages);
        jsonNode.Add("rm", rarityMod);
        return jsonNode;
    }
}
