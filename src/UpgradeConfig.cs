/*
 * Copies ship and pilot-skill settings out of an InventoryUpgradeConfig into two dictionaries
 * keyed by array index, then serves ids, sprites, costs and damage percentages from them. Ids are
 * the indexes of listUpgradeConfig and listTraining. Lookups by name or piece item scan the
 * entries and return -1 or null when nothing matches. Most sprite getters index the dictionaries
 * directly and throw on an unknown id, while GetShipConfig, GetSkillConfig and GetTrainingUpgrade
 * return null instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeConfig {
    // 1_thông tin ship
	private Dictionary<int, UpgradeShip> _listUpgrade;
    // 2_thông tin upgrade
    private Dictionary<int, UpgradeTraining> _listTraining;
  
    private InventoryUpgradeConfig inventUpgrade;
    public UpgradeConfig(InventoryUpgradeConfig dataConfig) {
        inventUpgrade = dataConfig;
        _listUpgrade = new Dictionary<int, UpgradeShip>();
        _listTraining = new Dictionary<int, UpgradeTraining>();
        LoadConfigFromScripAble(dataConfig);
    }

    void LoadConfigFromScripAble(InventoryUpgradeConfig listConfig)
    {
        // Each entry is copied field by field into a new object whose id is its array index. List
        // and sprite fields still refer to the same objects as the source.
        for (int i = 0; i < listConfig.listUpgradeConfig.Length; i++)
        {
            UpgradeShip info = listConfig.listUpgradeConfig[i];
            UpgradeShip newConfig = new UpgradeShip();
            newConfig.nameShip = info.nameShip;
            newConfig.base_power = info.base_power;
            newConfig.max_level = info.max_level;
            newConfig.max_evolve = info.max_evolve;
            newConfig.num_peice_to_unlock = info.num_peice_to_unlock;
            newConfig.num_peice_to_evole = info.num_peice_to_evole;
            newConfig.listSpriteEvolve = info.listSpriteEvolve;
            newConfig.spriteDefault = info.spriteDefault;
            newConfig.spritePreShow = info.spritePreShow;
            newConfig.spriteSelected = info.spriteSelected;
            newConfig.itemNamePieceForUpgrade = info.itemNamePieceForUpgrade;
            newConfig.id = i;
            _listUpgrade.Add(i, newConfig);
        }
        for (int i = 0; i < listConfig.listTraining.Length; i++)
        {
            UpgradeTraining training = listConfig.listTraining[i];
            UpgradeTraining newConfig = new UpgradeTraining();
            newConfig.nameSkill = training.nameSkill;
            newConfig.num_upgrade = training.num_upgrade;
            newConfig.max_upgrade = training.max_upgrade;
            newConfig.num_card_to_upgrade = training.num_card_to_upgrade;
            newConfig.level = training.level;
            newConfig.max_level = training.max_level;
            newConfig.base_power = training.base_power;
            newConfig.base_gold_to_up_level = training.base_gold_to_up_level;
            newConfig.spriteDefault = training.spriteDefault;
            newConfig.listSpriteUpGrade = training.listSpriteUpGrade;
            newConfig.num_card_to_unlock = training.num_card_to_unlock;
            newConfig.base_percent_damage_inc_after_upgrade = training.base_percent_damage_inc_after_upgrade;
            newConfig.description = training.description; 
            newConfig.itemNameForUpgrade = training.itemNameForUpgrade;
            newConfig.id = i;
            _listTraining.Add(i, newConfig);
        }
    }
    // số lượng con tàu bao nhiêu
    public int GetSumShip() {
		return _listUpgrade.Count;
	}

    public float GetInforGoldToUpLevelSkill(int level,int idSkill)
    {
        // The cost is base_gold_to_up_level alone, whatever level is passed.
        return _listTraining[idSkill].base_gold_to_up_level;
    }

    // lấy id con tàu
    
	public int GetIdShipFromName(SHIP_NAME shipName) {
		// Linear scan in which the first entry with a matching name wins.
		foreach (var item in _listUpgrade) {
			if (item.Value.nameShip == shipName) {
				return item.Value.id;
			}
		}
		return -1;
	}
    // lấy id của skill
    public int GetIdSkillFromName(PILOT_SKILL skillName)
    {
        foreach (var item in _listTraining)
        {
            if (item.Value.nameSkill == skillName)
            {
                return item.Value.id;
            }
        }
        return -1;
    }
    // hàm lấy ra số lượng cần nâng cấp item để upgrade tàu
    public int GetSumCardToUpGradeSkill(int idSkill, int numUpgrade)
    {
        // The count is num_card_to_upgrade alone; numUpgrade does not change it.
        return _listTraining[idSkill].num_card_to_upgrade;
    }
    // lấy thông tin con tàu => sử dụng cho kỹ năng dùng chung với tàu
    public UpgradeShip GetShipConfig(int shipId)
    {
        if (_listUpgrade.ContainsKey(shipId))
        {
            return _listUpgrade[shipId];
        }
        return null;
    }
    // lấy con tàu nâng cấp theo mảnh của tàu
    public UpgradeShip GetShipConfigFromPieceName(ITEM_NAME pieceShip)
    {
        foreach (var data in _listUpgrade)
        {
            if (data.Value.itemNamePieceForUpgrade == pieceShip)
            {
                return data.Value;
            }
        }
        return null;
    }    
    // lấy thông tin con kỹ năng của các con tàu
    public UpgradeTraining GetSkillConfig(int idSkill)
    {
        if (_listTraining.ContainsKey(idSkill))
        {
            return _listTraining[idSkill];
        }
        return null;
    }
    //lấy kỹ năng theo mảnh kỹ năng
    public UpgradeTraining GetSKillConfigFromPieceName(ITEM_NAME pieceShip)
    {
        foreach (var data in _listTraining)
        {
            if (data.Value.itemNameForUpgrade == pieceShip)
            {
                return data.Value;
            }
        }
        return null;
    }
    // lấy thông kỹ năng đồng hành của tàu
    public UpgradeTraining GetTrainingUpgrade(int idTraining)
    {
        if (_listTraining.ContainsKey(idTraining))
        {
            return _listTraining[idTraining];
        }
        return null;
    }
    // hàm lấy ảnh nền thăng cấp
    public Sprite GetSpriteBackForEvole(int numEvole)
    {
        // Clamps the index into the background list. With three backgrounds, -1 becomes 0 and 5
        // becomes 2.
        if (numEvole < 0)
        {
            numEvole = 0;
        }
        if (numEvole > inventUpgrade.listBackGroundNumerEvole.Count - 1)
        {
            numEvole = inventUpgrade.listBackGroundNumerEvole.Count - 1;
        }
        return inventUpgrade.listBackGroundNumerEvole[numEvole];
    }
    // hàm lấy hình ảnh theo cấp sao
    public Sprite GetSpriteEvoleShip(int idShip, int numerEvole)
    {
        // Star levels past the end of listSpriteEvolve fall back to the default sprite.
        if (numerEvole >= _listUpgrade[idShip].listSpriteEvolve.Count)
        {
            return _listUpgrade[idShip].spriteDefault;
        }
        return _listUpgrade[idShip].listSpriteEvolve[numerEvole];
    }
    // lấy ảnh avatar
    public Sprite GetImgPilot(int idShip)
    {
        // Reads from the source array, because the copied UpgradeShip does not carry spPilot.
        return inventUpgrade.listUpgradeConfig[idShip].spPilot;
    }
    // hàm lấy sprite của skill theo cấp nâng cấp
    public Sprite GetSpriteUpgradeSkill(int idSkill, int numerEvole)
    {
        // Level 0 gives the default sprite, and level n uses listSpriteUpGrade[n-1], so that list
        // holds one sprite per upgrade step.
        if (numerEvole == 0)
        {
            return _listTraining[idSkill].spriteDefault;
        }
        numerEvole--;
        return _listTraining[idSkill].listSpriteUpGrade[numerEvole];
    }
    public Sprite GetSpriteDefaultShip(int idShip)
    {
        return _listUpgrade[idShip].spriteDefault;
    }
    // hàm lấy background ship theo số huyền thoại
    public  Sprite GetBackgoundShipRarity(int shipId)
    {
        int numEvole = 0;
        // Rarity maps to background index 0, 1 or 2, with any other rarity using 0.
        // GetSpriteBackForEvole also clamps the index.
        switch (Static.GetRarityShipById(shipId))
        {
            case SHIP_RARITY.COMMON:
                numEvole = 0;
                break;
            case SHIP_RARITY.RARE:
                numEvole = 1;
                break;
            case SHIP_RARITY.EPIC:
                numEvole = 2;
                break;
            default:
                numEvole = 0;
                break;
        }
        return GetSpriteBackForEvole(numEvole);
    }
    public Sprite GetSpritePreShow(int idShip)
    {
        return _listUpgrade[idShip].spritePreShow;
    }
    public Sprite GetSpriteShipSelected(int idShip)
    {
        return _listUpgrade[idShip].spriteSelected;
    }
    public Sprite GetSpriteDefaultSkill(int idSkill)
    {
        return _listTraining[idSkill].spriteDefault;
    }
    public int GetSumSkill()
    {
        return inventUpgrade.listTraining.Length;
    }
    public float GetPercentDamageAfterUpLevel()
    {
        return 0;
    }
    public float GetPercentDamageAfterEvolve()
    {
        return 0;
    }
    public float GetPercentDamageSkillAfterUpgrade(int idSkill, int num_upgrade, int level)
    {
        // Levels below 1 count as 1. The result is base percent × upgrades × level, rounded: base
        // 1.3 with 2 upgrades at level 3 gives 7.8, which rounds to 8.
        if(level <= 0)
        {
            level = 1;
        }
        float percetDamInc = _listTraining[idSkill].base_percent_damage_inc_after_upgrade;
        percetDamInc *= num_upgrade;
        return Mathf.Round(percetDamInc * level);
    }
    /// <summary>
    /// Returns the live dictionaries, so any change a caller makes is seen by every getter here.
    /// </summary>
    public Dictionary<int, UpgradeShip> dicShipConfig
    {
        get { return _listUpgrade; }
    }    
    public Dictionary<int, UpgradeTraining> dicTrainConfig 
    {
        get { return _listTraining; } 
    }
}
