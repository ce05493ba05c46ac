/*
 * Asset holding upgrade settings for ships and pilot training skills, plus sprites for the
 * evolve-number backgrounds. Ship entries store the piece item used to upgrade, base power, level
 * and evolve caps, piece counts and sprites. Training entries store the skill, card and upgrade
 * counts, the level range, power, a base gold cost and a damage increase percent. The constructor
 * seeds five ships and five skills with default values.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UpgradeShip
{
   [HideInInspector] public int id;
    public SHIP_NAME nameShip;
    public ITEM_NAME itemNamePieceForUpgrade;
    public int base_power=1000;
    public int max_level=10;
    public int num_peice_to_unlock=10;
    public int num_peice_to_evole = 10;
    public int max_evolve=3;
    public Sprite spriteDefault;
    public Sprite spritePreShow;
    public Sprite spriteSelected;
    public List<Sprite> listSpriteEvolve;
    public Sprite spPilot;
}

[System.Serializable]
public class UpgradeTraining
{
  [HideInInspector]  public int id;
    public PILOT_SKILL nameSkill;
    public ITEM_NAME itemNameForUpgrade;
    public int num_upgrade;
    public int max_upgrade;
    public int num_card_to_unlock;
    public int num_card_to_upgrade;
    public int level;
    public int max_level;
    public float base_power;
    public Sprite spriteDefault;
    public List<Sprite> listSpriteUpGrade;

    public string description = string.Empty;
    public float base_gold_to_up_level = 10000;
    public float base_percent_damage_inc_after_upgrade = 5;

}
/// <summary>
/// Stage labels for training upgrades, kept as static string fields rather than constants.
/// </summary>
public struct STRING_TRAING_UPGRADE
{
    public static string UNLOCK = "UnLock";
    public static string UPGRADE_BRONZE = "Bronze";
    public static string UPGRADE_SILVER = "Silver";
    public static string UPGRADE_GOLD = "Gold";
}
public class InventoryUpgradeConfig : ScriptableObject {

    public UpgradeShip[] listUpgradeConfig;
    public List<Sprite> listBackGroundNumerEvole;
    public UpgradeTraining[] listTraining;

    /// <summary>
    /// Seeds default entries for a newly constructed asset; Unity's serialized asset data replaces
    /// these fields when an existing asset is loaded.
    /// </summary>
    public InventoryUpgradeConfig():base()
    {
        listUpgradeConfig = new UpgradeShip[5];
        for (int id = 0; id < listUpgradeConfig.Length; id++)
        {
            var upgradeCfg = new UpgradeShip();
            
            // Base power grows by 100 per slot from the field default of 1000, so ids 0 to 4 get
            // 1000, 1100, 1200, 1300 and 1400.
            upgradeCfg.base_power = upgradeCfg.base_power + (id * 100);
            upgradeCfg.num_peice_to_unlock = 10;
            listUpgradeConfig[id] = upgradeCfg;
        }

        listTraining = new UpgradeTraining[5];
        for(int id=0;id<listTraining.Length;id++)
        {
            var pltSkill = new UpgradeTraining();
            // Slots 0 to 4 map in order to GUNNERY, MISSILE, OVERLOAD, SHIELD and MAGNET.
            switch (id)
            {
                case 0:
                    pltSkill.nameSkill = PILOT_SKILL.GUNNERY;
                    break;
                case 1:
                    pltSkill.nameSkill = PILOT_SKILL.MISSILE;
                    break;
                case 2:
                    pltSkill.nameSkill = PILOT_SKILL.OVERLOAD;
                    break;
                case 3:
                    pltSkill.nameSkill = PILOT_SKILL.SHIELD;
                    break;
                case 4:
                    pltSkill.nameSkill = PILOT_SKILL.MAGNET;
                    break;
                default:
                    pltSkill.nameSkill = PILOT_SKILL.GUNNERY;
                    break;
            }
            // Every skill starts at level 0 of 10, with 0 of 2 upgrades, zero base power, and 10
            // cards needed to unlock or to upgrade.
            pltSkill.num_upgrade = 0;
            pltSkill.max_upgrade = 2;
            pltSkill.num_card_to_upgrade = 10;
            pltSkill.level = 0;
            pltSkill.max_level=10;
            pltSkill.base_power = 0;
            pltSkill.num_card_to_unlock = 10;

            pltSkill.base_gold_to_up_level = 10000;

            listTraining[id] = pltSkill;
        }

    }

}
