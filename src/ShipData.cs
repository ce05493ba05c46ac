/*
 * Serializable ship definition that loads from and saves to a JSON object with short keys. The
 * JSON constructor fills four ShipBaseDamage entries, the three upgrade flags and the rarity
 * modifier, and uses defaults when "sd" or "rm" is null. ToJsonNode writes every field back under
 * the same keys, so a ship loaded without "sd" or "rm" is saved with four default damage entries
 * and a rarity modifier of 1.
 */
using SimpleJSON;

[System.Serializable]
public class ShipData
{
    public string shipId;
    public string shipName;
    public ShipBaseDamage[] shipBaseDamages;
    public bool mainGunUpDamage;
    public bool turretGunUpDamage;
    public bool subTurretGunUpDamage;
    public float rarityMod;

    public ShipData()
    {

    }

    public ShipData(JSONNode jsonNode)
    {
        shipId = jsonNode["id"].Value;
        shipName = jsonNode["sn"].Value;
        // Exactly four damage entries are kept, and the loop below reads indices 0 to 3 of "sd"
        // whatever that array's length is.
        shipBaseDamages = new ShipBaseDamage[4];
        if (jsonNode["sd"] != null)
        {
            JSONArray shipData = jsonNode["sd"].AsArray;
            for (int i = 0; i < shipBaseDamages.Length; i++)
            {
                JSONNode shipDataChild = shipData[i];
                ShipBaseDamage shipBaseDamage = new ShipBaseDamage();
                shipBaseDamage.cannonBaseDamage = shipDataChild["cbd"].AsFloat;
                shipBaseDamage.turretBaseDamage = shipDataChild["tbd"].AsFloat;
                shipBaseDamage.subTurretBaseDamage = shipDataChild["stbd"].AsFloat;
                shipBaseDamage.cannonAttackSpeed = shipDataChild["cas"].AsFloat;
                shipBaseDamage.turretAttackSpeed = shipDataChild["tas"].AsFloat;
                shipBaseDamage.subTurretAttackSpeed = shipDataChild["stas"].AsFloat;
                shipBaseDamages[i] = shipBaseDamage;
            }
        }
        else
        {
            // Without "sd" every slot still gets an object, so ToJsonNode never dereferences a
            // null entry.
            shipBaseDamages[0] = new ShipBaseDamage();
            shipBaseDamages[1] = new ShipBaseDamage();
            shipBaseDamages[2] = new ShipBaseDamage();
            shipBaseDamages[3] = new ShipBaseDamage();
        }
        mainGunUpDamage = jsonNode["mup"].AsBool;
        turretGunUpDamage = jsonNode["tup"].AsBool;
        subTurretGunUpDamage = jsonNode["stup"].AsBool;
        // A null "rm" yields 1f, and any value that is present, including 0, is used as given.
        rarityMod = jsonNode["rm"] == null ? 1f : jsonNode["rm"].AsFloat;
    }

    public JSONNode ToJsonNode(bool editorSave)
    {
        JSONNode jSONNode = new JSONObject();
        jSONNode.Add("id", shipId);
        jSONNode.Add("sn", shipName);
        JSONArray shipData = new JSONArray();
        // Writes one object per array entry, so the saved "sd" length follows
        // shipBaseDamages.Length, which the JSON constructor fixes at four.
        for (int i = 0; i < shipBaseDamages.Length; i++)
        {
            JSONNode shipDataChild = new JSONObject();
            shipDataChild.Add("cbd", shipBaseDamages[i].cannonBaseDamage);
            shipDataChild.Add("tbd", shipBaseDamages[i].turretBaseDamage);
            shipDataChild.Add("stbd", shipBaseDamages[i].subTurretBaseDamage);
            shipDataChild.Add("cas", shipBaseDamages[i].cannonAttackSpeed);
            shipDataChild.Add("tas", shipBaseDamages[i].turretAttackSpeed);
            shipDataChild.Add("stas", shipBaseDamages[i].subTurretAttackSpeed);
            shipData.Add(shipDataChild);
        }
        jSONNode.Add("sd", shipData);
        jSONNode.Add("mup", mainGunUpDamage);
        jSONNode.Add("tup", turretGunUpDamage);
        jSONNode.Add("stup", subTurretGunUpDamage);
        jSONNode.Add("rm", rarityMod);
        return jSONNode;
    }
}
