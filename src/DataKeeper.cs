/*
 * Keeps the player's save state in seven in-memory sections: currency and items, ships and drones,
 * level progress, purchases, tracking timers, pilot training and difficulty scores. Each section
 * is stored as JSON under its own PlayerPrefs key, "00" through "06". On construction it loads
 * every section and falls back from PlayerPrefs to encrypted files in two folders. When data is
 * missing or fails to parse it builds a fresh default section, and then it writes everything back.
 * Many mutators re-serialize their section right away through a Save...1 method; others leave the
 * write to a later SaveAllData or section save. Accessors other than the fail-score ones
 * dereference their section without null checks, so sections must exist before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// This class itself reaches GameData.Instance.dataKeeper in a few places rather than using this.
/// Those paths act on the global instance even when called on another DataKeeper.
/// </summary>
public class DataKeeper
{
    /// <summary>
    /// Each section field maps to one PlayerPrefs key and one save file name: playerData "00",
    /// playerShip "01", playerProgress "02", playerInapp "03", trackingData "04", pilotTraining
    /// "05", dynamicDifficulty "06". All are null until a Load..., New... or Set...FromJson call
    /// assigns them.
    /// </summary>
    PlayerData playerData;
    PlayerShip playerShip;
    PlayerProgress playerProgress;
    PlayerInapp playerInapp;
    TrackingData trackingData;
    PilotTraining pilotTraining;
    DynamicDifficulty dynamicDifficulty;
    /// <summary>
    /// With justNew true nothing is loaded, and every section stays null until ClearData, a Load...
    /// or a Set...FromJson call fills it. Only the fail-score methods load their section on demand.
    /// Otherwise the GameData node isfirsttimeinit picks the path. A value of 1 sets the
    /// PlayerPrefs flag cloned and, when Static.useCheatData is set, builds data from the bundled
    /// test files instead of the saved data.
    /// </summary>
    public DataKeeper(bool justNew = false)
    {
        if(!justNew)
        {
            if(GameData.Instance.GetNodeIntValue("isfirsttimeinit", 0) == 1)
            {
                PlayerPrefs.SetInt("cloned", 1);
                if (Static.useCheatData) NewForTest(); else LoadData();
            }
            else
            {
                // Any other value takes the normal load path, including the default 0 returned
                // when the node is absent.
                LoadData();
            }
        }
    }

    /// <summary>
    /// Reads the lastsavetime preference. When it has never been written the current time is
    /// returned, so a fresh install reports a save made just now. Nothing in this class writes that
    /// key.
    /// </summary>
    public int LastSaveTime
    {
        get
        {
            return PlayerPrefs.GetInt("lastsavetime", Static.CurrentTimeInSecond);
        }
    }

    /// <summary>
    /// Rebuilds all seven sections with default values. The player, ship, progress, purchase and
    /// tracking builders save their section immediately. The pilot-training and difficulty builders
    /// do not, so those two reach PlayerPrefs only with a later SaveAllData or their own save.
    /// </summary>
    void NewData()
    {
        NewPlayerData();
        NewPlayerShip();
        NewPlayerProgress();
        NewPlayerInapp();
        NewTrackingData();
        NewPilotTraining();
        NewDynamicDifficulty();
    }

    /// <summary>
    /// Loads each section in turn. Every loader substitutes a default section on empty or
    /// unparsable input. The final SaveAllData writes every section back under its PlayerPrefs key.
    /// Data that came from the file fallback is therefore stored in PlayerPrefs, and later loads
    /// take the PlayerPrefs branch.
    /// </summary>
    void LoadData()
    {
        LoadPlayerData();
        LoadPlayerShip();
        LoadPlayerProgress();
        LoadPlayerInapp();
        LoadTrackingData();
        LoadPilotTraining();
        LoadDynamicDifficulty();

        SaveAllData();
    }

    /// <summary>
    /// Serializes all seven sections to PlayerPrefs. The player-data and pilot-training saves call
    /// Set on their section first and throw if that section is null, so call this only after every
    /// section exists.
    /// </summary>
    public void SaveAllData()
    {
        SavePlayerData1();
        SavePlayerShip1();
        SavePlayerProgress1();
        SavePlayerInapp1();
        SaveTrackingData1();
        SavePilotTraining1();
        SaveDynamicDifficulty();
    }

    /// <summary>
    /// Replaces all save data with new defaults. The previous contents are overwritten in
    /// PlayerPrefs for every section whose builder saves.
    /// </summary>
    public void ClearData()
    {
        NewData();
    }

    /// <summary>
    /// Builds a save from the JSON files in the /SaveData/ folder, read through SaveLoad.LoadJSON
    /// and decrypted. The player-data section comes from the normal load path and difficulty scores
    /// start fresh. Level records then get condition counters that match their star counts, and
    /// every section is saved.
    /// </summary>
    public void NewForTest()
    {
        LoadPlayerData();
        // These reads have no empty-string or exception fallback, so a parse error here propagates
        // to the caller.
        playerShip = JsonConvert.DeserializeObject<PlayerShip>(LoadForTest("01"));
        playerProgress = JsonConvert.DeserializeObject<PlayerProgress>(LoadForTest("02"));
        playerInapp = JsonConvert.DeserializeObject<PlayerInapp>(LoadForTest("03"));
        trackingData = JsonConvert.DeserializeObject<TrackingData>(LoadForTest("04"));
        pilotTraining = JsonConvert.DeserializeObject<PilotTraining>(LoadForTest("05"));
        dynamicDifficulty = new DynamicDifficulty();
        if (Static.useCheatData)
        {
            // With useCheatData set, the training-card count becomes 1000 before the section's Set
            // step runs.
            pilotTraining.realTrainingCard = 1000;
            pilotTraining.Set();
        }
        // Derives condition counters from the recorded star counts. UpdateLevelProgress rates a
        // level by which counters are above zero, so the same star rating holds on the next play.
        // The best tier wins. threeStarCount 2 gives conditions 1, 1, 2. If only twoStarCount is 4
        // they become 1, 4 and an untouched third. If only oneStarCount is set, just the first
        // becomes 1.
        for(int i = 0; i < playerProgress.levelProgress.Count; i++)
        {
            LevelProgress lp = playerProgress.levelProgress[i];
            if(lp.threeStarCount > 0)
            {
                lp.conditionOne = 1;
                lp.conditionTwo = 1;
                lp.conditionThree = lp.threeStarCount;
            }
            else if(lp.twoStarCount > 0)
            {
                lp.conditionOne = 1;
                lp.conditionTwo = lp.twoStarCount;
            }
            else if(lp.oneStarCount > 0)
            {
                lp.conditionOne = 1;
            }
            playerProgress.levelProgress[i] = lp;
        }
        SavePlayerData1();
        SavePlayerShip1();
        SavePlayerProgress1();
        SavePlayerInapp1();
        SaveTrackingData1();
        SavePilotTraining1();
        SaveDynamicDifficulty();
    }

    /// <summary>
    /// Reads fileName plus .txt from the /SaveData/ folder and decrypts it. As a private helper it
    /// serves NewForTest only.
    /// </summary>
    string LoadForTest(string fileName)
    {
        return Static.Decrypt(SaveLoad.LoadJSON("/SaveData/", fileName + ".txt"));
    }

    /// <summary>
    /// Stores the JSON as plain text under the section key. Only the file fallback in LoadData and
    /// the Set...FromJson methods go through Static.Decrypt; PlayerPrefs values are read back
    /// without it.
    /// </summary>
    void SaveData(string fileName, string json)
    {
        PlayerPrefs.SetString(fileName, json);
    }

    /// <summary>
    /// Returns a section's JSON or an empty string. A PlayerPrefs entry always wins, even when it
    /// holds an empty or non-JSON value. Only when the key is absent does it look for a file named
    /// after the key, first under Static.strPathSavedRDataNew and then under
    /// Static.strPathSavedRData, and decrypt its text.
    /// </summary>
    string LoadData(string fileName)
    {
        string json = string.Empty;
        if(!PlayerPrefs.HasKey(fileName))
        {
            string folder = Static.strPathSavedRDataNew;
            // The new folder is preferred; the old one is tried only when the file is missing from
            // the new one.
            if(!File.Exists(folder + fileName)) folder = Static.strPathSavedRData;
            if (File.Exists(folder + fileName))
            {
                string fileText = SaveLoad.LoadText(folder, fileName);
                // Empty file text is not decrypted and leaves the result empty.
                if (fileText != string.Empty)
                {
                    json = Static.Decrypt(fileText);
                }
            }
        }
        else
        {
            json = PlayerPrefs.GetString(fileName, string.Empty);
        }
        // Normalizes unusable content to an empty string, which every caller treats as missing
        // data and answers by building defaults. A stored value of null, Null, or 0 (no opening
        // brace) all come back empty.
        if (json == null || json.Equals("null") || json.Equals("Null") || !json.Contains("{")) json = string.Empty;
        return json;
    }

    //Player Data//////////////////////////////////
    void NewPlayerData()
    {
        // Builds a starting player section and saves it. With Static.useCheatData set, crystals
        // are a random 200 to 399. Gold is a random multiple of 100 from 1,000,000 to 3,999,900,
        // because the integer Random.Range excludes its upper bound. Otherwise the start is 8
        // crystals and 100 gold.
        playerData = new PlayerData();
        if(Static.useCheatData)
        {
            playerData.realCrystal = UnityEngine.Random.Range(200, 400);
            playerData.realGold = UnityEngine.Random.Range(10000, 40000) * 100;
        }
        else
        {
            playerData.realCrystal = 8;
            playerData.realGold = 100;
        }
        playerData.totalStar = 0;
        playerData.buffInfos = new List<BuffInfo>();
        playerData.itemInfos = new List<ItemInfo>();
        playerData.booster = new BoosterData();
        playerData.numberFreeRevive = 0;
        playerData.numberFreeSupplyBox = 1;
        playerData.stackPurchaseBonusDamage = 0;
        // Each AddItem call below saves the section, so playerData and its itemInfos list must
        // already be assigned, as they are above.
        if(Static.useCheatData)
        {
            AddItem(ITEM_NAME.VALIANT_PIECES.ToString(), 10);
            AddItem(ITEM_NAME.SPITFIRE_PIECES.ToString(), 100);
            AddItem(ITEM_NAME.TEMPEST_PIECES.ToString(), 100);
            AddItem(ITEM_NAME.PROXIMO_PIECES.ToString(), 100);
            AddItem(ITEM_NAME.FIZARD_PIECES.ToString(), 100);
            AddItem(ITEM_NAME.REDTAIL_PIECES.ToString(), 100);
            AddItem(ITEM_NAME.CORVUS_PIECES.ToString(), 100);
            AddItem(ITEM_NAME.CRYO_PIECES.ToString(), 100);
            AddItem(ITEM_NAME.FALCON_PART.ToString(), 50);
            AddItem(ITEM_NAME.GROSBEAK_PART.ToString(), 20);
            AddItem(ITEM_NAME.KESTREL_PART.ToString(), 30);
            AddItem(ITEM_NAME.HORNET_PART.ToString(), 100);
        }
        else
        {
            AddItem(ITEM_NAME.VALIANT_PIECES.ToString(), 3);
            AddItem(ITEM_NAME.SPITFIRE_PIECES.ToString(), 2);
            AddItem(ITEM_NAME.REDTAIL_PIECES.ToString(), 1);
            AddItem(ITEM_NAME.FIZARD_PIECES.ToString(), 1);
        }
        SavePlayerData1();
    }
    /// <summary>
    /// Serializes the current player section as plain JSON. SetPlayerDataFromJson runs its input
    /// through Static.Decrypt, so this output is not in the form that method takes.
    /// </summary>
    public string GetPlayerDataJson()
    {
        return JsonConvert.SerializeObject(playerData);
    }
    /// <summary>
    /// Replaces the player section from encrypted JSON. Empty input builds defaults. A decrypt,
    /// parse or Get failure is logged and also falls back to defaults, which discards the incoming
    /// data.
    /// </summary>
    public void SetPlayerDataFromJson(string json)
    {
        if (json == string.Empty)
        {
            NewPlayerData();
        }
        else
        {
            try
            {
                json = Static.Decrypt(json);
                playerData = JsonConvert.DeserializeObject<PlayerData>(json);
                // After deserializing, Get is called on the section and on every buff and item
                // entry; the save path calls Set before serializing. Keep this pairing on any new
                // load or save route. A null buff or item list throws here and lands in the catch.
                playerData.Get();
                for(int i = 0; i < playerData.buffInfos.Count; i++)
                {
                    playerData.buffInfos[i].Get();
                }
                for(int i = 0; i < playerData.itemInfos.Count; i++)
                {
                    playerData.itemInfos[i].Get();
                }
            }
            catch (Exception e)
            {
                NewPlayerData();
                Debug.Log(e.Message);
            }
        }
        SavePlayerData();
    }
    public void SavePlayerData()
    {
    }
    /// <summary>
    /// Runs playerData.Set, then writes the serialized section to key "00". It throws if the
    /// section is null.
    /// </summary>
    public void SavePlayerData1()
    {
        playerData.Set();
        string json = JsonConvert.SerializeObject(playerData);
        SaveData("00", json);
    }
    /// <summary>
    /// Loads key "00" through LoadData. It rebuilds defaults on empty data or on any exception from
    /// parsing or the Get calls.
    /// </summary>
    public void LoadPlayerData()
    {
        string json = LoadData("00");
        if (json == string.Empty) NewPlayerData();
        else
        {
            try
            {
                playerData = JsonConvert.DeserializeObject<PlayerData>(json);

                playerData.Get();
                for (int i = 0; i < playerData.buffInfos.Count; i++)
                {
                    playerData.buffInfos[i].Get();
                }
                for (int i = 0; i < playerData.itemInfos.Count; i++)
                {
                    playerData.itemInfos[i].Get();
                }
            }
            catch (Exception e)
            {
                NewPlayerData();
                Debug.Log(e.Message);
            }
        }
    }

    /// <summary>
    /// Mirrors the current crystal and gold amounts into GameData under crystal and gold; both
    /// currency mutators call this after each change.
    /// </summary>
    void FakePlayerDataInfo()
    {
        GameData.Instance.AddValue("crystal", Crystal);
        GameData.Instance.AddValue("gold", Gold);
    }
    /// <summary>
    /// Returns the player's stock of a supply-shop item. Crystal and gold read the crystal and gold
    /// fields, not realCrystal and realGold. Boosters, free revives and supply boxes come from
    /// their own fields, and training cards from the global GameData.Instance.dataKeeper. Any other
    /// item is looked up in the item list by its enum name, 0 when absent.
    /// </summary>
    public int GetNumberItemRemainSupplyShop(ITEM_NAME item_name)
    {
        int quantity = 0;
        switch (item_name)
        {
            case ITEM_NAME.CRYSTAL_SMALL_AMOUNT:
                quantity = playerData.crystal;
                break;
            case ITEM_NAME.GOLD_SMALL_AMOUNT:
                quantity = playerData.gold;
                break;
            case ITEM_NAME.OVERLOAD_BOOST:
                quantity = playerData.booster.overloadBoosterCount;
                break;
            case ITEM_NAME.DAMAGE_BOOST:
                quantity = playerData.booster.gunBoosterCount;
                break;
            case ITEM_NAME.SHIELD_BOOST:
                quantity = playerData.booster.shieldBoosterCount;
                break;
            case ITEM_NAME.FREE_REVIVE:
                quantity = playerData.numberFreeRevive;
                break;
            case ITEM_NAME.SUPPLY_BOX:
                quantity = playerData.numberFreeSupplyBox;
                break;
            case ITEM_NAME.TRAINING_CARD:
                quantity = GameData.Instance.dataKeeper.TrainingCardAmount;
                break;
            default:
                quantity = GetItemQuantity(item_name.ToString());
                break;
        }
        return quantity;
    }

    /// <summary>
    /// Gold and Crystal truncate the stored real values to int.
    /// </summary>
    public int Gold
    {
        get
        {
            return (int)playerData.realGold;
        }
    }
    /// <summary>
    /// Adds a signed amount of gold. A spend larger than the balance is refused and returns false
    /// with nothing changed: with a balance of 50, -80 fails while -50 succeeds and leaves 0.
    /// Positive values are always accepted. Each success saves and mirrors the totals into
    /// GameData.
    /// </summary>
    public bool AddGold(int value)
    {
        if (value < 0 && (int)playerData.realGold < Mathf.Abs(value))
        {
            Debug.Log("Not Enough Gold");
            return false;
        }

            playerData.realGold += value;
            SavePlayerData1();
            FakePlayerDataInfo();
            return true;

    }
    public int Crystal
    {
        get
        {
            return (int)playerData.realCrystal;
        }
    }
    public int FreeRevive
    {
        get
        {
            return playerData.numberFreeRevive;
        }
    }
    /// <summary>
    /// Crystal counterpart of AddGold with the same rule: a negative value needs a balance at least
    /// its absolute size. With 8 crystals, -8 succeeds and -9 fails.
    /// </summary>
    public bool AddCrystal(int value)
    {
        if (value < 0 && (int)playerData.realCrystal < Mathf.Abs(value))
        {
            Debug.Log("Not Enough Crystal");
            return false;
        }
        playerData.realCrystal = playerData.realCrystal + value;
        SavePlayerData1();
        FakePlayerDataInfo();
        return true;
    }

    /// <summary>
    /// True = first, false = not first
    /// </summary>
    public bool IsFirstReviveFree { get { return playerData.realFirstReviveFree; } }

    /// <summary>
    /// Returns the first buff entry with that exact name, or null. ResetBuff and AddBuffTime add a
    /// name only when no entry exists yet.
    /// </summary>
    public BuffInfo GetBuffInfo(string buffName)
    {
        return playerData.buffInfos.Where(bi => bi.buffName.Equals(buffName)).FirstOrDefault<BuffInfo>();
    }
    /// <summary>
    /// Zeroes a buff's start, expiry and accumulated time, creating the entry first if needed, then
    /// saves. A reset buff reports 0 remaining time and 0 percentage.
    /// </summary>
    public void ResetBuff(string buffName)
    {
        BuffInfo bi = GetBuffInfo(buffName);
        if (bi == null) 
        {
            bi = new BuffInfo();
            bi.buffName = buffName;
            playerData.buffInfos.Add(bi);
        }
        bi.startTime = 0;
        bi.realExpireTime = 0;
        bi.totalBuffTime = 0;
        bi.Set();
        SavePlayerData1();
    }
    /// <summary>
    /// Extends a buff by the given hours, converted to whole seconds (1.5 gives 5400). A new or
    /// expired buff restarts now and expires addTime from now. An active one keeps its start and
    /// has the time added to its expiry, so stacking keeps the remaining time. totalBuffTime
    /// accumulates every addition.
    /// </summary>
    public void AddBuffTime(string buffName, float hour)
    {
        BuffInfo bi = GetBuffInfo(buffName);
        if (bi == null) 
        {
            bi = new BuffInfo();
            bi.buffName = buffName;
            bi.totalBuffTime = 0;
            bi.realExpireTime = 0;
            playerData.buffInfos.Add(bi);
        }
        int addTime = (int)(hour * 60 * 60);
        if (bi.realExpireTime < Static.CurrentTimeInSecond)
        {
            bi.startTime = Static.CurrentTimeInSecond;
            bi.realExpireTime = Static.CurrentTimeInSecond + addTime;
        }
        else
        {
            bi.realExpireTime = bi.realExpireTime + addTime;
        }
        bi.totalBuffTime += addTime;
        bi.Set();
        SavePlayerData1();
    }
    /// <summary>
    /// Seconds left until expiry, floored at 0 for expired or unknown buffs.
    /// </summary>
    public int GetBuffRemainTime(string buffName)
    {
        BuffInfo bi = GetBuffInfo(buffName);
        if(bi != null)
        {
            int remainTime = (int)bi.realExpireTime - Static.CurrentTimeInSecond;
            return remainTime >= 0 ? remainTime : 0;
        }
        return 0;
    }
    /// <summary>
    /// Remaining time in hours as a float, e.g. 5400 seconds gives 1.5.
    /// </summary>
    public float GetBuffRemainHour(string buffName)
    {
        int totalRemainTime = GetBuffRemainTime(buffName);
        return totalRemainTime / 60f / 60f;
    }
    public float GetBuffRemainPercentage(string buffName)
    {
        BuffInfo bi = GetBuffInfo(buffName);
        if(bi != null)
        {
            int totalRemainTime = GetBuffRemainTime(buffName);
            // The span is expiry minus start, so for a stacked buff the fraction is measured
            // against the whole extended span. Start 1000, expiry 4600 and now 2800 give 1800 /
            // 3600 = 0.5.
            int totalBuffTime = (int)bi.realExpireTime - bi.startTime;
            // A reset buff has no span (start and expiry both 0) and gives 0.
            return totalBuffTime > 0 ? (float)totalRemainTime / (float)totalBuffTime : 0;
        }
        return 0;
    }
    public ItemInfo GetItemInfo(string itemName)
    {
        return playerData.itemInfos.Where(ii => ii.itemName.Equals(itemName)).FirstOrDefault<ItemInfo>();
    }
    /// <summary>
    /// Adds quantity to an item's count, creating the entry at 0 first. A negative quantity
    /// subtracts with no floor. Set is called on the entry, then the whole section is saved.
    /// </summary>
    public void AddItem(string itemName, int quantity)
    {
        ItemInfo ii = GetItemInfo(itemName);
        if (ii == null)
        {
            ii = new ItemInfo();
            ii.itemName = itemName;
            ii.realQuantity = 0;
            playerData.itemInfos.Add(ii);
        }
        ii.realQuantity = (int)ii.realQuantity + quantity;
        ii.Set();
        SavePlayerData1();
    }
    /// <summary>
    /// Overwrites an item's count and calls Set on it, creating the entry if needed, but does not
    /// save. The value reaches PlayerPrefs with the next SavePlayerData1 or SaveAllData.
    /// </summary>
    public void SetItemQuantity(string itemName, int quantity)
    {
        ItemInfo ii = GetItemInfo(itemName);
        if (ii == null)
        {
            ii = new ItemInfo();
            ii.itemName = itemName;
            ii.realQuantity = 0;
            playerData.itemInfos.Add(ii);
        }
        ii.realQuantity = quantity;
        ii.Set();
    }
    /// <summary>
    /// Count of a named item, 0 when none is recorded.
    /// </summary>
    public int GetItemQuantity(string itemName)
    {
        ItemInfo ii = GetItemInfo(itemName);
        if (ii != null) return ii.realQuantity;
        return 0;
    }
    public void AddBoosterShield(int value = 1)
    {
        playerData.booster.shieldBoosterCount += value;
        SavePlayerData();
    }
    /// <summary>
    /// Consuming clamps at zero: 2 shield boosters minus 3 leaves 0 rather than -1. The overload
    /// and gun consumers below use the same clamp.
    /// </summary>
    public void ConsumeShieldBooster(int value = 1)
    {
        playerData.booster.shieldBoosterCount -= value;
        if (playerData.booster.shieldBoosterCount < 0) playerData.booster.shieldBoosterCount = 0;
        SavePlayerData();
    }
    public int BoosterShieldCount
    {
        get
        {
            return playerData.booster.shieldBoosterCount;
        }
    }
    public void AddBoosterOverload(int value = 1)
    {
        playerData.booster.overloadBoosterCount += value;
        SavePlayerData();
    }
    public void ConsumeOverloadBooster(int value = 1)
    {
        playerData.booster.overloadBoosterCount -= value;
        if (playerData.booster.overloadBoosterCount < 0) playerData.booster.overloadBoosterCount = 0;
        SavePlayerData();
    }
    public int BoosterOverloadCount
    {
        get
        {
            return playerData.booster.overloadBoosterCount;
        }
    }
    public void AddBoosterGun(int value = 1)
    {
        playerData.booster.gunBoosterCount += value;
        SavePlayerData();
    }
    public void ConsumeGunBooster(int value = 1)
    {
        playerData.booster.gunBoosterCount -= value;
        if (playerData.booster.gunBoosterCount < 0) playerData.booster.gunBoosterCount = 0;
        SavePlayerData();
    }
    public int BoosterGunCount
    {
        get
        {
            return playerData.booster.gunBoosterCount;
        }
    }
    /// <summary>
    /// Adds free revives with no clamp, so a negative value can take the count below zero.
    /// </summary>
    public void AddFreeRevive(int value)
    {
        playerData.numberFreeRevive += value;
        SavePlayerData();
    }
    /// <summary>
    /// Adds free supply boxes and saves the section at once.
    /// </summary>
    public void AddFreeSupplyBox(int value)
    {
        playerData.numberFreeSupplyBox += value;
        SavePlayerData1();
    }
    public int GetNumberSupplyBox()
    {
        return playerData.numberFreeSupplyBox;
    }
    public float GetStackPurchaseBonusDamage()
    {
        return playerData.stackPurchaseBonusDamage;
    }
    /// <summary>
    /// Stores the stacked bonus-damage value and saves the section immediately.
    /// </summary>
    public void SetStackPurchaseBonusDamage(float st)
    {
        playerData.stackPurchaseBonusDamage = st;
        SavePlayerData1();
    }
    
    //Player Ship//////////////////////////////////
    void NewPlayerShip()
    {
        // Starts the ship section with only the default VALIANT ship under id 0. Its power is
        // GameData.Instance.difficultScaling.baseShipPower truncated to int, so GameData must be
        // initialised before defaults are built.
        playerShip = new PlayerShip();
        ShipInfo defaultShip = new ShipInfo(0, SHIP_NAME.VALIANT, (int)(GameData.Instance.difficultScaling.baseShipPower));
        playerShip.ships.Add(defaultShip);
        SavePlayerShip1();
    }
    /// <summary>
    /// Plain JSON of the ship section; SetPlayerShipFromJson decrypts its input first.
    /// </summary>
    public string GetPlayerShipJson()
    {
        return JsonConvert.SerializeObject(playerShip);
    }
    /// <summary>
    /// Replaces the ship section from encrypted JSON. Empty or failing input rebuilds the default
    /// one-ship section.
    /// </summary>
    public void SetPlayerShipFromJson(string json)
    {
        if (json == string.Empty)
        {
            NewPlayerShip();
        }
        else
        {
            try
            {
                json = Static.Decrypt(json);
                playerShip = JsonConvert.DeserializeObject<PlayerShip>(json);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
                NewPlayerShip();
            }
        }
        SavePlayerShip();
    }
    public void SavePlayerShip()
    {
    }
    /// <summary>
    /// Writes the ship section to key "01" with no Set step, unlike the player and pilot sections.
    /// </summary>
    public void SavePlayerShip1()
    {
        string json = JsonConvert.SerializeObject(playerShip);
        SaveData("01", json);
    }
    /// <summary>
    /// Loads key "01". Empty or unparsable data yields the default section.
    /// </summary>
    public void LoadPlayerShip()
    {
        string json = LoadData("01");
        if (json == string.Empty) 
            NewPlayerShip();
        else
        {
            try
            {
                playerShip = JsonConvert.DeserializeObject<PlayerShip>(json);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
                NewPlayerShip();
            }
        }
    }
    /// <summary>
    /// Mirrors one ship into GameData under four keys, each built by replacing the @?@ placeholder
    /// with the ship's enum name. The level key for VALIANT becomes ship_VALIANT_level.
    /// </summary>
    void FakeShipInfo(ShipInfo shipInfo)
    {
        string nameKey = "ship_@?@";
        string levelKey = "ship_@?@_level";
        string evolveKey = "ship_@?@_evolve";
        string powerKey = "ship_@?@_power";
        GameData.Instance.AddValue(nameKey.Replace("@?@", shipInfo.shipName.ToString()), shipInfo.shipName.ToString());
        GameData.Instance.AddValue(levelKey.Replace("@?@", shipInfo.shipName.ToString()), shipInfo.level);
        GameData.Instance.AddValue(evolveKey.Replace("@?@", shipInfo.shipName.ToString()), shipInfo.evolve);
        GameData.Instance.AddValue(powerKey.Replace("@?@", shipInfo.shipName.ToString()), shipInfo.power);
    }
    /// <summary>
    /// Unlocks a ship only when no ship with that id is owned, so repeated calls do not duplicate
    /// it.
    /// </summary>
    public void AddUnlockShip(int shipId, SHIP_NAME shipName)
    {
        ShipInfo si = GetShipInfo(shipId);
        if (si == null)
        {
            UnlockShip(shipId, shipName);
        }
    }
    /// <summary>
    /// Appends a new ShipInfo with no ownership check. Called for an owned id, it adds a second
    /// entry and the id lookups keep returning the first. Saves, then mirrors the ship into
    /// GameData.
    /// </summary>
    public ShipInfo UnlockShip(int shipId, SHIP_NAME shipName)
    {
        ShipInfo si = new ShipInfo(shipId, shipName);
        playerShip.ships.Add(si);
        SavePlayerShip1();
        FakeShipInfo(si);
        return si;
    }
    /// <summary>
    /// Raises the evolve stage of the owned ship with that id. Its power is recomputed from level,
    /// evolve and the rarity modifier of the GameData ship entry named Ship plus the id plus one in
    /// two digits: id 0 reads Ship01 and id 11 reads Ship12. Returns false when the ship is not
    /// owned; a missing GameData entry throws from the dictionary lookup.
    /// </summary>
    public bool EvolveShip(int shipId)
    {
        bool result = false;
        for (int i = 0; i < playerShip.ships.Count; i++)
        {
            if (playerShip.ships[i].shipId.Equals(shipId))
            {
                playerShip.ships[i].evolve++;
                playerShip.ships[i].power = (int)Formula.GetShipPower(playerShip.ships[i].level, playerShip.ships[i].evolve, GameData.Instance.ships["Ship" + (playerShip.ships[i].shipId + 1).ToString("00")].rarityMod);
                result = true;
                SavePlayerShip1();
                FakeShipInfo(playerShip.ships[i]);
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Same as EvolveShip but raises the level instead, and after saving also calls
    /// QuestDataCollection.Instance.Upgrade2Times.
    /// </summary>
    public bool UpgradeShip(int shipId)
    {
        bool result = false;
        for(int i = 0; i < playerShip.ships.Count; i++)
        {
            if(playerShip.ships[i].shipId.Equals(shipId))
            {
                playerShip.ships[i].level++;
                playerShip.ships[i].power = (int)Formula.GetShipPower(playerShip.ships[i].level, playerShip.ships[i].evolve, GameData.Instance.ships["Ship" + (playerShip.ships[i].shipId + 1).ToString("00")].rarityMod);
                result = true;
                SavePlayerShip1();
                FakeShipInfo(playerShip.ships[i]);
                QuestDataCollection.Instance.Upgrade2Times();
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// First owned ship with that id, or null.
    /// </summary>
    public ShipInfo GetShipInfo(int shipId)
    {
        return playerShip.ships.Where(ship => ship.shipId.Equals(shipId)).FirstOrDefault<ShipInfo>();
    }
    public int GetShipCount()
    {
        return playerShip.ships.Count;
    }
    /// <summary>
    /// Sum of every owned ship's level, e.g. ships at levels 3 and 5 give 8.
    /// </summary>
    public int GetTotalShipUpgradeLevels()
    {
        int total = 0;
        for (int i = 0; i < playerShip.ships.Count; i++) total += playerShip.ships[i].level;
        return total;
    }
    /// <summary>
    /// Looks a ship up by name rather than id; with duplicate names the first entry wins.
    /// </summary>
    public ShipInfo GetShipInfo(SHIP_NAME shipName)
    {
        return playerShip.ships.Where(ship => ship.shipName.Equals(shipName)).FirstOrDefault<ShipInfo>();
    }
    public int GetShipLevel(int shipId)
    {
        ShipInfo si = GetShipInfo(shipId);
        if (si != null) return si.level;
        return 0;
    }
    public int GetShipEvolve(int shipId)
    {
        ShipInfo si = GetShipInfo(shipId);
        if (si != null) return si.evolve;
        return 0;
    }
    /// <summary>
    /// Returns the live list, not a copy, so changes made by the caller alter the state that the
    /// next save writes.
    /// </summary>
    public List<ShipInfo> GetListShips()
    {
        return playerShip.ships;
    }
    /// <summary>
    /// Adds a new drone entry with no check for an existing one of the same name, then saves.
    /// </summary>
    public DroneI UnlockDrone(DRONE_NAME droneName)
    {
        DroneI di = new DroneI(droneName);
        playerShip.drones.Add(di);
        SavePlayerShip1();
        return di;
    }
    /// <summary>
    /// Raises the evolve stage of the named drone. Its power is recomputed with
    /// Formula.GetDronePower and the rarity modifier from GameData.Instance.drones. Returns false
    /// if the drone is not owned.
    /// </summary>
    public bool EvolveDrone(DRONE_NAME droneName)
    {
        bool result = false;
        for (int i = 0; i < playerShip.drones.Count; i++)
        {
            if (playerShip.drones[i].droneName.Equals(droneName))
            {
                playerShip.drones[i].evolve++;
                playerShip.drones[i].power = (int)Formula.GetDronePower(playerShip.drones[i].level, playerShip.drones[i].evolve, GameData.Instance.drones[droneName].rarityMod);
                result = true;
                SavePlayerShip1();
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Level-up counterpart of EvolveDrone, which also calls
    /// QuestDataCollection.Instance.Upgrade2Times.
    /// </summary>
    public bool UpgradeDrone(DRONE_NAME droneName)
    {
        bool result = false;
        for (int i = 0; i < playerShip.drones.Count; i++)
        {
            if (playerShip.drones[i].droneName.Equals(droneName))
            {
                playerShip.drones[i].level++;
                playerShip.drones[i].power = (int)Formula.GetDronePower(playerShip.drones[i].level, playerShip.drones[i].evolve, GameData.Instance.drones[droneName].rarityMod);
                result = true;
                SavePlayerShip1();
                QuestDataCollection.Instance.Upgrade2Times();
                break;
            }
        }
        return result;
    }
    public int DroneCount
    {
        get
        {
            return playerShip.drones.Count;
        }
    }
    /// <summary>
    /// Sum of all owned drone levels.
    /// </summary>
    public int GetTotalDroneUpgradeLevels()
    {
        int total = 0;
        for (int i = 0; i < playerShip.drones.Count; i++) total += playerShip.drones[i].level;
        return total;
    }
    /// <summary>
    /// First drone with that name, or null; GetDroneInfo below does the same lookup.
    /// </summary>
    public DroneI GetDroneI(DRONE_NAME droneName)
    {
        return playerShip.drones.Where(drone => drone.droneName.Equals(droneName)).FirstOrDefault<DroneI>();
    }
    public int GetDroneLevel(DRONE_NAME droneName)
    {
        DroneI di = GetDroneI(droneName);
        if(di != null)
        {
            return di.level;
        }
        return 0;
    }
    public int GetDroneEvolve(DRONE_NAME droneName)
    {
        DroneI di = GetDroneI(droneName);
        if(di != null)
        {
            return di.evolve;
        }
        return 0;
    }
    /// <summary>
    /// Live drone list, not a copy.
    /// </summary>
    public List<DroneI> GetListDrones()
    {
        return playerShip.drones;
    }
    public DroneI GetDroneInfo(DRONE_NAME droneName)
    {
        return playerShip.drones.Where(drone => drone.droneName.Equals(droneName)).FirstOrDefault<DroneI>();
    }
    //Player Progress//////////////////////////////////
    void NewPlayerProgress()
    {
        // Creates empty normal and hard level lists, no selected drones and ship id 0, then saves.
        playerProgress = new PlayerProgress();
        playerProgress.levelProgress = new List<LevelProgress>();
        playerProgress.hardLevelProgress = new List<LevelProgress>();
        playerProgress.weeklyPassedEndlessWaves = 0;
        playerProgress.lastPlayedLevel = 0;
        playerProgress.lastPlayedHardLevel = 0;
        playerProgress.maxEndlessPassedWave = 0;
        playerProgress.currentSelectedShipId = 0;
        playerProgress.drone1Selected = DRONE_NAME.Empty;
        playerProgress.drone2Selected = DRONE_NAME.Empty;
        SavePlayerProgress1();
    }

    /// <summary>
    /// Forces normal progress to exactly level entries. When fewer exist, each missing level is
    /// added as a two-star record with one play and one win. When more exist, entries from index
    /// level onward are removed. With 2 records and level 5, levels 3, 4 and 5 are added; with 5
    /// records and level 3, indices 4 and 3 are removed. Total stars are refreshed, but nothing is
    /// saved here.
    /// </summary>
    public void SetCurrentPlayProgress(int level)
    {
        if(playerProgress.levelProgress.Count < level)
        {
            for(int i = playerProgress.levelProgress.Count; i < level; i++)
            {
                LevelProgress lp = new LevelProgress();
                lp.level = i + 1;
                lp.star = 2;
                lp.totalPlayedTimes = 1;
                lp.winTimes = 1;
                lp.totalRevive = 0;
                lp.oneStarCount = 0;
                lp.twoStarCount = 1;
                lp.threeStarCount = 0;
                lp.conditionOne = 1;
                lp.conditionTwo = 1;
                lp.conditionThree = 0;
                playerProgress.levelProgress.Add(lp);
            }
        }
        else
        {
            // Counting down keeps the indices still to remove valid. With exactly level entries
            // the loop does nothing.
            for(int i = playerProgress.levelProgress.Count - 1; i >= level; i--)
            {
                playerProgress.levelProgress.RemoveAt(i);
            }
        }
        playerProgress.lastPlayedLevel = level;
        SetTotalStar();
    }

    public string GetPlayerProgressJson()
    {
        return JsonConvert.SerializeObject(playerProgress);
    }
    /// <summary>
    /// Replaces the progress section from encrypted JSON. Empty or failing input rebuilds empty
    /// progress.
    /// </summary>
    public void SetPlayerProgressFromJson(string json)
    {
        if (json == string.Empty)
        {
            NewPlayerProgress();
        }
        else
        {
            try
            {
                json = Static.Decrypt(json);
                playerProgress = JsonConvert.DeserializeObject<PlayerProgress>(json);
            }
            catch (Exception e)
            {
                NewPlayerProgress();
                Debug.Log(e.Message);
            }
        }
        SavePlayerProgress();
    }
    public void SavePlayerProgress()
    {
    }
    /// <summary>
    /// Writes progress to key "02".
    /// </summary>
    public void SavePlayerProgress1()
    {
        string json = JsonConvert.SerializeObject(playerProgress);
        SaveData("02", json);
    }
    /// <summary>
    /// Loads key "02", falling back to empty progress.
    /// </summary>
    public void LoadPlayerProgress()
    {
        string json = LoadData("02");
        if (json == string.Empty) 
            NewPlayerProgress();
        else
        {
            try
            {
                playerProgress = JsonConvert.DeserializeObject<PlayerProgress>(json);
            }
            catch (Exception e)
            {
                NewPlayerProgress();
                Debug.Log(e.Message);
            }
        }
    }
    void FakePlayerProgress(LevelProgress levelProgress)
    {
        string playedTimesKey = "krc_campaign_times_played_lv_@id@";
        string starKey = "krc_campaign_star_lv_@id@";
        string winTimesKey = "krc_campaign_times_win_lv_@id@";
        GameData.Instance.AddValue(playedTimesKey.Replace("@id@", levelProgress.level.ToString()), levelProgress.totalPlayedTimes);
        GameData.Instance.AddValue(starKey.Replace("@id@", levelProgress.level.ToString()), levelProgress.star);
        GameData.Instance.AddValue(winTimesKey.Replace("@id@", levelProgress.level.ToString()), levelProgress.winTimes);
    }
    /// <summary>
    /// Get LevelProgress of level
    /// If level was not playable, return null
    /// </summary>
    public LevelProgress GetLevelProgress(int level)
    {
        // Looks up a level in the normal list and returns null when no record exists yet.
        // PlayLevel, UpdateLevelProgress and SetCurrentPlayProgress create the records.
        return playerProgress.levelProgress.Where(lp => lp.level.Equals(level)).FirstOrDefault<LevelProgress>();
    }
    /// <summary>
    /// Same lookup in the hard-mode list.
    /// </summary>
    public LevelProgress GetHardLevelProgress(int level)
    {
        return playerProgress.hardLevelProgress.Where(lp => lp.level.Equals(level)).FirstOrDefault<LevelProgress>();
    }
    /// <summary>
    /// Counts a start of a normal level, creating a zeroed record with one play if needed. It then
    /// records the level as last played and saves. A record made here has star 0, so it does not
    /// open the next level in GetMaxLevel.
    /// </summary>
    public void PlayLevel(int level)
    {
        LevelProgress lp = GetLevelProgress(level);
        if(lp != null)
        {
            lp.totalPlayedTimes++;
        }
        else
        {
            lp = new LevelProgress();
            lp.level = level;
            lp.totalPlayedTimes = 1;
            lp.winTimes = 0;
            lp.star = 0;
            lp.oneStarCount = 0;
            lp.twoStarCount = 0;
            lp.threeStarCount = 0;
            lp.conditionOne = 0;
            lp.conditionTwo = 0;
            lp.conditionThree = 0;
            playerProgress.levelProgress.Add(lp);
        }
        playerProgress.lastPlayedLevel = level;
        SavePlayerProgress1();
    }
    /// <summary>
    /// Hard-mode counterpart of PlayLevel.
    /// </summary>
    public void PlayHardLevel(int level)
    {
        LevelProgress lp = GetHardLevelProgress(level);
        if(lp != null)
        {
            lp.totalPlayedTimes++;
        }
        else
        {
            lp = new LevelProgress();
            lp.level = level;
            lp.totalPlayedTimes = 1;
            lp.winTimes = 0;
            lp.star = 0;
            lp.oneStarCount = 0;
            lp.twoStarCount = 0;
            lp.threeStarCount = 0;
            lp.conditionOne = 0;
            lp.conditionTwo = 0;
            lp.conditionThree = 0;
            playerProgress.hardLevelProgress.Add(lp);
        }
        playerProgress.lastPlayedHardLevel = level;
        SavePlayerProgress1();
    }
    /// <summary>
    /// Records a finished run and returns the best star rating. Each condition met increments its
    /// counter, and the rating counts how many counters are above zero over all runs, not just this
    /// one. A first run meeting conditions 1 and 3 rates 2, and a later run meeting only condition
    /// 2 rates 3. The bucket for that rating is bumped, then totals are recomputed, the section
    /// saved and the record mirrored.
    /// </summary>
    public int UpdateLevelProgress(int level, bool result, bool status1, bool status2, bool status3, bool hardMode = false)
    {
        LevelProgress lp = hardMode ? GetHardLevelProgress(level) : GetLevelProgress(level);
        // An existing record's play count is not touched here; PlayLevel and PlayHardLevel
        // increment it.
        if (lp != null)
        {
            if (result) lp.winTimes++;
        }
        else
        {
            // A run with no prior record counts as one play.
            lp = new LevelProgress();
            lp.level = level;
            lp.totalPlayedTimes = 1;
            if (result) lp.winTimes = 1;
            else lp.winTimes = 0;
            if (hardMode) playerProgress.hardLevelProgress.Add(lp);
            else playerProgress.levelProgress.Add(lp);
        }
        if(status1) lp.conditionOne++;
        if(status2) lp.conditionTwo++;
        if(status3) lp.conditionThree++;
        int currentStar = 0;
        if (lp.conditionOne > 0) currentStar++;
        if (lp.conditionTwo > 0) currentStar++;
        if (lp.conditionThree > 0) currentStar++;
        // A rating of 0 touches no bucket.
        switch (currentStar)
        {
            case 1:
                lp.oneStarCount++;
                break;
            case 2:
                lp.twoStarCount++;
                break;
            case 3:
                lp.threeStarCount++;
                break;
        }
        // Ties and improvements replace the stored star, so the rating never falls.
        if (currentStar >= lp.star)
        {
            lp.star = currentStar;
        }
        SetTotalStar();
        SavePlayerProgress1();
        FakePlayerProgress(lp);
        return lp.star;
    }
    /// <summary>
    /// A level is playable up to one past the number of starred levels, within the caps of
    /// GetMaxLevel and GetMaxHardLevel. With levels 1 to 3 starred, level 4 is playable and level 5
    /// is not.
    /// </summary>
    public bool IsLevelPlayable(int level, bool hardMode = false)
    {
        if(hardMode)
        {
            return level <= GetMaxHardLevel();
        }
        return level <= GetMaxLevel();
    }

    public int LastPlayedLevel()
    {
        return playerProgress.lastPlayedLevel;
    }
    public int LastPlayedHardLevel()
    {
        return playerProgress.lastPlayedHardLevel;
    }
    /// <summary>
    /// Play count of the last played normal level, 0 if it has no record.
    /// </summary>
    public int LastPlayedLevelTotalPlayTimes()
    {
        return GetLevelPlayedTimes(LastPlayedLevel());
    }
    public int LastPlayedHardLevelTotalPlayTimes()
    {
        return GetHardLevelPlayedTimes(LastPlayedHardLevel());
    }
    /// <summary>
    /// Best star rating, 0 to 3, for a level; 0 without a record.
    /// </summary>
    public int GetStarRatingByLevel(int level, bool hardMode = false)
    {
        LevelProgress lp = hardMode ? GetHardLevelProgress(level) : GetLevelProgress(level);
        if (lp != null)
        {
            return lp.star;
        }
        return 0;
    }
    /// <summary>
    /// How many runs ended at the given cumulative rating. Star values other than 1 to 3 give 0.
    /// </summary>
    public int GetStarRatingCountByLevel(int level, int star, bool hardMode = false)
    {
        LevelProgress lp = hardMode ? GetHardLevelProgress(level) : GetLevelProgress(level);
        if (lp != null)
        {
            int count = 0;
            switch(star)
            {
                case 1:
                    count = lp.oneStarCount;
                    break;
                case 2:
                    count = lp.twoStarCount;
                    break;
                case 3:
                    count = lp.threeStarCount;
                    break;
            }
            return count;
        }
        return 0;
    }
    /// <summary>
    /// Counter for condition 1, 2 or 3. Any other value or a missing record gives 0.
    /// </summary>
    public int GetConditionCountByLevel(int level, int condition, bool hardMode = false)
    {
        LevelProgress lp = hardMode ? GetHardLevelProgress(level) : GetLevelProgress(level);
        int count = 0;
        if(lp != null)
        {
            switch(condition)
            {
                case 1:
                    count = lp.conditionOne;
                    break;
                case 2:
                    count = lp.conditionTwo;
                    break;
                case 3:
                    count = lp.conditionThree;
                    break;
            }
        }
        return count;
    }
    public int GetLevelWinTime(int level)
    {
        LevelProgress lp = GetLevelProgress(level);
        if (lp != null)
        {
            return lp.winTimes;
        }
        return 0;
    }
    public int GetHardLevelWinTime(int level)
    {
        LevelProgress lp = GetHardLevelProgress(level);
        if (lp != null)
        {
            return lp.winTimes;
        }
        return 0;
    }
    public int GetLevelPlayedTimes(int level)
    {
        LevelProgress lp = GetLevelProgress(level);
        if(lp != null)
        {
            return lp.totalPlayedTimes;
        }
        return 0;
    }
    public int GetHardLevelPlayedTimes(int level)
    {
        LevelProgress lp = GetHardLevelProgress(level);
        if (lp != null)
        {
            return lp.totalPlayedTimes;
        }
        return 0;
    }
    /// <summary>
    /// Sums the best stars over normal and hard records into playerData.totalStar and returns the
    /// sum: 3 + 2 normal and 1 hard give 6. It changes player data without saving it; the value is
    /// written with the player section's next save.
    /// </summary>
    int SetTotalStar()
    {
        int totalStar = 0;
        for(int i = 0; i < playerProgress.levelProgress.Count; i++)
        {
            totalStar += playerProgress.levelProgress[i].star;
        }
        for(int i = 0; i < playerProgress.hardLevelProgress.Count; i++)
        {
            totalStar += playerProgress.hardLevelProgress[i].star;
        }
        playerData.totalStar = totalStar;
        return totalStar;
    }
    public int TotalStar
    {
        get
        {
            return playerData.totalStar;
        }
    }
    /// <summary>
    /// ResetData on weekly ResetWeeklyQuest
    /// </summary>
    public void ResetWeeklyPassedEndlessWaves()
    {
        // Zeroes the weekly endless-wave counter; CreateNewWeeklyQuestTime calls this when a new
        // week starts.
        playerProgress.weeklyPassedEndlessWaves = 0;
        SavePlayerProgress();
    }
    /// <summary>
    /// Save passed wave on Endless mode
    /// </summary>
    public void SaveWavePassEndless()
    {
        // Adds one passed wave to the weekly endless total.
        playerProgress.weeklyPassedEndlessWaves += 1;
        SavePlayerProgress();
    }
    /// <summary>
    /// Save if passedWave > maxWavePassed
    /// </summary>
    public void SaveHighestEndlessPassedWave(int wave)
    {
        // Keeps the best wave reached; lower or equal values are ignored.
        if (wave > playerProgress.maxEndlessPassedWave)
        {
            playerProgress.maxEndlessPassedWave = wave;
            SavePlayerProgress();
        }
    }
    public int GetHighestEndlessPassedWave()
    {
        return playerProgress.maxEndlessPassedWave;
    }
    /// <summary>
    /// Total number of passed wave on Endless mode
    /// </summary>
    public int GetWeeklyTotalPassedEndless()
    {
        return playerProgress.weeklyPassedEndlessWaves;
    }
    /// <summary>
    /// Counts a new session in memory; the progress section carries it on its next save.
    /// </summary>
    public void NewSession()
    {
        playerProgress.sessionCount += 1;
    }
    public int GetSessionCount()
    {
        return playerProgress.sessionCount;
    }
    /// <returns>Used</returns>
    public bool UseLootBox(int lootBoxId)
    {
        // Marks a loot box id as used. Returns true when it had already been used, and false the
        // first time, after recording it, so callers can grant the box only on false.
        if(playerProgress.usedLootBoxIds.Contains(lootBoxId))
        {
            return true;
        }
        playerProgress.usedLootBoxIds.Add(lootBoxId);
        SavePlayerProgress();
        return false;
    }
    /// <summary>
    /// Highest open normal level: starred records with positive level numbers, plus one, capped at
    /// 105. It counts starred records rather than the highest starred level, so starred levels 1, 2
    /// and 3 give 4, and so do starred levels 1, 2 and 9.
    /// </summary>
    public int GetMaxLevel()
    {
        int max = (playerProgress.levelProgress.Where(lp => lp.star > 0 && lp.level > 0)).Count() + 1;
        return max > 105 ? 105 : max;
    }
    /// <summary>
    /// Hard-mode version of GetMaxLevel, capped at 17.
    /// </summary>
    public int GetMaxHardLevel()
    {
        int max = (playerProgress.hardLevelProgress.Where(lp => lp.star > 0 && lp.level > 0)).Count() + 1;
        return max > 17 ? 17 : max;
    }
    /// <summary>
    /// One less than the relevant max level, floored at 0. This equals the number of starred
    /// levels, capped at 104 in normal mode and 16 in hard mode; three starred normal levels give
    /// 3.
    /// </summary>
    public int GetLevelMaxCurrent(bool isHard)
    {
        int max = 0;
        if (isHard)
        {
            max = GetMaxHardLevel();
        }
        else
        {
            max = GetMaxLevel();
        }
        max--;
        if (max < 0)
        {
            max = 0;
        }
        return max;
    }
    /// <summary>
    /// Stores the chosen ship id without checking ownership and posts SET_INFO_PILOT.
    /// </summary>
    public void SetCurrentSelectedShipId(int shipId)
    {
        playerProgress.currentSelectedShipId = shipId;
        SavePlayerProgress();
        EventDispatcher.Instance.PostEvent(EventID.SET_INFO_PILOT);
    }
    public int CurrentSelectedShipId
    {
        get
        {
            return playerProgress.currentSelectedShipId;
        }
    }
    /// <summary>
    /// Sets the first drone slot. Empty clears it, an owned drone is selected, and an unowned name
    /// leaves the slot as it was. A save and SET_INFO_PILOT follow only when the slot actually
    /// changed. Neither setter checks the other slot, so one drone may fill both.
    /// </summary>
    public void SelectDrone1(DRONE_NAME droneName)
    {
        DRONE_NAME prevDrone = playerProgress.drone1Selected;
        if (droneName.Equals(DRONE_NAME.Empty))
        {
            playerProgress.drone1Selected = DRONE_NAME.Empty;
        }
        else if(GetDroneI(droneName) != null)
        {
            playerProgress.drone1Selected = droneName;
        }
        if (!playerProgress.drone1Selected.Equals(prevDrone))
        {
            SavePlayerProgress();
            EventDispatcher.Instance.PostEvent(EventID.SET_INFO_PILOT);
        }
    }
    /// <summary>
    /// Second-slot counterpart of SelectDrone1 with the same rules.
    /// </summary>
    public void SelectDrone2(DRONE_NAME droneName)
    {
        DRONE_NAME prevDrone = playerProgress.drone2Selected;
        if (droneName.Equals(DRONE_NAME.Empty))
        {
            playerProgress.drone2Selected = DRONE_NAME.Empty;
        }
        else if(GetDroneI(droneName) != null)
        {
            playerProgress.drone2Selected = droneName;
        }
        if (!playerProgress.drone2Selected.Equals(prevDrone))
        {
            SavePlayerProgress();
            EventDispatcher.Instance.PostEvent(EventID.SET_INFO_PILOT);
        }
    }
    /// <summary>
    /// Slot 0 gives the first slot's drone data and any other slot the second's. Null when no owned
    /// drone matches the slot's name.
    /// </summary>
    public DroneI DroneSelected(int slot)
    {
        if (slot == 0) return GetDroneI(playerProgress.drone1Selected);
        return GetDroneI(playerProgress.drone2Selected);
    }
    //For GUI resolution
    public DRONE_NAME SelectedDrone(int slot)
    {
        // Returns the slot's stored drone name without checking that the drone is owned.
        if (slot == 0) return playerProgress.drone1Selected;
        else return playerProgress.drone2Selected;
    }
    //Player Inapp//////////////////////////////////
    void NewPlayerInapp()
    {
        // Starts purchase tracking with zero totals and empty product and daily-gift lists, then
        // saves.
        playerInapp = new PlayerInapp();
        playerInapp.totalPayment = 0;
        playerInapp.totalValues = 0;
        playerInapp.inappDatas = new List<InappData>();
        playerInapp.dailyGiftPacks = new List<DailyGiftPack>();
        SavePlayerInapp1();
    }
    public string GetPlayerInappJson()
    {
        return JsonConvert.SerializeObject(playerInapp);
    }
    /// <summary>
    /// Replaces the purchase section from encrypted JSON. Empty or failing input gives empty
    /// purchase data.
    /// </summary>
    public void SetPlayerInappFromJson(string json)
    {
        if (json == string.Empty)
        {
            NewPlayerInapp();
        }
        else
        {
            try
            {
                json = Static.Decrypt(json);
                playerInapp = JsonConvert.DeserializeObject<PlayerInapp>(json);
            }
            catch (Exception e)
            {
                NewPlayerInapp();
                Debug.Log(e.Message);
            }
        }
        SavePlayerInapp();
    }
    void LoadPlayerInapp()
    {
        string json = LoadData("03");
        if (json == string.Empty) NewPlayerInapp();
        else
        {
            try
            {
                playerInapp = JsonConvert.DeserializeObject<PlayerInapp>(json);
            }
            catch (Exception e)
            {
                NewPlayerInapp();
                Debug.Log(e.Message);
            }
        }
    }
    void SavePlayerInapp()
    {
    }
    /// <summary>
    /// Writes the purchase section to key "03".
    /// </summary>
    void SavePlayerInapp1()
    {
        string json = JsonConvert.SerializeObject(playerInapp);
        SaveData("03", json);
    }
    /// <summary>
    /// First purchase record for a product id, or null when never bought.
    /// </summary>
    InappData GetInappData(string productId)
    {
        return playerInapp.inappDatas.Where(id => id.productId.Equals(productId)).FirstOrDefault<InappData>();
    }
    public bool IsProductPurchased(string productId)
    {
        if (GetInappData(productId) == null) return false;
        return true;
    }
    /// <summary>
    /// Records one purchase. It bumps the count and adds value and price to the product and to the
    /// lifetime totals. A negative expireDays marks the product permanent (-1), and 0 stores 0. A
    /// positive count starts from now if the old expiry has passed, and extends it otherwise. Seven
    /// days is 604,800 seconds, so a 7-day pack bought with 2 days left leaves 9.
    /// </summary>
    public void Purchase(string productId, float value, float price, float expireDays = 0)
    {
        InappData id = GetInappData(productId);
        if(id == null)
        {
            id = new InappData();
            id.expireTime = 0;
            id.productCost = 0;
            id.productValue = 0;
            id.purchaseTimes = 0;
            id.productId = productId;
            playerInapp.inappDatas.Add(id);
        }
        id.purchaseTimes++;
        id.productValue += value;
        id.productCost += price;
        if(expireDays < 0)
            id.expireTime = -1;
        else if(expireDays == 0)
            id.expireTime = 0;
        else if (id.expireTime < Static.CurrentTimeInSecond)
        {
            id.expireTime = (int)(Static.CurrentTimeInSecond + expireDays * 24f * 60f * 60f);
        }
        else
        {
            id.expireTime += (int)(expireDays * 24f * 60f * 60f);
        }
        playerInapp.totalPayment += price;
        playerInapp.totalValues += value;
        SavePlayerInapp();
    }
    public float GetTotalPayment()
    {
        return playerInapp.totalPayment;
    }
    public float GetTotalValue()
    {
        return playerInapp.totalValues;
    }
    public float GetProductPayment(string productId)
    {
        InappData id = GetInappData(productId);
        if(id != null)
        {
            return id.productCost;
        }
        return 0;
    }
    public float GetProductValues(string productId)
    {
        InappData id = GetInappData(productId);
        if (id != null)
        {
            return id.productValue;
        }
        return 0;
    }
    public int GetProductPurchaseTimes(string productId)
    {
        InappData id = GetInappData(productId);
        if (id != null)
        {
            return id.purchaseTimes;
        }
        return 0;
    }
    /// <summary>
    /// Returns false while a purchased product is permanent (negative expiry) or its expiry is
    /// still ahead. Returns true when the product was never bought, stores 0, or has expired.
    /// </summary>
    public bool CheckExpiredPack(string productId)
    {
        InappData id = GetInappData(productId);
        if(id != null)
        {
            if(id.expireTime < 0)
            {
                return false; //Inapp
            }

            if(id.expireTime - Static.CurrentTimeInSecond > 0)
            {
                return false;//Inapp
            }
        }
        return true; //Pack
    }
    /// <summary>
    /// Starts or restarts a daily gift pack with rewardDays remaining. The last receipt time
    /// becomes today's local midnight, as seconds from the Unix epoch to that wall-clock time, so
    /// days count from midnight.
    /// </summary>
    public void PurchaseDailyGiftPack(string productId, int rewardDays)
    {
        DailyGiftPack dgp = playerInapp.dailyGiftPacks.Where(d => d.productId.Equals(productId)).FirstOrDefault<DailyGiftPack>();
        if (dgp == null)
        {
            dgp = new DailyGiftPack();
            dgp.productId = productId;
            playerInapp.dailyGiftPacks.Add(dgp);
        }
        dgp.remainDays = rewardDays;
        DateTime dt = DateTime.Now;
        // Subtracting the hours, minutes and seconds leaves local midnight plus any sub-second
        // part. Every day-aligned stamp in this class uses the same steps.
        TimeSpan ts = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
        dt = dt.Subtract(ts);
        dgp.recieveCrystalTime = (int)(dt - new DateTime(1970, 1, 1)).TotalSeconds;
        SaveTrackingData();
    }
    /// <summary>
    /// Marks a day's crystals as taken. The receipt time moves to today's midnight and remainDays
    /// drops by daysRecieved, floored at 0. Unknown products are ignored.
    /// </summary>
    public void RecieveDailyCrystal(string productId, int daysRecieved)
    {
        DailyGiftPack dgp = playerInapp.dailyGiftPacks.Where(d => d.productId.Equals(productId)).FirstOrDefault<DailyGiftPack>();
        if (dgp != null)
        {
            DateTime dt = DateTime.Now;
            TimeSpan ts = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
            dt = dt.Subtract(ts);
            dgp.recieveCrystalTime = (int)(dt - new DateTime(1970, 1, 1)).TotalSeconds;
            if (dgp.remainDays > 0)
            {
                dgp.remainDays -= daysRecieved;
                if (dgp.remainDays < 0) dgp.remainDays = 0;
            }
            SaveTrackingData();
        }
    }
    /// <summary>
    /// Whole days whose crystals are waiting; it needs both a purchase record and a gift record. A
    /// permanent product gives the days since the last receipt. A product with a positive expiry
    /// gives the same, capped at remainDays. A stamp at midnight and now 58 hours later gives 2.
    /// Expiry 0 or no days left gives 0.
    /// </summary>
    public int GetDaysForDailyCrystalPack(string productId)
    {
        InappData id = GetInappData(productId);
        if(id == null) return 0;
        DailyGiftPack dgp = playerInapp.dailyGiftPacks.Where(d => d.productId.Equals(productId)).FirstOrDefault<DailyGiftPack>();
        if(dgp != null)
        {
            if (id.expireTime < 0)
            {
                // Dividing by 86,400 in floats and truncating gives whole days. A negative
                // difference, as after the clock moves back, is floored at 0.
                int r = (int)((Static.CurrentTimeInSecond - dgp.recieveCrystalTime) / 60f / 60f / 24f);
                if (r < 0) r = 0;
                return r;
            }
            else if(id.expireTime > 0 && dgp.remainDays > 0)
            {
                int r = (int)((Static.CurrentTimeInSecond - dgp.recieveCrystalTime) / 60f / 60f / 24f);
                if (r < 0) r = 0;
                if (r > dgp.remainDays) return dgp.remainDays;
                return r;
            }
        }
        return 0;
    }
    //PlayerTrackingData//////////////////////////////////
    void NewTrackingData()
    {
        // Resets all timers, offers and counters. The two evolve-pack ship ids use -1 for none,
        // and both unlock progressions start at level 1.
        trackingData = new TrackingData();
        trackingData.questCounts = new List<QuestCount>();
        trackingData.dailyQuestCreateTime = 0;
        trackingData.weeklyQuestCreateTime = 0;
        trackingData.supplyShopCreateTime = 0;
        trackingData.StarterPackCreateTime = 0;
        trackingData.SurvivalKitPackCreateTime = 0;
        trackingData.EnhancementPackCreateTime = 0;
        trackingData.BravePackCreateTime = 0;
        trackingData.EvolveRareShipPackCreateTime = 0;
        trackingData.EvolveEpicShipPackCreateTime = 0;
        trackingData.CanOfferStarterPack = 0;
        trackingData.CanOfferBravePack = 0;
        trackingData.CanOfferSurvivalKit = 0;
        trackingData.CanOfferEnhancement = 0;
        trackingData.CanOfferEvolveRare = 0;
        trackingData.CanOfferEvolveEpic = 0;
        trackingData.staterPack1stWinLevel = false;
        trackingData.levelShowRating = 0;
        trackingData.subscriptionStartTime = 0;
        trackingData.subscriptionEndTime = 0;
        trackingData.shipIdCurrentEvolveRarePack = -1;// Invalid;
        trackingData.shipIdCurrentEvolveEpicPack = -1;// Invalid;
        trackingData.sumBoughtStarterPack = 0;
        trackingData.sumPurchasedIAP = 0;
        trackingData.sumShipCanEvolve = 0;
        trackingData.offersReviveCreateTime = 0;
        trackingData.sumRevivePerHour = 0;
        trackingData.isViewedNotiAdsSupplyBox = false;

        trackingData.currentLevelUnlockProgression = 1;
        trackingData.currentHardLevelUnlockProgression = 1;
        trackingData.progressionCounts = new List<ProgressionCount>();
        trackingData.dailyGiftProgress = new DailyGiftProgress();
        trackingData.endlessRewardTracking = new EndlessRewardTracking();
        trackingData.playerFbName = string.Empty;
        trackingData.countSendGiftCode = 0;
        trackingData.listGiftCodeReceved = string.Empty;
        trackingData.__FB_FRIENDS__ = new List<string>();
        trackingData.tutorialQueue = new List<TutorialData>();
        trackingData.tutorialSuccess = new List<TutorialData>();
        trackingData.tutorialStep = 0;
        trackingData.enableTutorial = false;
        trackingData.adsSupplyShopCreateTime = 0;
        trackingData.listGiftCodeClaimed = new List<string>();
        trackingData.dayOfReceiveNotify = 0;
        trackingData.map4BoxFocus = new Dictionary<BOX_TYPE, int>();
        trackingData.maxResetSupplyShop = 0;
        trackingData.dayResetSupplyShop = 0;
        SaveTrackingData1();
    }
    public string GetTrackingJson()
    {
        return JsonConvert.SerializeObject(trackingData);
    }
    /// <summary>
    /// Replaces the tracking section from encrypted JSON. Empty or failing input resets tracking.
    /// </summary>
    public void SetTrackingFromJson(string json)
    {
        if (json == string.Empty)
        {
            NewTrackingData();
        }
        else
        {
            try
            {
                json = Static.Decrypt(json);
                trackingData = JsonConvert.DeserializeObject<TrackingData>(json);
            }
            catch (Exception e)
            {
                NewTrackingData();
                Debug.Log(e.Message);
            }
        }
        SaveTrackingData();
    }
    public void SaveTrackingData()
    {
    }
    /// <summary>
    /// Writes tracking to key "04".
    /// </summary>
    public void SaveTrackingData1()
    {
        string json = JsonConvert.SerializeObject(trackingData);
        SaveData("04", json);
    }
    public void LoadTrackingData()
    {
        string json = LoadData("04");
        if (json == string.Empty) NewTrackingData();
        else
        {
            try
            {
                trackingData = JsonConvert.DeserializeObject<TrackingData>(json);
            }
            catch (Exception e)
            {
                NewTrackingData();
                Debug.Log(e.Message);
            }
        }
    }
    /// <summary>
    /// Counts one completion for the pair of quest mode and quest, creating the counter at 0 first.
    /// </summary>
    public void CountFinishQuest(string questMode, string quest)
    {
        QuestCount qc = trackingData.questCounts.Where(q => q.questMode.Equals(questMode) && q.quest.Equals(quest)).FirstOrDefault<QuestCount>();
        if (qc == null)
        {
            qc = new QuestCount();
            qc.questMode = questMode;
            qc.quest = quest;
            qc.count = 0;
            trackingData.questCounts.Add(qc);
        }
        qc.count += 1;
        SaveTrackingData();
    }
    /// <summary>
    /// Sets the pair's counter to 0, creating it if absent.
    /// </summary>
    public void ResetCountFinishQuest(string questMode, string quest)
    {
        QuestCount qc = trackingData.questCounts.Where(q => q.questMode.Equals(questMode) && q.quest.Equals(quest)).FirstOrDefault<QuestCount>();
        if (qc == null)
        {
            qc = new QuestCount();
            qc.questMode = questMode;
            qc.quest = quest;
            qc.count = 0;
            trackingData.questCounts.Add(qc);
        }
        qc.count = 0;
        SaveTrackingData();
    }
    public int GetFinishQuestCount(string questMode, string quest)
    {
        QuestCount qc = trackingData.questCounts.Where(q => q.questMode.Equals(questMode) && q.quest.Equals(quest)).FirstOrDefault<QuestCount>();
        if(qc != null)
        {
            return qc.count;
        }
        return 0;
    }
    /// <summary>
    /// Stamps the daily quests with today's local midnight, so the refresh in IsRefreshDailyQuest
    /// counts from midnight rather than from creation.
    /// </summary>
    public void CreateNewDailyQuestTime()
    {
        DateTime dt = DateTime.Now;
        TimeSpan ts = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
        dt = dt.Subtract(ts);
        trackingData.dailyQuestCreateTime = (int)(dt - new DateTime(1970, 1, 1)).TotalSeconds;
        SaveTrackingData();
    }
    /// <summary>
    /// True once more than 86,400 seconds have passed since the stamp, so a midnight stamp
    /// refreshes one second after the following midnight. Each time it returns true it also zeroes
    /// the gift-code send count in memory.
    /// </summary>
    public bool IsRefreshDailyQuest()
    {
        int refreshTime = 24 * 60 * 60; //24 hours
        int currentTime = Static.CurrentTimeInSecond;
        if (currentTime - trackingData.dailyQuestCreateTime > refreshTime)
        {
            trackingData.countSendGiftCode = 0;
            return true;
        }
        return false;
    }
    public int GetCountSendGiftCode() {

        return trackingData.countSendGiftCode;
    }
    public void CountSendGiftCode() {

        trackingData.countSendGiftCode++;
        SaveTrackingData();
    }
    public string GetListGiftCodeReceved() {

        return trackingData.listGiftCodeReceved;
    }
    /// <summary>
    /// Appends the code and a comma to a comma-terminated string, so three codes read A,B,C, with a
    /// trailing comma. Trim only strips surrounding whitespace.
    /// </summary>
    public void AddGiftCodeReceved(string giftCode) {

        trackingData.listGiftCodeReceved += (giftCode +",");
        trackingData.listGiftCodeReceved = trackingData.listGiftCodeReceved.Trim();
        SaveTrackingData();
    }
    /// <summary>
    /// Removes every occurrence of the code with its trailing comma. Nothing is saved if that text
    /// is absent.
    /// </summary>
    public void RemoveGiftCodeReceved(string giftCode) {

        string giftCodeTemp = (giftCode + ",");
        if (trackingData.listGiftCodeReceved.Contains(giftCodeTemp)) {
            string listGifCode = trackingData.listGiftCodeReceved.Replace(giftCodeTemp,string.Empty);
            trackingData.listGiftCodeReceved = listGifCode.Trim();
            SaveTrackingData();
        }
    }
    public List<string> GetListFriendsFB() {

        return trackingData.__FB_FRIENDS__;
    }
    /// <summary>
    /// Adds a friend id once; repeats are ignored.
    /// </summary>
    public void AddFriendFB(string idFriend) {

        if (!trackingData.__FB_FRIENDS__.Contains(idFriend)) {
            trackingData.__FB_FRIENDS__.Add(idFriend);
            SaveTrackingData();
        }
    }
    public List<TutorialData> GetTutorialQueue() {

        return trackingData.tutorialQueue;
    }
    public List<TutorialData> GetTutorialSuccess()
    {

        return trackingData.tutorialSuccess;
    }
    /// <summary>
    /// With addQueue true, adds a tutorial to the queue if absent; with false, removes it if
    /// present. Saves only on a change.
    /// </summary>
    public void ChangeTutorialQueue(TutorialData tut, bool addQueue)
    {
        if (addQueue)
        {
            if (!trackingData.tutorialQueue.Contains(tut))
            {
                trackingData.tutorialQueue.Add(tut);
                SaveTrackingData();
            }
        }
        else
        {
            if (trackingData.tutorialQueue.Contains(tut))
            {
                trackingData.tutorialQueue.Remove(tut);
                SaveTrackingData();
            }
        }
    }
    /// <summary>
    /// Moves a tutorial from the queue to the completed list. BackToCampaign is queued when all of
    /// these hold: the tutorial is newly completed, tutorials are enabled, BackToCampaign is
    /// neither done nor queued, and the finished step is not BackToCampaign, Booster or
    /// SelectNewShip. The queue is then reversed so BackToCampaign comes first, the step resets to
    /// 0 and UPDATE_STATE_TUTORIAL is posted. Reversing also flips the order of other queued
    /// entries.
    /// </summary>
    public void AddTutorialSuccess(TutorialData tut) {
        bool shouldSave = false;
        if (trackingData.tutorialQueue.Contains(tut))
        {
            trackingData.tutorialQueue.Remove(tut);
            shouldSave = true;
        }
        if (!trackingData.tutorialSuccess.Contains(tut))
        {
            trackingData.tutorialSuccess.Add(tut);
            shouldSave = true;

            if (!trackingData.tutorialSuccess.Contains(TutorialData.BackToCampaign) && !trackingData.tutorialQueue.Contains(TutorialData.BackToCampaign) && (tut != TutorialData.BackToCampaign)
                && (tut != TutorialData.Booster) && tut != TutorialData.SelectNewShip && GameData.Instance.dataKeeper.GetEnableTutorial())
            {
                ChangeTutorialQueue(TutorialData.BackToCampaign, true);
                trackingData.tutorialQueue.Reverse();
                SaveTrackingData();

                // The step reset and the enable check go through GameData.Instance.dataKeeper, the
                // global instance.
                GameData.Instance.dataKeeper.SetTutorialStep(0);
                EventDispatcher.Instance.PostEvent(EventID.UPDATE_STATE_TUTORIAL);
            }
        }
        if (shouldSave) SaveTrackingData();
    }
    public int GetTutorialStep() {

        return trackingData.tutorialStep;
    }
    public void SetTutorialStep(int value) {
        trackingData.tutorialStep = value;
        SaveTrackingData();
    }
    public bool GetEnableTutorial() {

        return trackingData.enableTutorial;
    }
    public void ChangeEnableTutorial(bool enable) {
        trackingData.enableTutorial = enable;
        SaveTrackingData();
    }

    /// <summary>
    /// Stamps the weekly quests with today's midnight and clears the weekly endless-wave counter.
    /// </summary>
    public void CreateNewWeeklyQuestTime()
    {
        DateTime dt = DateTime.Now;
        TimeSpan ts = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
        dt = dt.Subtract(ts);
        trackingData.weeklyQuestCreateTime = (int)(dt - new DateTime(1970, 1, 1)).TotalSeconds;
        SaveTrackingData();
        ResetWeeklyPassedEndlessWaves();
    }
    /// <summary>
    /// True once more than 604,800 seconds (seven days) have passed since the weekly stamp.
    /// </summary>
    public bool IsRefreshWeekyQuest()
    {
        int refreshTime = 7 * 24 * 60 * 60; //7 days
        int currentTime = Static.CurrentTimeInSecond;
        if (currentTime - trackingData.weeklyQuestCreateTime > refreshTime)
        {

            return true;
        }
        return false;
    }
    /// <summary>
    /// Restarts the supply shop timer now; with noChangeAds false, the ads shop timer restarts too.
    /// </summary>
    public void CreateNewSupplyShopTime(bool noChangeAds)
    {
        trackingData.supplyShopCreateTime = Static.CurrentTimeInSecond;
        if(noChangeAds)
        {
            
        }
        else
        {
            trackingData.adsSupplyShopCreateTime = Static.CurrentTimeInSecond;
        }
        SaveTrackingData();
    }

    public void AddListGiftCodeClaimed(string giftcode) {

        if (!trackingData.listGiftCodeClaimed.Contains(giftcode)) {
            trackingData.listGiftCodeClaimed.Add(giftcode);
            SaveTrackingData();
        }
    }
    public long GetDayOfReceiveNotify() {

        return trackingData.dayOfReceiveNotify;
    }

    public Dictionary<BOX_TYPE,int> GetMap4Focus()
    {
        return trackingData.map4BoxFocus;
    }
    
    /// <summary>
    /// Adds value to a box type's counter, creating it on first use. When the total exceeds 4 it is
    /// reset to 0 and true is returned. A counter at 3 plus 2 resets and returns true, while
    /// reaching exactly 4 returns false.
    /// </summary>
    public bool CountMap4Focus(BOX_TYPE key,int value)
    {
        if (trackingData.map4BoxFocus.Keys.Contains(key))
        {
            trackingData.map4BoxFocus[key] = trackingData.map4BoxFocus[key] + value;
        }
        else
        {
            trackingData.map4BoxFocus.Add(key, value);
        }

        if (trackingData.map4BoxFocus[key] > 4)
        {
            trackingData.map4BoxFocus[key] = 0;
            return true;
        }
        SaveTrackingData();
        return false;
    }


    /// <summary>
    /// Zeroes a box type's counter if present and leaves unknown keys absent.
    /// </summary>
    public void ResetItemMap4Focus(BOX_TYPE key)
    {
        if (trackingData.map4BoxFocus.Keys.Contains(key))
        {
            trackingData.map4BoxFocus[key] = 0;
        }

        SaveTrackingData();
    }

    public void SetDayOfReceiveNotify(long day) {
        trackingData.dayOfReceiveNotify = day;
        SaveTrackingData();
    }
    public List<string> GetListGiftCodeClaimed() {

        return trackingData.listGiftCodeClaimed;
    }
    /// <summary>
    /// True when the shop's creation time lies in the future, as after the device clock moves back,
    /// or once more than 14,400 seconds (4 hours) have passed.
    /// </summary>
    public bool IsRefreshSupplyShop()
    {
        if(trackingData.supplyShopCreateTime > Static.CurrentTimeInSecond)
        {
            return true;
        }
        int refreshTime = 4 * 60 * 60; //4 hours
        if (Static.CurrentTimeInSecond - trackingData.supplyShopCreateTime > refreshTime)
        {
            return true;
        }
        return false;
    }

    public void CreateAdsSupplyShopTime()
    {
        trackingData.adsSupplyShopCreateTime = Static.CurrentTimeInSecond;
        SaveTrackingData();
    }
    /// <summary>
    /// Same rule as IsRefreshSupplyShop, with a 2-hour window for the ads shop.
    /// </summary>
    public bool IsRefreshAdsSupplyShop()
    {
        if(trackingData.adsSupplyShopCreateTime > Static.CurrentTimeInSecond)
        {
            return true;
        }
        int refreshTime = 2 * 60 * 60; //2 hours
        if (Static.CurrentTimeInSecond - trackingData.adsSupplyShopCreateTime > refreshTime)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Seconds left in the 4-hour window, negative once overdue; one hour after creation gives
    /// 10,800.
    /// </summary>
    public int GetTimeRemainSupplyShopReset()
    {
        int refreshTime = 4 * 60 * 60; //4 hours
        return refreshTime - (Static.CurrentTimeInSecond - trackingData.supplyShopCreateTime);
    }

    /// <summary>
    /// Seconds left in the 2-hour ads window, negative once overdue.
    /// </summary>
    public int GetTimeRemainAdsSupplyShopReset()
    {
        int refreshTime = 2 * 60 * 60; //2 hours
        return refreshTime - (Static.CurrentTimeInSecond - trackingData.adsSupplyShopCreateTime);
    }


    /// <summary>
    /// Unlike the other pack timers, the starter pack takes its start time from the caller.
    /// </summary>
    public void CreateStarterPackTime(int time)
    {
        trackingData.StarterPackCreateTime = time;
        SaveTrackingData();
    }
    public void CreateSurvivalKitPackTime()
    {
        trackingData.SurvivalKitPackCreateTime = Static.CurrentTimeInSecond;
        SaveTrackingData();
    }
    public void CreateEnhancementPackTime()
    {
        trackingData.EnhancementPackCreateTime = Static.CurrentTimeInSecond;
        SaveTrackingData();
    }
    public void CreateBravePackTime()
    {
        trackingData.BravePackCreateTime = Static.CurrentTimeInSecond;
        SaveTrackingData();
    }
    public void CreateEvolveRareShipPackTime()
    {
        trackingData.EvolveRareShipPackCreateTime = Static.CurrentTimeInSecond;
        SaveTrackingData();
    }
    public void CreateEvolveEpicShipPackTime()
    {
        trackingData.EvolveEpicShipPackCreateTime = Static.CurrentTimeInSecond;
        SaveTrackingData();
    }

    /// <summary>
    /// Returns the starter pack start time. With createStartTime true and no time yet (0 or less),
    /// it stamps now first, so the first opting-in call fixes the start. The pack getters below
    /// follow the same rule.
    /// </summary>
    public int GetStarterPackTime(bool createStartTime = false)
    {
        if(createStartTime && trackingData.StarterPackCreateTime <= 0)
        {
            trackingData.StarterPackCreateTime = Static.CurrentTimeInSecond;
            SaveTrackingData();
        }
        return trackingData.StarterPackCreateTime;
    }

    public int GetSurvivalKitPackTime(bool createStartTime = false)
    {
        if (createStartTime && trackingData.SurvivalKitPackCreateTime <= 0)
        {
            trackingData.SurvivalKitPackCreateTime = Static.CurrentTimeInSecond;
            SaveTrackingData();
        }
        return trackingData.SurvivalKitPackCreateTime;
    }
    public int GetEnhancementPackTime(bool createStartTime = false)
    {
        if (createStartTime && trackingData.EnhancementPackCreateTime <= 0)
        {
            trackingData.EnhancementPackCreateTime = Static.CurrentTimeInSecond;
            SaveTrackingData();
        }
        return trackingData.EnhancementPackCreateTime;
    }
    public int GetBravePackTime(bool createStartTime = false)
    {
        if (createStartTime && trackingData.BravePackCreateTime <= 0)
        {
            trackingData.BravePackCreateTime = Static.CurrentTimeInSecond;
            SaveTrackingData();
        }
        return trackingData.BravePackCreateTime;
    }

    public int GetEvolveRareShipPackTime(bool createStartTime = false)
    {
        if (createStartTime && trackingData.EvolveRareShipPackCreateTime <= 0)
        {
            trackingData.EvolveRareShipPackCreateTime = Static.CurrentTimeInSecond;
            SaveTrackingData();
        }
        return trackingData.EvolveRareShipPackCreateTime;
    }

    public int GetEvolveEpicShipPackTime(bool createStartTime = false)
    {
        if (createStartTime && trackingData.EvolveEpicShipPackCreateTime <= 0)
        {
            trackingData.EvolveEpicShipPackCreateTime = Static.CurrentTimeInSecond;
            SaveTrackingData();
        }
        return trackingData.EvolveEpicShipPackCreateTime;
    }

    /// <summary>
    /// The default -1 only reads; any other value is stored first. The CheckCanOffer methods below
    /// share this rule.
    /// </summary>
    public int CheckCanOfferStarterPack(int value = -1)
    {
        if(value != -1)
        {
            trackingData.CanOfferStarterPack = value;
            SaveTrackingData();
        }
        return trackingData.CanOfferStarterPack;
    }

    public int CheckCanOfferBravePack(int value = -1)
    {
        if (value != -1)
        {
            trackingData.CanOfferBravePack = value;
            SaveTrackingData();
        }
        return trackingData.CanOfferBravePack;
    }

    public int CheckCanOfferSurvivalKit(int value = -1)
    {
        if (value != -1)
        {
            trackingData.CanOfferSurvivalKit = value;
            SaveTrackingData();
        }
        return trackingData.CanOfferSurvivalKit;
    }
    public int CheckCanOfferEnhancement(int value = -1)
    {
        if (value != -1)
        {
            trackingData.CanOfferEnhancement = value;
            SaveTrackingData();
        }
        return trackingData.CanOfferEnhancement;
    }
    public int CheckCanOfferEvolveRare(int value = -1)
    {
        if (value != -1)
        {
            trackingData.CanOfferEvolveRare = value;
            SaveTrackingData();
        }
        return trackingData.CanOfferEvolveRare;
    }
    public int CheckCanOfferEvolveEpic(int value = -1)
    {
        if (value != -1)
        {
            trackingData.CanOfferEvolveEpic = value;
            SaveTrackingData();
        }
        return trackingData.CanOfferEvolveEpic;
    }

    /// <summary>
    /// Stores the player's display name and posts SET_INFO_PILOT.
    /// </summary>
    public void SetPlayerFbName(string playerName)
    {
        trackingData.playerFbName = playerName;
        SaveTrackingData();
        EventDispatcher.Instance.PostEvent(EventID.SET_INFO_PILOT);
    }
    public string GetPlayerFbName()
    {
        return trackingData.playerFbName;
    }
    /// <summary>
    /// 1000 is the read-only default. Any other value, including -1 for none, is stored first; the
    /// epic-pack variant below works the same way.
    /// </summary>
    public int GetSetShipIdCurrentEvolveRarePack(int value = 1000)
    {
        if(value != 1000)
        {
            trackingData.shipIdCurrentEvolveRarePack = value;
            SaveTrackingData();
        }
        return trackingData.shipIdCurrentEvolveRarePack;
    }
    public int GetSetShipIdCurrentEvolveEpicPack(int value = 1000)
    {
        if (value != 1000)
        {
            trackingData.shipIdCurrentEvolveEpicPack = value;
            SaveTrackingData();
        }
        return trackingData.shipIdCurrentEvolveEpicPack;
    }

    /// <summary>
    /// Starts a new revive-offer window now and clears its revive count.
    /// </summary>
    public void CreateTimeOffersRevive()
    {
        trackingData.offersReviveCreateTime = Static.CurrentTimeInSecond;
        trackingData.sumRevivePerHour = 0;
        SaveTrackingData();
    }
    public int GetTimeOffersRevive()
    {
        return trackingData.offersReviveCreateTime;
    }
    public void CountRevivePerHour()
    {
        trackingData.sumRevivePerHour++;
        SaveTrackingData();
    }
    public int GetSumRevivePerHour()
    {
        return trackingData.sumRevivePerHour;
    }
    /// <summary>
    /// Starts a 30-day subscription, with the end set to the start plus 2,592,000 seconds.
    /// </summary>
    public void CreateSubscriptionPackPurchaseTime()
    {
        trackingData.subscriptionStartTime = Static.CurrentTimeInSecond;
        trackingData.subscriptionEndTime = Static.CurrentTimeInSecond + 30*86400;
        SaveTrackingData();
    }
    public bool IsActiveSubscription()
    {
        if(Static.CurrentTimeInSecond - trackingData.subscriptionEndTime > 0)
        {
            return true;
        }
        return false;
    }
    public void CountPurchasedIAP()
    {
        trackingData.sumPurchasedIAP++;
        SaveTrackingData();
    }
    public int GetSumPurchasedIAP()
    {
        return trackingData.sumPurchasedIAP;
    }
    /// <summary>
    /// Whole days since the subscription start, clamped to 0 through 30, or 0 when the end is not
    /// after the start. A start 2.5 days ago gives 2.
    /// </summary>
    public int NumberDayBonusSubscriptionPack()
    {
        if(trackingData.subscriptionEndTime > trackingData.subscriptionStartTime)
        {
            int remainSecond = 24 * 60 * 60; //1 days
            int day = (Static.CurrentTimeInSecond - trackingData.subscriptionStartTime) / remainSecond;
            if (day >= 30)
            {
                day = 30;
            }
            else if (day <= 0)
            {
                day = 0;
            }
            return day;
        }
        return 0;
    }
    /// <summary>
    /// Advances the start by the whole days counted so the partial day carries over. After 2.5 days
    /// the start moves 172,800 seconds later, and the count reads 0 until another full day passes.
    /// At 30 or more days the start jumps to the end, after which NumberDayBonusSubscriptionPack
    /// returns 0.
    /// </summary>
    public void SetDayBonusSubscriptionPackWhenReceved()
    {
        if(trackingData.subscriptionEndTime > trackingData.subscriptionStartTime)
        {
            int remainSecond = 24 * 60 * 60;
            int day = (Static.CurrentTimeInSecond - trackingData.subscriptionStartTime) / remainSecond;
            if (day >= 30)
            {
                day = 30;
                trackingData.subscriptionStartTime = trackingData.subscriptionEndTime;
                SaveTrackingData();
            }
            else if (day > 0)
            {
                trackingData.subscriptionStartTime += day * remainSecond;
                SaveTrackingData();
            }
            else
            {
                day = 0;
            }
        }
    }
    /// <summary>
    /// Formats the end time minus now with Static.FormatTime; after the end that input is negative.
    /// </summary>
    public string GetTimeBonusSubscriptionRemain()
    {
        int remainSecond = trackingData.subscriptionEndTime - Static.CurrentTimeInSecond;
        return Static.FormatTime(remainSecond);
    }
    /// <summary>
    /// Use when Complete Level Campaign
    /// </summary>
    public void SetCurrentLevelUnlock(int level)
    {
        // Raises the unlocked campaign level. Lower values are ignored, and equal ones rewrite the
        // same value.
        if(level >= trackingData.currentLevelUnlockProgression)
        {
            trackingData.currentLevelUnlockProgression = level;
            SaveTrackingData();
        }
    }
    /// <summary>
    /// A negative stored value is corrected to 0 in memory before returning.
    /// </summary>
    public int GetCurrentLevelUnlockProgression()
    {
        if (trackingData.currentLevelUnlockProgression < 0) trackingData.currentLevelUnlockProgression = 0;
        return trackingData.currentLevelUnlockProgression;
    }
    /// <summary>
    /// Use when Complete HardLevel Campaign
    /// </summary>
    public void SetCurrentHardLevelUnlock(int level)
    {
        if (level >= trackingData.currentHardLevelUnlockProgression)
        {
            trackingData.currentHardLevelUnlockProgression = level;
            SaveTrackingData();
        }
    }
    public int GetCurrentHardLevelUnlockProgression()
    {
        return trackingData.currentHardLevelUnlockProgression;
    }
    /// <summary>
    /// Records a named progression step once; later calls leave the record alone.
    /// </summary>
    public void SetFirstTimeProgression(string progressName)
    {
        ProgressionCount pc = trackingData.progressionCounts.Where(p => p.progressionName.Equals(progressName)).FirstOrDefault<ProgressionCount>();
        if(pc == null)
        {
            pc = new ProgressionCount();
            pc.progressionName = progressName;
            pc.state = 1;
            trackingData.progressionCounts.Add(pc);
            SaveTrackingData();
        }
    }
    /// <summary>
    /// True until SetFirstTimeProgression has recorded the name.
    /// </summary>
    public bool IsFirstTimeProgression(string progressName)
    {
        ProgressionCount pc = trackingData.progressionCounts.Where(p => p.progressionName.Equals(progressName)).FirstOrDefault<ProgressionCount>();
        if (pc != null)
        {
            return false;
        }
        return true;
    }
    public void SaveCountReceiveDailiGift()
    {
        trackingData.dailyGiftProgress.curDay++;
        SaveTrackingData();
    }
    /// <summary>
    /// Wraps the day counter back to 0 once it reaches 15, so callers see days 0 to 14.
    /// </summary>
    public int GetCurDayDailyGift()
    {
        if(trackingData.dailyGiftProgress.curDay >= 15)
        {
            trackingData.dailyGiftProgress.curDay = 0;
            SaveTrackingData();
        }
        return trackingData.dailyGiftProgress.curDay;
    }
    /// <summary>
    /// Marks a ship as new. Adding the same id twice stores it twice, and RemoveNewShipUnlocked
    /// removes one copy per call.
    /// </summary>
    public void AddNewShipUnlocked(int idShip)
    {
        trackingData.listNewShipUnlock.Add(idShip);
        SaveTrackingData();
    }
    public bool IsNewShip(int idShip)
    {
        for (int i = 0; i < trackingData.listNewShipUnlock.Count; i++)
        {
            if (idShip == trackingData.listNewShipUnlock[i])
            {
                return true;
            }
                
        }
        return false;
    }
    public void RemoveNewShipUnlocked(int idShip)
    {
        int indx = trackingData.listNewShipUnlock.IndexOf(idShip);
        if(indx >= 0)
        {
            trackingData.listNewShipUnlock.RemoveAt(indx);
        }
        SaveTrackingData();
    }
    public bool IsHasNewShip()
    {
        return trackingData.listNewShipUnlock.Count > 0;
    }
    public void SetTimeWatchAdsQuest()
    {
        trackingData.lastWatchAdsTime = Static.CurrentTimeInSecond;
        SaveTrackingData();
    }
    /// <summary>
    /// Seconds since the stored quest ad stamp; the gacha variant below works the same way.
    /// </summary>
    public int TimesSinceLastWatchAdsQuest()
    {
        return Static.CurrentTimeInSecond - trackingData.lastWatchAdsTime;
    }
    public void SetTimeWatchAdsGacha()
    {
        trackingData.lastWatchAdsTimeGacha = Static.CurrentTimeInSecond;
        SaveTrackingData();
    }
    public int TimesSinceLastWatchAdsGacha()
    {
        return Static.CurrentTimeInSecond - trackingData.lastWatchAdsTimeGacha;
    }
    public void SetViewedNotiAdsSupplyBox()
    {
        trackingData.isViewedNotiAdsSupplyBox = true;
        SaveTrackingData();
    }
    public void SetNotViewedNotiAdsSupplyBox()
    {
        trackingData.isViewedNotiAdsSupplyBox = false;
        SaveTrackingData();
    }
    public bool IsViewedNotiAdsSupplyBox { get { return trackingData.isViewedNotiAdsSupplyBox; } }

    /// <summary>
    /// 0 clears the flag, 1 sets it, and anything else only reads. The change is not saved here.
    /// </summary>
    public bool SetGetStaterPack1stWinLevel(int value = -1)
    {
        if(value == 0)
        {
            trackingData.staterPack1stWinLevel = false;
        }
        else if(value == 1)
        {
            trackingData.staterPack1stWinLevel = true;
        }
        return trackingData.staterPack1stWinLevel;
    }
    //0 is Get, other values Set
    public int SetGetLevelShowRating(int value = 0)
    {
        // 0 reads; any other value is stored and saved first.
        if(value != 0)
        {
            trackingData.levelShowRating = value;
            SaveTrackingData();
        }
        return trackingData.levelShowRating;
    }
    /// <summary>
    /// Marks the first numReward endless rewards as received, clamped to the array length. It acts
    /// only when slot numReward - 1 is still 0. Slots 0 to numReward - 1 then get 1 to numReward,
    /// and the stamp becomes today's midnight. With 6 slots, numReward 3 gives 1, 2, 3, 0, 0, 0.
    /// Zero or negative input does nothing.
    /// </summary>
    public void SaveEndlessRewardTimeReceived(int numReward)
    {
        if (numReward > trackingData.endlessRewardTracking.rewards.Length)
        {
            numReward = trackingData.endlessRewardTracking.rewards.Length;
        }
        if (numReward > 0 && trackingData.endlessRewardTracking.rewards[numReward - 1] == 0)
        {
            for(int i = 0; i < numReward; i++)
            {
                trackingData.endlessRewardTracking.rewards[i] = i + 1;
            }
            DateTime date = DateTime.Now;
            TimeSpan ts = new TimeSpan(date.Hour, date.Minute, date.Second);
            date = date.Subtract(ts);
            trackingData.endlessRewardTracking.receivedRewardTime = (int)(date - new DateTime(1970, 1, 1)).TotalSeconds;
            SaveTrackingData();
        }
    }
    public int GetEndlessRewardReceivedTime()
    {
        return trackingData.endlessRewardTracking.receivedRewardTime;
    }
    public int[] EndlessRewardReceived { get { return trackingData.endlessRewardTracking.rewards; } }
    /// <summary>
    /// Getter with side effects. Once a full day has passed since the stamp, it replaces the
    /// rewards with six zeros, restamps today's midnight, saves and reports 0. Otherwise it returns
    /// the index of the first zero slot, so 1, 2, 3, 0, 0, 0 gives 3. When every slot is filled it
    /// returns the array length.
    /// </summary>
    public int NumEndlessRewardReceived
    {
        get
        {
            // Integer division drops partial days, so 30 hours gives 1.
            int dayPassed = (Static.CurrentTimeInSecond - trackingData.endlessRewardTracking.receivedRewardTime) / 60 / 60 / 24;
            int numRewardReceived = 0;
            if (dayPassed >= 1)
            {
                trackingData.endlessRewardTracking.rewards = new int[6];
                DateTime date = DateTime.Now;
                TimeSpan ts = new TimeSpan(date.Hour, date.Minute, date.Second);
                date = date.Subtract(ts);
                trackingData.endlessRewardTracking.receivedRewardTime = (int)(date - new DateTime(1970, 1, 1)).TotalSeconds;
                SaveTrackingData();
                numRewardReceived = 0;
            }
            else
            {
                for (int i = 0; i < trackingData.endlessRewardTracking.rewards.Length; i++)
                {
                    if (trackingData.endlessRewardTracking.rewards[i] == 0)
                    {
                        return i;
                    }
                }
                numRewardReceived = trackingData.endlessRewardTracking.rewards.Length;
            }
            return numRewardReceived;
        }
    }

    public int GetSumShipCanEvolve()
    {
        return trackingData.sumShipCanEvolve;
    }
    public void SetSumShipCanEvolve(int sum)
    {
        trackingData.sumShipCanEvolve = sum;
        SaveTrackingData();
    }

    /// <summary>
    /// Clears the daily reset counter whenever the stored day of the month differs from today's,
    /// then records today.
    /// </summary>
    public void CheckButtonResetSupplyShop()
    {
        if(Static.CurrentDate.Day != trackingData.dayResetSupplyShop)
        {
            trackingData.maxResetSupplyShop = 0;
            trackingData.dayResetSupplyShop = Static.CurrentDate.Day;
        }
        SaveTrackingData();
    }

    /// <summary>
    /// Adds a non-zero offset to the reset counter and saves, then returns the count.
    /// </summary>
    public int GetMaxResetSupplyShop(int offset = 0)
    {
        if(offset != 0)
        {
            trackingData.maxResetSupplyShop += offset;
            SaveTrackingData();
        }        
        return trackingData.maxResetSupplyShop;
    }

    //PlayerPilotTraining//////////////////////////////////
    void NewPilotTraining()
    {
        // Gives each of the six training tracks three empty slots. The training-card count keeps
        // the type's default, and nothing is saved here.
        pilotTraining = new PilotTraining();
        pilotTraining.gunUpgrade = new int[3];
        pilotTraining.overload = new int[3];
        pilotTraining.shield = new int[3];
        pilotTraining.missile = new int[3];
        pilotTraining.wealth = new int[3];
        pilotTraining.drones = new int[3];
    }
    public string GetPilotTrainingJson()
    {
        return JsonConvert.SerializeObject(pilotTraining);
    }
    /// <summary>
    /// Replaces pilot training from encrypted JSON, calling Get after parsing. Empty or failing
    /// input rebuilds empty tracks.
    /// </summary>
    public void SetPilotTrainingFromJson(string json)
    {
        if (json == string.Empty)
        {
            NewPilotTraining();
        }
        else
        {
            try
            {
                json = Static.Decrypt(json);
                pilotTraining = JsonConvert.DeserializeObject<PilotTraining>(json);
                pilotTraining.Get();
            }
            catch (Exception e)
            {
                NewPilotTraining();
                Debug.Log(e.Message);
            }
        }
        SavePilotTraining();
    }
    public void SavePilotTraining()
    {
    }
    /// <summary>
    /// Calls Set before serializing to key "05", the counterpart of the Get after each load.
    /// </summary>
    public void SavePilotTraining1()
    {
        pilotTraining.Set();
        string json = JsonConvert.SerializeObject(pilotTraining);
        SaveData("05", json);
    }
    public void LoadPilotTraining()
    {
        string json = LoadData("05");
        if (json == string.Empty) NewPilotTraining();
        else
        {
            try
            {
                pilotTraining = JsonConvert.DeserializeObject<PilotTraining>(json);
                pilotTraining.Get();
            }
            catch (Exception e)
            {
                NewPilotTraining();
                Debug.Log(e.Message);
            }
        }
    }
    public int TrainingCardAmount
    {
        get
        {
            return pilotTraining.realTrainingCard;
        }
    }
    /// <summary>
    /// Adds training cards with no floor, so a negative value can go below zero.
    /// </summary>
    public void EarnTrainingCard(int value)
    {
        pilotTraining.realTrainingCard += value;
        SavePilotTraining();
    }
    /// <summary>
    /// A track's level is the index of its first empty slot, or 3 when all are filled, so 1, 1, 0
    /// gives 2. A null array, as deserialized data may leave it, is replaced by three empty slots.
    /// The other training tracks use the same rule.
    /// </summary>
    public int GetGunUpgradeLevel()
    {
        if (pilotTraining.gunUpgrade == null) pilotTraining.gunUpgrade = new int[3];
        for (int i = 0; i < pilotTraining.gunUpgrade.Length; i++)
        {
            if (pilotTraining.gunUpgrade[i] == 0)
            {
                return i;
            }
        }
        return 3;
    }
    /// <summary>
    /// Fills the first empty slot and subtracts cost from the cards with no balance check, so the
    /// caller must confirm the player can pay. The other LevelUp methods follow the same pattern.
    /// </summary>
    public void GunUpgradeLevelUp(int cost)
    {
        if (pilotTraining.gunUpgrade == null) pilotTraining.gunUpgrade = new int[3];
        for (int i = 0; i < pilotTraining.gunUpgrade.Length; i++)
        {
            if (pilotTraining.gunUpgrade[i] == 0)
            {
                pilotTraining.gunUpgrade[i] = 1;
                break;
            }
        }
        pilotTraining.realTrainingCard -= cost;
        SavePilotTraining();
    }
    public int GetOverloadLevel()
    {
        if(pilotTraining.overload == null) pilotTraining.overload = new int[3];
        for (int i = 0; i < pilotTraining.overload.Length; i++)
        {
            if (pilotTraining.overload[i] == 0)
            {
                return i;
            }
        }
        return 3;
    }
    public void OverloadLevelUp(int cost)
    {
        if (pilotTraining.overload == null) pilotTraining.overload = new int[3];
        for (int i = 0; i < pilotTraining.overload.Length; i++)
        {
            if (pilotTraining.overload[i] == 0)
            {
                pilotTraining.overload[i] = 1;
                break;
            }
        }
        pilotTraining.realTrainingCard -= cost;
        SavePilotTraining();
    }
    public int GetShieldLevel()
    {
        if (pilotTraining.shield == null) pilotTraining.shield = new int[3];
        for (int i = 0; i < pilotTraining.shield.Length; i++)
        {
            if (pilotTraining.shield[i] == 0)
            {
                return i;
            }
        }
        return 3;
    }
    public void ShieldLevelUp(int cost)
    {
        if (pilotTraining.shield == null) pilotTraining.shield = new int[3];
        for (int i = 0; i < pilotTraining.shield.Length; i++)
        {
            if (pilotTraining.shield[i] == 0)
            {
                pilotTraining.shield[i] = 1;
                break;
            }
        }
        pilotTraining.realTrainingCard -= cost;
        SavePilotTraining();
    }
    public int GetMissileLevel()
    {
        if (pilotTraining.missile == null) pilotTraining.missile = new int[3];
        for (int i = 0; i < pilotTraining.missile.Length; i++)
        {
            if (pilotTraining.missile[i] == 0)
            {
                return i;
            }
        }
        return 3;
    }
    public void MissileLevelUp(int cost)
    {
        if (pilotTraining.missile == null) pilotTraining.missile = new int[3];
        for (int i = 0; i < pilotTraining.missile.Length; i++)
        {
            if (pilotTraining.missile[i] == 0)
            {
                pilotTraining.missile[i] = 1;
                break;
            }
        }
        pilotTraining.realTrainingCard -= cost;
        SavePilotTraining();
    }

    public int GetWealthLevel()
    {
        if (pilotTraining.wealth == null) pilotTraining.wealth = new int[3];
        for (int i = 0; i < pilotTraining.wealth.Length; i++)
        {
            if (pilotTraining.wealth[i] == 0)
            {
                return i;
            }
        }
        return 3;
    }

    /// <summary>
    /// Drone-track level by the same first-empty-slot rule; GetPilotDroneLevel below computes the
    /// same value.
    /// </summary>
    public int GetDroneTrainingLevel()
    {
        if (pilotTraining.drones == null) pilotTraining.drones = new int[3];
        for (int i = 0; i < pilotTraining.drones.Length; i++)
        {
            if (pilotTraining.drones[i] == 0)
            {
                return i;
            }
        }
        return 3;
    }
    public void WealthLevelUp(int cost)
    {
        if (pilotTraining.wealth == null) pilotTraining.wealth = new int[3];
        for (int i = 0; i < pilotTraining.wealth.Length; i++)
        {
            if (pilotTraining.wealth[i] == 0)
            {
                pilotTraining.wealth[i] = 1;
                break;
            }
        }
        pilotTraining.realTrainingCard -= cost;
        SavePilotTraining();
    }

    public int GetPilotDroneLevel()
    {
        if (pilotTraining.drones == null) pilotTraining.drones = new int[3];
        for (int i = 0; i < pilotTraining.drones.Length; i++)
        {
            if (pilotTraining.drones[i] == 0)
            {
                return i;
            }
        }
        return 3;
    }
    public void DronesLevelUp(int cost)
    {
        if (pilotTraining.drones == null) pilotTraining.drones = new int[3];
        for (int i = 0; i < pilotTraining.drones.Length; i++)
        {
            if (pilotTraining.drones[i] == 0)
            {
                pilotTraining.drones[i] = 1;
                break;
            }
        }
        pilotTraining.realTrainingCard -= cost;
        SavePilotTraining();
    }

    /// <summary>
    /// Counts owned drones, the same as DroneCount.
    /// </summary>
    public int GetDroneCount()
    {
        return playerShip.drones.Count;
    }
    #region DynamicDifficulty
    /// <summary>
    /// Starts with no fail scores in either mode; not saved here.
    /// </summary>
    void NewDynamicDifficulty()
    {
        dynamicDifficulty = new DynamicDifficulty();
        dynamicDifficulty.failScores = new List<FailScore>();
        dynamicDifficulty.failScoresHardMode = new List<FailScore>();
    }
    /// <summary>
    /// Writes difficulty data to key "06".
    /// </summary>
    public void SaveDynamicDifficulty()
    {
        string json = JsonConvert.SerializeObject(dynamicDifficulty);
        SaveData("06", json);
    }
    public void LoadDynamicDifficulty()
    {
        string json = LoadData("06");
        if (json == string.Empty) NewDynamicDifficulty();
        else
        {
            try
            {
                dynamicDifficulty = JsonConvert.DeserializeObject<DynamicDifficulty>(json);
            }
            catch (Exception e)
            {
                NewDynamicDifficulty();
                Debug.Log(e.Message);
            }
        }
    }
    /// <summary>
    /// Deletes the level's fail score in the chosen mode and saves, doing nothing when none exists.
    /// </summary>
    public void DeleteLevelFailScore(int level, bool isHardMode)
    {
        FailScore fs = isHardMode ? dynamicDifficulty.failScoresHardMode.Where(fsc => fsc.level == level).FirstOrDefault<FailScore>() :
                                    dynamicDifficulty.failScores.Where(fsc => fsc.level == level).FirstOrDefault<FailScore>();
        if (fs != null)
        {
            if (isHardMode) dynamicDifficulty.failScoresHardMode.Remove(fs);
            else dynamicDifficulty.failScores.Remove(fs);
            SaveDynamicDifficulty();
        }
    }
    /// <summary>
    /// return new failScore
    /// </summary>
    public int UpdateFailScore(int level, int score, bool isHardMode)
    {
        // Adds score to the level's decayed fail score and returns the sum, so decayed 5 plus 10
        // gives 15. The change stays in memory until SaveDynamicDifficulty or SaveAllData runs.
        FailScore fs = GetFailScore(level, isHardMode);
        fs.score += score;
        return fs.score;
    }
    /// <summary>
    /// Current fail score after hourly decay.
    /// </summary>
    public int GetLevelFailScore(int level, bool isHardMode)
    {
        FailScore fs = GetFailScore(level, isHardMode);
        return fs.score;
    }
    /// <summary>
    /// Finds or creates the level's fail score, loading the section first if it is null. A new
    /// entry starts at 0 and is saved at once. Each whole hour since lastUpdate halves the score
    /// with truncation. lastUpdate moves forward by whole hours only, so leftover minutes carry
    /// over. 40 points after 3 h 20 min become 20, 10, then 5, with 20 minutes still counting
    /// toward the next halving.
    /// </summary>
    FailScore GetFailScore(int level, bool isHardMode)
    {
        if (dynamicDifficulty == null) LoadDynamicDifficulty();
        FailScore fs = isHardMode ? dynamicDifficulty.failScoresHardMode.Where(fsc => fsc.level == level).FirstOrDefault<FailScore>() :
                                        dynamicDifficulty.failScores.Where(fsc => fsc.level == level).FirstOrDefault<FailScore>();
        int currentTime = Static.CurrentTimeInSecond;
        if (fs == null)
        {
            fs = new FailScore();
            fs.level = level;
            fs.score = 0;
            fs.lastUpdate = currentTime;
            if (isHardMode) dynamicDifficulty.failScoresHardMode.Add(fs);
            else dynamicDifficulty.failScores.Add(fs);
            SaveDynamicDifficulty();
        }
        int deltaHour = (currentTime - fs.lastUpdate) / 60 / 60;
        if (deltaHour > 0)
        {
            for (int i = 0; i < deltaHour; i++)
            {
                // Truncation reaches 0 quickly: 5 becomes 2, then 1, then 0.
                fs.score = (int)(fs.score * 0.5f);
            }
            fs.lastUpdate += deltaHour * 60 * 60;
        }
        return fs;
    }
    #endregion
}
