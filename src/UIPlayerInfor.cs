/*
 * Keeps one persistent session object holding the player's current menu state and routing economy
 * actions to GameData's dataKeeper. Awake keeps the first instance across scene loads and destroys
 * later copies. Init must run before the skill methods, since it creates _playerData, and it also
 * sends session and user properties to analytics. Spending and reward methods change gold,
 * crystals, items and ships in dataKeeper. They then post EventDispatcher events such as UpdateUI
 * or UpdateGoldAndRuby so screens refresh. Losing app focus ends the analytics session and saves
 * user and quest data.
 */
using Firebase.Analytics;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class UIPlayerInfor : MonoBehaviour
{
    public bool isTestRide;
    public int curIdShipTest = 0;
    private static UIPlayerInfor instance;

    private UIPlayerData _playerData;
    private TAB_TYPE _currentTab;
    private TAB_UPGRADE_SWITCH _currentTabUpgradeSwitch;

    private int currentLevel = 0;
    private int testShipId = 0;
    private DRONE_NAME currentTestDrone = DRONE_NAME.Empty;

    private MODE_PLAY _curModePlay;
    private bool isAtLevelMap = false;

    private bool isShieldBoostActived = false;
    private bool isOverloadBoostActived = false;
    private bool isGunBoostActived = false;
    public List<BOOSTER_TYPE> listBoosterPreActived = new List<BOOSTER_TYPE>();
    public List<BOOSTER_TYPE> listBoosterUsed = new List<BOOSTER_TYPE>();

    public static UIPlayerInfor Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        // A later copy, for example from reloading the scene that holds this object, destroys
        // itself, so Instance keeps the first one.
        if (instance)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Init()
    {
        curTab = TAB_TYPE.TAB_PLAY;
        CurModePlay = MODE_PLAY.HOME;

        currentLevel = 1;
        // Starts a new data session before the analytics calls below, which read GameData values.
        GameData.Instance.dataKeeper.NewSession();
        _playerData = new UIPlayerData();
        // Track session start
        AnalyticDataCollector.Instance.StartNewSession();

        // track session end previously
        if (GameData.Instance.GetNode("sessionenddata") != null)
        {
            AnalyticsManager.Instance.SessionEnd(GameData.Instance.GetNode("sessionenddata"));
        }

        // track new session
        AnalyticsManager.Instance.SessionStart();

        FirebaseAnalytics.SetUserProperty("country", Application.systemLanguage.ToString());


        float totalPayment = GameData.Instance.dataKeeper.GetTotalPayment();
        string payType = "free";
        // Buckets the lifetime payment total. For example, 7 is below 10 but at least 5, so it
        // gives "dolphin", and 1.5 gives "free".
        if (totalPayment >= 10)
        {
            payType = "whale";
        }
        else
        if (totalPayment >= 5)
        {
            payType = "dolphin";
        }
        else
        if (totalPayment >= 2)
        {
            payType = "minnow";
        }
        else
        {
            payType = "free";
        }
        FirebaseAnalytics.SetUserProperty("payType", payType);

        // Whole days since first open, truncated. A gap of 1.9 days, about 164160 seconds, gives
        // 1.
        int daysSinceFirstOpen = (int)((Static.CurrentTimeInSecond - AnalyticsManager.Instance.firstOpenTime) / 60f / 60f / 24f);
        FirebaseAnalytics.SetUserProperty("retentType", daysSinceFirstOpen.ToString());

        // The else-if chain reports at most one milestone per launch, and only on a launch whose
        // day count equals it exactly. The PlayerPrefs flag keeps each milestone from being sent
        // twice.
        if (daysSinceFirstOpen == 1 && PlayerPrefs.GetInt("retent_d1", 0) == 0)
        {
            AnalyticsManager.Instance.Retent(1);
            PlayerPrefs.SetInt("retent_d1", 1);
        }
        else
        if (daysSinceFirstOpen == 3 && PlayerPrefs.GetInt("retent_d3", 0) == 0)
        {
            AnalyticsManager.Instance.Retent(3);
            PlayerPrefs.SetInt("retent_d3", 1);
        }
        else
        if (daysSinceFirstOpen == 7 && PlayerPrefs.GetInt("retent_d7", 0) == 0)
        {
            AnalyticsManager.Instance.Retent(7);
            PlayerPrefs.SetInt("retent_d7", 1);
        }
        else
        if (daysSinceFirstOpen == 14 && PlayerPrefs.GetInt("retent_d14", 0) == 0)
        {
            AnalyticsManager.Instance.Retent(14);
            PlayerPrefs.SetInt("retent_d14", 1);
        }
        else
        if (daysSinceFirstOpen == 30 && PlayerPrefs.GetInt("retent_d30", 0) == 0)
        {
            AnalyticsManager.Instance.Retent(30);
            PlayerPrefs.SetInt("retent_d30", 1);
        }

        // today is the seconds from 1970 to today's local midnight, with the time of day removed.
        // Every launch on the same calendar day therefore yields the same value.
        int lastPlayedDay = PlayerPrefs.GetInt("lastplayedday", 0);
        DateTime now = DateTime.Now;
        TimeSpan nowSpan = new TimeSpan(now.Hour, now.Minute, now.Second);
        int today = (int)(now.Subtract(nowSpan) - new DateTime(1970, 1, 1)).TotalSeconds;

        int totalPlayday = PlayerPrefs.GetInt("totalPlayDay", 0);


        // Both values are local midnights, so the difference is a whole number of days: 0 on a
        // repeat launch that day, 86400 or more on a new day. On the first launch lastPlayedDay is
        // 0, so the count becomes 1.
        if (today - lastPlayedDay >= 86400)
        {
            totalPlayday++;
            PlayerPrefs.SetInt("totalPlayDay", totalPlayday);
            lastPlayedDay = today;

            PlayerPrefs.SetInt("lastplayedday", lastPlayedDay);
        }

        FirebaseAnalytics.SetUserProperty("daysPlayed", totalPlayday.ToString());

        FirebaseAnalytics.SetUserProperty("lastGame", GameData.Instance.dataKeeper.LastPlayedLevel().ToString());
        FirebaseAnalytics.SetUserProperty("maxLevel", GameData.Instance.dataKeeper.GetLevelMaxCurrent(false).ToString());
    }

    void OnApplicationFocus(bool focus)
    {
        // Runs only when focus is lost and no ad is showing, so switching to an ad does not end
        // the session.
        if (!focus)
        {
            if (!AdsManager.Instance.ShowingAds)
            {
                // Each step has its own try, so a failure ending the analytics session still lets
                // user data be saved. The quest save below has no try of its own.
                try
                {
                    AnalyticDataCollector.Instance.EndSession();
                }
                catch (Exception e)
                {
                    Debug.Log("EndSession Error: " + e.Message);
                }

                try
                {
                    GameData.Instance.SaveUserData();
                }
                catch (Exception e)
                {
                    Debug.Log("SaveUserData Error: " + e.Message);
                }
                if (GameData.Instance.questKeeper != null)
                    GameData.Instance.questKeeper.SaveQuest();
            }
        }
    }

    /// <summary>
    /// True only in the three gameplay scenes named below, matched by the active scene's exact
    /// name.
    /// </summary>
    public bool isInGame
    {
        get
        {
            bool isMyInGame = false;
            switch (SceneManager.GetActiveScene().name)
            {
                case "SceneIngame":
                    isMyInGame = true;
                    break;
                case "SceneEndless":
                    isMyInGame = true;
                    break;
                case "SceneHardMode":
                    isMyInGame = true;
                    break;
                default:
                    isMyInGame = false;
                    break;
            }
            return isMyInGame;
        }
    }

    public void AddTotalPayment(Product product)
    {
        string id = product.definition.id;
        ProductConfig productConfig = UIConfig.Instance.GetIAPConfig().GetProductConfig(id);
        float rewardCrystalTotal = 0f;
        // Adds up only the small crystal rewards of the bought product. Two such rewards of 100
        // and 50 give 150.
        foreach (UIReward reward in productConfig.listReward)
        {
            if (reward.itemReward.Equals(ITEM_NAME.CRYSTAL_SMALL_AMOUNT))
            {
                rewardCrystalTotal += reward.sumReward;
            }
        }
        GameData.Instance.dataKeeper.Purchase(id, rewardCrystalTotal,productConfig.price,productConfig.sumDayExceed);
        // The price is truncated to an int, so 4.99 counts as 4.
        PurchaseBonusDamage.Instance.AddStackByPurchase((int)productConfig.price);
        if(OutGameSound.Instance!=null)
        	OutGameSound.Instance.PurchaseSuccessful();

    }

    public void AddGold(float gold, bool isNoti = true)
    {
        // The float is cast to int, which truncates toward zero. Negative amounts spend gold and
        // go to quest tracking as a positive amount. Passing false for isNoti skips the currency
        // refresh event.
        GameData.Instance.dataKeeper.AddGold((int)gold);
        if (gold < 0)
            QuestDataCollection.Instance.SpendGold(-gold);

        if (isNoti)
        {
            EventDispatcher.Instance.PostEvent(EventID.UpdateGoldAndRuby, null);
        }
    }

    public void AddCrystal(float crystal)
    {
        GameData.Instance.dataKeeper.AddCrystal((int)crystal);
        if (crystal < 0)
            QuestDataCollection.Instance.SpendCrystal(-crystal);

        EventDispatcher.Instance.PostEvent(EventID.UpdateGoldAndRuby, null);
    }

    /// <summary>
    /// Buff items add time under the item's name and post UPDATE_BUFF. Boosters, revives, cards and
    /// boxes add counts. Both crystal sizes add sum as crystals. Any item not listed is stored as a
    /// ship piece under its own name.
    /// </summary>
    public void AddReward(ITEM_NAME reward, int sum)
    {
        switch (reward)
        {
            case ITEM_NAME.GOLD_BOOST:
                GameData.Instance.dataKeeper.AddBuffTime(ITEM_NAME.GOLD_BOOST.ToString(), sum);
                EventDispatcher.Instance.PostEvent(EventID.UPDATE_BUFF, null);
                break;
            case ITEM_NAME.BRAVE_PILOT:
                GameData.Instance.dataKeeper.AddBuffTime(ITEM_NAME.BRAVE_PILOT.ToString(), sum);
                EventDispatcher.Instance.PostEvent(EventID.UPDATE_BUFF, null);
                break;
            case ITEM_NAME.HERO_GALAXY:
                GameData.Instance.dataKeeper.AddBuffTime(ITEM_NAME.HERO_GALAXY.ToString(), sum);
                EventDispatcher.Instance.PostEvent(EventID.UPDATE_BUFF, null);
                break;
            case ITEM_NAME.TRAINING_CARD:
                GameData.Instance.dataKeeper.EarnTrainingCard(sum);
                break;
            case ITEM_NAME.DAMAGE_BOOST:
                GameData.Instance.dataKeeper.AddBoosterGun(sum);
                break;
            case ITEM_NAME.SHIELD_BOOST:
                GameData.Instance.dataKeeper.AddBoosterShield(sum);
                break;
            case ITEM_NAME.OVERLOAD_BOOST:
                GameData.Instance.dataKeeper.AddBoosterOverload(sum);
                break;
            case ITEM_NAME.FREE_REVIVE:
                GameData.Instance.dataKeeper.AddFreeRevive(sum);
                break;
            case ITEM_NAME.SUPPLY_BOX:
                GameData.Instance.dataKeeper.AddFreeSupplyBox(sum);
                break;
            case ITEM_NAME.GOLD_SMALL_AMOUNT:
                AddGold(sum, true);
                break;
            case ITEM_NAME.CRYSTAL_SMALL_AMOUNT:
                AddCrystal(sum);
                break;
            case ITEM_NAME.CRYSTAL_MEDIUM_AMOUNT:
                AddCrystal(sum);
                break;
            default:
                AddShipPiece(reward, sum, true);
                break;
        }
    }

    public TAB_TYPE curTab
    {
        get
        {
            return _currentTab;
        }
        set
        {
            _currentTab = value;
        }
    }

    public TAB_UPGRADE_SWITCH curTabUpgradeSwitch
    {
        get
        {
            return _currentTabUpgradeSwitch;
        }
        set
        {
            _currentTabUpgradeSwitch = value;
        }
    }

    public int CurrentLevel
    {
        get { return currentLevel; }
    }

    public MODE_PLAY CurModePlay
    {
        get { return _curModePlay; }
        set { _curModePlay = value; }
    }

    public int CurrentTestShip
    {
        get { return testShipId; }
    }

    public void SetTestShip(int shipId)
    {
        testShipId = shipId;
    }

    public DRONE_NAME CurrentTestDrone
    {
        get { return currentTestDrone; }
    }

    public void SetTestDrone(DRONE_NAME droneName)
    {
        currentTestDrone = droneName;
    }

    public int GetShipLevel(int shipId)
    {
        // Subtracts one from shipId before the lookup, while GetGoldForLevelUp and UpgradeShip
        // pass shipId to dataKeeper unchanged.
        return GameData.Instance.dataKeeper.GetShipLevel(shipId - 1);
    }

    public void SetCurrentLevel(int level)
    {
        currentLevel = level;
    }

    public void SetCurrentModePlay(MODE_PLAY mode_play)
    {
        _curModePlay = mode_play;
    }

    private ShipInfo DOUnlockShip(int shipId)
    {
        UpgradeShip upgradeShip = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(shipId);
        return GameData.Instance.dataKeeper.UnlockShip(shipId, upgradeShip.nameShip);
    }

    public bool IsAtlevelMap
    {
        get { return isAtLevelMap; }
        set { isAtLevelMap = value; }
    }

    public float GetGoldForLevelUp(int shipId)
    {
        int curLV = GameData.Instance.dataKeeper.GetShipLevel(shipId);
        // Cost comes from the ship's stored level through Formula.UpgradeShipCost.
        return Formula.UpgradeShipCost(curLV);
    }

    public bool UpgradeShip(int shipId, bool isFree = false)
    {
        // The cost is read before the checks, so the failure report below can include it.
        float sumGoldRequire = GetGoldForLevelUp(shipId);
        ShipInfo shipInfo = GameData.Instance.dataKeeper.GetShipInfo(shipId);
        if (shipInfo == null) return false;

        // isFree skips the gold check and the charge, but not the max-level check.
        if (GameData.Instance.dataKeeper.Gold >= sumGoldRequire || isFree)
        {
            UpgradeShip upgradeShipCfg = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(shipId);
            // At the config cap the method returns false without sending any analytics.
            if (shipInfo.level >= upgradeShipCfg.max_level)
            {
                return false;
            }
            GameData.Instance.dataKeeper.UpgradeShip(shipId);
            if (!isFree) AddGold(-sumGoldRequire, true);
            EventDispatcher.Instance.PostEvent(EventID.UpdateUI, null);
            AnalyticDataCollector.Instance.UpgradeShip((int)sumGoldRequire, 0);

            // Reads shipInfo.level after the upgrade and reports it as the new level, with one
            // less as the old level.
            AnalyticsManager.Instance.UpgradeShip(shipInfo.shipName.ToString(), (int)sumGoldRequire, 0, shipInfo.level - 1, shipInfo.level, string.Empty);
            AnalyticDataCollector.Instance.SpentGold(Spent_gold.upgrade, (int)sumGoldRequire);
            return true;
        }
        // Reached only when gold is short, with "gold" as the failure reason and no level change.
        AnalyticsManager.Instance.UpgradeShip(shipInfo.shipName.ToString(), (int)sumGoldRequire, 0, shipInfo.level, shipInfo.level, "gold");
        return false;
    }

    public bool CheckCanUpgrade(int idShip)
    {
        // Checks only ownership and gold. The level cap is checked in UpgradeShip and in
        // CanUpgradeShip.
        if (!HasOwnShip(idShip))
        {
            return false;
        }
        float sumGoldRequire = GetGoldForLevelUp(idShip);
        if (sumGoldRequire > GameData.Instance.dataKeeper.Gold)
        {
            return false;
        }
        return true;
    }

    public void DoUpLevelSkill(int idSkil)
    {
        // Needs Init to have created _playerData. Every matching skill entry is upgraded if
        // affordable. The price is for the next level, currentLevel plus one, and the skill's
        // level is used here, not the currentLevel field.
        foreach (OwnedSkill ownedSkill in _playerData.listSkill)
        {
            if (ownedSkill.idSkill == idSkil)
            {
                int currentLevel = ownedSkill.level;
                int maxLevel = UIConfig.Instance.GetUpgradeConfig().GetSkillConfig(idSkil).max_level;
                float priceUpLevel = UIConfig.Instance.GetUpgradeConfig().GetInforGoldToUpLevelSkill(currentLevel + 1, idSkil);
                if (GameData.Instance.dataKeeper.Gold >= priceUpLevel && currentLevel < maxLevel)
                {
                    ownedSkill.level++;
                    _playerData.SaveSkill();
                    AddGold(-priceUpLevel, true);
                    EventDispatcher.Instance.PostEvent(EventID.UpdateUI, null);
                }
            }
        }
    }

    public bool HasOwnShip(int id)
    {
        return !(GameData.Instance.dataKeeper.GetShipInfo(id) == null);
    }

    public bool CanUpgradeShip(int shipId)
    {
        if (!HasOwnShip(shipId))
        {
            return false;
        }
        ShipInfo ship = GameData.Instance.dataKeeper.GetShipInfo(shipId);
        // A ship is capped by its evolve stage, not by the config's max_level.
        int maxLevel = GetMaxLevelForEvolve(ship.evolve);
        if (ship.level < maxLevel)
        {
            return true;
        }
        return false;
    }

    public int GetMaxLevelForEvolve(int evolve)
    {
        // Level cap per stage: evolve 0 gives 15, evolve 1 gives 30, evolve 2 gives 45.
        return (evolve + 1) * 15;
    }

    public bool EvolveShip(int shipId)
    {
        ShipInfo shipInfo = GameData.Instance.dataKeeper.GetShipInfo(shipId);
        if (shipInfo != null)
        {
            // Pieces needed for the next stage, evolve plus one.
            int sumPieceRequire = Formula.GetPieceCostToEvolveShip(shipInfo.evolve + 1);
            UpgradeShip shipCFG = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(shipId);
			int pieceQuantity = GetShipPieceQuantity(shipId);
            string errorStr = string.Empty;
			// errorStr stays empty when pieces are enough, so a failure caused only by max_evolve
			// reports no reason.
			if(pieceQuantity< sumPieceRequire)
			{
			    errorStr+="piece";
			}
            if (shipInfo.evolve < shipCFG.max_evolve && pieceQuantity >= sumPieceRequire)
            {
                // Pieces are removed by ship id through the config's piece item, then the stage
                // goes up.
                AddShipPiece(shipId, -sumPieceRequire, true);
                GameData.Instance.dataKeeper.EvolveShip(shipId);
                EventDispatcher.Instance.PostEvent(EventID.UpdateUI, null);

                QuestDataCollection.Instance.EvolveShip();
                AnalyticDataCollector.Instance.EvolveShip(0, 0, sumPieceRequire);

                // Read after EvolveShip, so a ship that has just reached stage 1 reports "B",
                // stage 2 reports "A", and any other stage reports "C".
                string rank = "C";
                if (shipInfo.evolve == 1) rank = "B";
                else if (shipInfo.evolve == 2) rank = "A";
				
                AnalyticsManager.Instance.EvolveShip(shipInfo.shipName.ToString(), sumPieceRequire, 0, rank, string.Empty, pieceQuantity, pieceQuantity - sumPieceRequire);

                return true;
            }
            else
            {
                string rank = "C";
                if (shipInfo.evolve == 1) rank = "B";
                else if (shipInfo.evolve == 2) rank = "A";
                // The failure report sends the config's piece count and the same quantity as both
                // before and after, since nothing was spent.
                AnalyticsManager.Instance.EvolveShip(shipInfo.shipName.ToString(), shipCFG.num_peice_to_evole, 0, rank, errorStr, pieceQuantity, pieceQuantity);
            }
            return false;
        }
        return false;
    }

    public Sprite GetSpBgItemPieceShipFromItem(ITEM_NAME itemName)
    {
        // If an owned ship uses itemName as its piece item, that ship's evolve stage picks the
        // background. Otherwise the item's default background from the item config is used.
        foreach (ShipInfo shipInfo in GameData.Instance.dataKeeper.GetListShips())
        {
            ITEM_NAME itemNameFromShip = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(shipInfo.shipId).itemNamePieceForUpgrade;
            if (itemNameFromShip == itemName)
            {
                return UIConfig.Instance.GetUpgradeConfig().GetSpriteBackForEvole(shipInfo.evolve);
            }
        }
        return UIConfig.Instance.GetItemConfig().GetSpriteBgItem(itemName);
    }

    private void UnlockSkill(int idSkill)
    {
        // A new skill starts at level 1 with one upgrade and the config's base power. It is saved
        // at once, then the UI is told to refresh.
        OwnedSkill ownedSkill = new OwnedSkill();
        ownedSkill.power = UIConfig.Instance.GetUpgradeConfig().GetSkillConfig(idSkill).base_power;
        ownedSkill.num_upgrade = 1;
        ownedSkill.level = 1;
        ownedSkill.idSkill = idSkill;
        ownedSkill.nameSkill = UIConfig.Instance.GetUpgradeConfig().GetSkillConfig(idSkill).nameSkill;
        _playerData.listSkill.Add(ownedSkill);
        _playerData.SaveSkill();
        EventDispatcher.Instance.PostEvent(EventID.UpdateUI, null);
    }

    public bool UnlockShip(int shipId)
    {
        int sumPieceRequire = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(shipId).num_peice_to_unlock;
        int pieceQuantity = GetShipPieceQuantity(shipId);
        // Unlocking needs at least the configured piece count. The ship is created first, then the
        // pieces are taken, then analytics gets the ship name from the returned info.
        if (sumPieceRequire <= pieceQuantity)
        {
            ShipInfo shipInfo = DOUnlockShip(shipId);
            AddShipPiece(shipId, -sumPieceRequire, true);
            EventDispatcher.Instance.PostEvent(EventID.UpdateUI, null);
            AnalyticDataCollector.Instance.UnlockShip(0, 0, sumPieceRequire);
            // The source is "popup" when the upgrade flow came from the defeat popup, otherwise
            // "upgrade_screen".
            AnalyticsManager.Instance.UnlockShip(shipInfo.shipName.ToString(), "piece", AnalyticDataCollector.Instance.upgradeDirectPoint.Equals(DirectPoint.defeat_popup) ? "popup" : "upgrade_screen");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Maps the ship id to its piece item through the upgrade config. A negative sum removes
    /// pieces.
    /// </summary>
    public void AddShipPiece(int idShip, int sum, bool isNoti = true)
    {
        ITEM_NAME pieceItem = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(idShip).itemNamePieceForUpgrade;
        GameData.Instance.dataKeeper.AddItem(pieceItem.ToString(), sum);
        if (isNoti)
        {
            EventDispatcher.Instance.PostEvent(EventID.UpdateUI, null);
        }
    }

    /// <summary>
    /// Takes the item name directly. AddReward uses this overload for any item it does not list.
    /// </summary>
    public void AddShipPiece(ITEM_NAME itemName, int sum, bool isNoti = true)
    {
        GameData.Instance.dataKeeper.AddItem(itemName.ToString(), sum);
        if (isNoti)
        {
            EventDispatcher.Instance.PostEvent(EventID.UpdateUI, null);
        }
    }

    public int GetShipPieceQuantity(int shipId)
    {
        ITEM_NAME pieceItem = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(shipId).itemNamePieceForUpgrade;
        return GameData.Instance.dataKeeper.GetItemQuantity(pieceItem.ToString());
    }

    public float GetPowerAfterUpLevelShip(int idShip, int level, int evolve)
    {
        // idShip is zero-based here: 0 builds the key "Ship01" and 9 builds "Ship10".
        return Formula.GetShipPower(level, evolve, GameData.Instance.ships["Ship" + (idShip + 1).ToString("00")].rarityMod);
    }

    public bool CheckStarRequire(int level)
    {
        int sumStarMapRequire = Static.GetStarLevelRequirement(level);
        int sumStarCurMap = GameData.Instance.dataKeeper.TotalStar;
        // Equal counts pass, so a total of exactly the required stars returns true.
        if (sumStarMapRequire > sumStarCurMap)
        {
            return false;
        }
        return true;
    }

    public void SetActiveBoost(BOOSTER_TYPE type, bool status)
    {
        // Only SHIELD, OVERLOAD and GUN have flags. Other types only update listBoosterUsed.
        switch (type)
        {
            case BOOSTER_TYPE.SHIELD:
                isShieldBoostActived = status;
                break;
            case BOOSTER_TYPE.OVERLOAD:
                isOverloadBoostActived = status;
                break;
            case BOOSTER_TYPE.GUN:
                isGunBoostActived = status;
                break;
            default:
                break;
        }
        // listBoosterUsed holds each active type at most once. Turning a type off removes it, and
        // turning it on again adds it once.
        if (status)
        {
            if (!listBoosterUsed.Contains(type))
            {
                listBoosterUsed.Add(type);
            }
        }
        else
        {
            if (listBoosterUsed.Contains(type))
            {
                listBoosterUsed.Remove(type);
            }
        }
    }

    public bool IsShieldBoostActived
    {
        get { return isShieldBoostActived; }
    }

    public bool IsOverLoadBoostActived
    {
        get { return isOverloadBoostActived; }
    }

    public bool IsGunBoostActived
    {
        get { return isGunBoostActived; }
    }
}
