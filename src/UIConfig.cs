/*
 * Holds one wrapper object for each game config table and hands them out through a lazily created
 * singleton. Init loads each table asset from a fixed Resources path and wraps it in its config
 * class; the getters then return those stored wrappers. Init must run before any getter is used,
 * or the getters return null and the two count methods throw.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIConfig {
    private UpgradeConfig _upgradeConfig;
    private ItemConfig _itemConfig;
    private LevelConfig _levelConfig;
    private LootBoxConfig _lootBoxConfig;
    /// <summary>
    /// Despite its name, IQuestConfig is constructed with new in Init and is used here like the
    /// other config classes.
    /// </summary>
    private IQuestConfig _questConfig;
    private IAPConfig _iapConfig;
    private CampaignRewardConfig _cmpRwConfig;
    private BuffConfig _buffConfig;
    private DailyGiftConfig _dailyGiftConfig;
    private UnlockProgConfig _unlockProConfig;
    private TrainingConfig _pilotTrainingConfig;
    private BoostConfig _boostConfig;
    private EndlessConfig _endlessConfig;
    private SupplyShopConfig _supplyShopConfig;
    private DroneUpgradeConfig _droneUpdateConfig;
    private DroneEvolveConfig _droneEvolveConfig;
    /// <summary>
    /// The hard mode levels use the same LevelConfig type as the normal levels, but are built from
    /// a separate asset.
    /// </summary>
    private LevelConfig _levelConfigHardMode;

    /// <summary>
    /// Created on first access to Instance and kept for the rest of the process.
    /// </summary>
    private static UIConfig instance = null;

    /// <summary>
    /// Builds the instance without loading anything; the config fields stay null until Init is
    /// called.
    /// </summary>
    public static UIConfig Instance {
        get {
            if (instance == null) {
                instance = new UIConfig();
            }

            return instance;
        }
    }

    /// <summary>
    /// Each call loads every asset again and replaces all stored wrappers. Resources.Load returns
    /// null when no asset of the requested type exists at a path, and that null is passed on to the
    /// wrapper's constructor.
    /// </summary>
    public void Init() {
        var resourceUpgradeConfig = Resources.Load<InventoryUpgradeConfig>("Data/Configs/upgradeConfig");
        var resourceItemConfig = Resources.Load<InventoryItem>("Data/Configs/ListItem");
        var resourceLevelConfig = Resources.Load<InventoryLevel>("Data/Configs/LevelConfig_formula2");
        var resourceLootboxConfig = Resources.Load<InventoryLootBox>("Data/Configs/ListLootBox");
        var resourceBuffConfig = Resources.Load<InventBuff>("Data/Configs/ListBuff");
        var resourceDailyGiftConfig = Resources.Load<InventDailyGift>("Data/Configs/ListDailyReward");
        var resourceUnlockProgConfig = Resources.Load<InventUnLockProgress>("Data/Configs/ListUnlock");
        var resourceQuestConfig = Resources.Load<InventoryQuest>("Data/Configs/QuestConfig");
        var resourceIAPConfig = Resources.Load<InventoryIAP>("Data/Configs/IAPConfig");
        var resourceTrainingConfig = Resources.Load<InventPilotTraining>("Data/Configs/TrainingConfig");
        var resourceBoosterConfig = Resources.Load<InventBooster>("Data/Configs/BoosterConfig");
        var resourceItemSuppliesConfig = Resources.Load<InventoryItemSupplyShop>("Data/Configs/ItemSupplyShopConfig");
        var resourceEndlessRewardConfig = Resources.Load<InventEndlessReward>("Data/Configs/EndlessRewardConfig");
        // The campaign reward config is the only one built without a loaded asset.
        _cmpRwConfig = new CampaignRewardConfig();
        _iapConfig = new IAPConfig(resourceIAPConfig);
        _itemConfig = new ItemConfig(resourceItemConfig);
        _upgradeConfig = new UpgradeConfig(resourceUpgradeConfig);
        _levelConfig = new LevelConfig(resourceLevelConfig);
        _lootBoxConfig = new LootBoxConfig(resourceLootboxConfig);
        _questConfig = new IQuestConfig(resourceQuestConfig);
        _buffConfig = new BuffConfig(resourceBuffConfig);
        _dailyGiftConfig = new DailyGiftConfig(resourceDailyGiftConfig);
        _unlockProConfig = new UnlockProgConfig(resourceUnlockProgConfig);
        _pilotTrainingConfig = new TrainingConfig(resourceTrainingConfig);
        _boostConfig = new BoostConfig(resourceBoosterConfig);
        _endlessConfig = new EndlessConfig(resourceEndlessRewardConfig);
        _supplyShopConfig = new SupplyShopConfig(resourceItemSuppliesConfig);
        // The drone configs pass their assets straight to the constructor instead of using a local
        // variable.
        _droneUpdateConfig = new DroneUpgradeConfig(Resources.Load<InventoryDroneUpdate>("Data/Configs/DroneUpdate"));
        _droneEvolveConfig = new DroneEvolveConfig(Resources.Load<IventoryDroneEvolve>("Data/Configs/DroneEvolve"));
        // Loaded last; until Init has run, GetLevelConfigHardMode returns null.
        var resourceLevelConfigHardMode = Resources.Load<InventoryLevel>("Data/Configs/LevelConfigHardMode");
        _levelConfigHardMode = new LevelConfig(resourceLevelConfigHardMode);
    }

    public UnlockProgConfig GetUnlockConfig() {
        return _unlockProConfig;
    }

    public DailyGiftConfig GetDailyGiftConfig() {
        return _dailyGiftConfig;
    }

    public CampaignRewardConfig GetCampaignRewardConfig() {
        return _cmpRwConfig;
    }

    public IQuestConfig GetQuestConfig() {
        return _questConfig;
    }

    public IAPConfig GetIAPConfig() {
        return _iapConfig;
    }

    public UpgradeConfig GetUpgradeConfig() {
        return _upgradeConfig;
    }

    public ItemConfig GetItemConfig() {
        return _itemConfig;
    }

    public BuffConfig GetBuffConfig() {
        return _buffConfig;
    }

    public LevelConfig GetLevelConfig() {
        return _levelConfig;
    }

    public LootBoxConfig GetLootBoxConfig() {
        return _lootBoxConfig;
    }

    public TrainingConfig GetPilotTrainingConfig() {
        return _pilotTrainingConfig;
    }

    /// <summary>
    /// Delegates to the normal level config, so it throws if Init has not run.
    /// </summary>
    public int GetLevelCount() {
        return _levelConfig.GetLevelCount();
    }

    public LevelConfig GetLevelConfigHardMode() {
        return _levelConfigHardMode;
    }

    /// <summary>
    /// Same as GetLevelCount, but counts the hard mode levels.
    /// </summary>
    public int GetLevelHardModeCount() {
        return _levelConfigHardMode.GetLevelCount();
    }

    public BoostConfig GetBoostConfig() {
        return _boostConfig;
    }

    public SupplyShopConfig GetSupplyShopConfig() {
        return _supplyShopConfig;
    }

    public EndlessConfig GetEndlessConfig() {
        return _endlessConfig;
    }

    public DroneUpgradeConfig GetDroneUpgradeConfig() {
        return _droneUpdateConfig;
    }

    public DroneEvolveConfig GetDroneEvolveConfig() {
        return _droneEvolveConfig;
    }
}
