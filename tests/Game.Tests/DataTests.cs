/*
 * Checks the save, economy and config layer without any scene. Each test wipes the world with
 * TestWorld.Fresh, spawns the persistent singletons through Boot, then drives DataKeeper and
 * UIPlayerInfor directly and asserts the stored values. Restart resets the Engine and boots a new
 * set of objects, so values asserted after it come from the fresh objects' load rather than from
 * the objects the test changed. Expected numbers rest on the new-player defaults and the game's
 * data files.
 */
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
    // The persistent objects the save and config code reaches, as the first scene spawns them; a second call is a restart.
    static DataKeeper Boot()
    {
        // Each type gets its own GameObject named after it, created in array order, so
        // EventDispatcher and GameData come before the UI, analytics and ads components.
        foreach (var t in new[] { typeof(EventDispatcher), typeof(GameData), typeof(UIPlayerInfor), typeof(AnalyticsManager), typeof(AnalyticDataCollector), typeof(AdsManager) })
        {
            new GameObject(t.Name).AddComponent(t);
        }
        // Config is initialised only after all six components exist, and the DataKeeper returned
        // is the one GameData holds once that is done.
        UIConfig.Instance.Init();
        return GameData.Instance.dataKeeper;
    }

    static DataKeeper Restart()
    {
        // The tests rely on PlayerPrefs and the save folder outliving Engine.Reset, since the new
        // singletons Boot makes must read back what the old ones stored.
        Engine.Reset();
        return Boot();
    }

    [Fact]
    public void NewPlayerSaveHasDefaultsAndIsReadBackAfterRestart()
    {
        TestWorld.Fresh();
        var dk = Boot();
        Assert.Equal(100, dk.Gold);
        Assert.Equal(8, dk.Crystal);
        Assert.Equal(3, dk.GetItemQuantity(ITEM_NAME.VALIANT_PIECES.ToString()));
        Assert.Equal(SHIP_NAME.VALIANT, Assert.Single(dk.GetListShips()).shipName);
        // Reloaded gold must be 100 + 50 = 150, and level 1 must come back as the last played
        // level.
        dk.AddGold(50);
        dk.PlayLevel(1);
        GameData.Instance.SaveUserData();

        dk = Restart();
        Assert.Equal(150, dk.Gold);
        Assert.Equal(1, dk.LastPlayedLevel());
        Assert.Equal(100, dk.GetShipInfo(0).power);
    }

    [Fact]
    public void SaveKeptOnlyInTheEncryptedFileIsLoaded()
    {
        TestWorld.Fresh();
        var dk = Boot();
        dk.AddCrystal(5);
        // The PlayerPrefs save under key "00" is copied, encrypted, into the new save folder, then
        // the key is deleted, so the encrypted file is the only copy left.
        Directory.CreateDirectory(Static.strPathSavedRDataNew);
        File.WriteAllText(Static.strPathSavedRDataNew + "00", Static.Encrypt(PlayerPrefs.GetString("00")));
        // The file must not contain a plain JSON field name, which proves the copy is not readable
        // text.
        Assert.DoesNotContain("realCrystal", File.ReadAllText(Static.strPathSavedRDataNew + "00"));
        PlayerPrefs.DeleteKey("00");

        // The 8 starting crystals plus 5 give 13, which can only come from the file; HasKey then
        // shows that loading wrote the key back to PlayerPrefs.
        dk = Restart();
        Assert.Equal(13, dk.Crystal);
        Assert.True(PlayerPrefs.HasKey("00"));
    }

    [Fact]
    public void GoldAndCrystalsAreEarnedAndSpentButNeverBelowZero()
    {
        TestWorld.Fresh();
        var dk = Boot();
        // 400 gold on top of the starting 100 makes 500, and taking 450 leaves 50.
        UIPlayerInfor.Instance.AddReward(ITEM_NAME.GOLD_SMALL_AMOUNT, 400);
        UIPlayerInfor.Instance.AddGold(-450);
        Assert.Equal(50, dk.Gold);
        // Spending 51 of 50 is refused and leaves the balance as it was; 8 crystals can pay 8 but
        // not 9, landing exactly on 0.
        Assert.False(dk.AddGold(-51));
        Assert.Equal(50, dk.Gold);
        Assert.False(dk.AddCrystal(-9));
        Assert.True(dk.AddCrystal(-8));
        Assert.Equal(0, dk.Crystal);
        // The stored gold node must agree with the keeper's 50; -1 is only the fallback passed in.
        Assert.Equal(50, GameData.Instance.GetNodeIntValue("gold", -1));
    }

    [Fact]
    public void ItemsBoostersRevivesBoxesAndBuffsAreAddedAndRunOut()
    {
        TestWorld.Fresh();
        var dk = Boot();
        var player = UIPlayerInfor.Instance;
        // Two damage boosts less the one ConsumeGunBooster takes leave 1, and one box added is
        // expected to make 2, so a new player starts with one supply box.
        player.AddReward(ITEM_NAME.DAMAGE_BOOST, 2);
        player.AddReward(ITEM_NAME.FREE_REVIVE, 1);
        player.AddReward(ITEM_NAME.SUPPLY_BOX, 1);
        player.AddReward(ITEM_NAME.TEMPEST_PIECES, 4);
        player.AddReward(ITEM_NAME.GOLD_BOOST, 24);
        dk.ConsumeGunBooster();
        Assert.Equal(1, dk.BoosterGunCount);
        Assert.Equal(1, dk.FreeRevive);
        Assert.Equal(2, dk.GetNumberSupplyBox());
        Assert.Equal(4, dk.GetItemQuantity("TEMPEST_PIECES"));
        // 24 hours of gold boost read back in seconds as 86400, with 5 s allowed for time passing
        // between the add and the read.
        Assert.InRange(dk.GetBuffRemainTime("GOLD_BOOST"), 24 * 3600 - 5, 24 * 3600);

        // Whole seconds of the clock: 2 s added read back as 2, or 1 once a second has turned.
        dk.AddBuffTime("HERO_GALAXY", 2.5f / 3600);
        Assert.InRange(dk.GetBuffRemainTime("HERO_GALAXY"), 1, 2);
        // 3.1 s of real sleep outlasts the 2.5 s buff, so the count must be exactly 0 and not
        // negative.
        System.Threading.Thread.Sleep(3100);
        Assert.Equal(0, dk.GetBuffRemainTime("HERO_GALAXY"));
    }

    [Fact]
    public void ShipIsUnlockedUpgradedWithGoldAndEvolvedWithPieces()
    {
        TestWorld.Fresh();
        var dk = Boot();
        var player = UIPlayerInfor.Instance;
        // Ship 1 cannot be unlocked without pieces; 8 pieces unlock it and are all used up.
        Assert.False(player.UnlockShip(1));
        player.AddShipPiece(1, 8);
        Assert.True(player.UnlockShip(1));
        Assert.Equal(0, player.GetShipPieceQuantity(1));
        Assert.Equal(100, dk.GetShipInfo(1).power);

        // The first upgrade spends all 100 starting gold, so the second is refused and the level
        // stays at 2.
        Assert.True(player.UpgradeShip(1));
        Assert.Equal(0, dk.Gold);
        Assert.False(player.UpgradeShip(1));
        Assert.Equal(2, dk.GetShipLevel(1));

        // 19 pieces are one short of what the evolve needs, and the 20th lets it go through.
        player.AddShipPiece(1, 19);
        Assert.False(player.EvolveShip(1));
        player.AddShipPiece(1, 1);
        Assert.True(player.EvolveShip(1));
        Assert.Equal(1, dk.GetShipEvolve(1));
        // Power at level 2 and evolve 1 must equal GetShipPower with factor 1, truncated by the
        // int cast, which the data makes 165.
        Assert.Equal((int)Formula.GetShipPower(2, 1, 1f), dk.GetShipInfo(1).power);
        Assert.Equal(165, dk.GetShipInfo(1).power);
    }

    [Fact]
    public void DroneIsUnlockedUpgradedAndEvolved()
    {
        TestWorld.Fresh();
        var dk = Boot();
        // A freshly unlocked Falcon starts at power 60; Hornet, never unlocked, cannot evolve.
        var drone = dk.UnlockDrone(DRONE_NAME.Falcon);
        Assert.Equal(60, drone.power);
        Assert.True(dk.UpgradeDrone(DRONE_NAME.Falcon));
        Assert.True(dk.EvolveDrone(DRONE_NAME.Falcon));
        Assert.False(dk.EvolveDrone(DRONE_NAME.Hornet));
        // After saving and restarting, level 2 and evolve 1 must come back and power must match
        // GetDronePower with factor 1.2.
        GameData.Instance.SaveUserData();

        dk = Restart();
        drone = dk.GetDroneI(DRONE_NAME.Falcon);
        Assert.Equal(2, drone.level);
        Assert.Equal(1, drone.evolve);
        Assert.Equal((int)Formula.GetDronePower(2, 1, 1.2f), drone.power);
    }

    [Fact]
    public void LevelProgressKeepsTheBestStars()
    {
        TestWorld.Fresh();
        var dk = Boot();
        // The replay passes fewer true flags, yet the rating and TotalStar both stay 3, so a worse
        // run neither lowers the best nor adds to the total.
        dk.PlayLevel(1);
        dk.UpdateLevelProgress(1, true, true, true, true);
        dk.PlayLevel(1);
        dk.UpdateLevelProgress(1, true, true, false, false);
        Assert.Equal(3, dk.GetStarRatingByLevel(1));
        Assert.Equal(3, dk.TotalStar);
        // Clearing level 1 opens level 2 but not level 3.
        Assert.True(dk.IsLevelPlayable(2));
        Assert.False(dk.IsLevelPlayable(3));
    }

    [Fact]
    public void PurchaseIsRecordedAndTheSubscriptionWindowKept()
    {
        TestWorld.Fresh();
        var dk = Boot();
        // Two purchases of the same product at 0.99 count as 2 and total 1.98, compared to 3
        // decimal places.
        dk.Purchase("crystal_small_1", 10, 0.99f);
        dk.Purchase("crystal_small_1", 10, 0.99f);
        // A window just created owes no bonus day yet.
        dk.CreateSubscriptionPackPurchaseTime();
        Assert.Equal(0, dk.NumberDayBonusSubscriptionPack());
        GameData.Instance.SaveUserData();

        dk = Restart();
        Assert.True(dk.IsProductPurchased("crystal_small_1"));
        Assert.False(dk.IsProductPurchased("crystal_small_2"));
        Assert.Equal(2, dk.GetProductPurchaseTimes("crystal_small_1"));
        Assert.Equal(1.98f, dk.GetTotalPayment(), 3);
        // 30 days is 720 hours; the pattern lets the clock tick up to a minute after the window
        // began.
        Assert.Matches("^(720:00:00|719:59:[0-5][0-9])$", dk.GetTimeBonusSubscriptionRemain());
    }

    [Fact]
    public void DailyWeeklyAndSupplyShopTimersFireWhenDue()
    {
        TestWorld.Fresh();
        var dk = Boot();
        dk.CreateNewDailyQuestTime();
        dk.CreateNewWeeklyQuestTime();
        dk.CreateNewSupplyShopTime(false);
        Assert.False(dk.IsRefreshDailyQuest());
        Assert.False(dk.IsRefreshWeekyQuest());
        Assert.False(dk.IsRefreshSupplyShop());

        // The tracking data makes a round trip: read as JSON, given backdated create times, then
        // fed back encrypted, the form SetTrackingFromJson takes.
        var tracking = JObject.Parse(dk.GetTrackingJson());
        int now = Static.CurrentTimeInSecond;
        // Each create time is pushed past its period: 25 h for the daily, 8 days for the weekly, 5
        // h for the supply shop.
        tracking["dailyQuestCreateTime"] = now - 25 * 3600;
        tracking["weeklyQuestCreateTime"] = now - 8 * 86400;
        tracking["supplyShopCreateTime"] = now - 5 * 3600;
        dk.SetTrackingFromJson(Static.Encrypt(tracking.ToString()));
        Assert.True(dk.IsRefreshDailyQuest());
        Assert.True(dk.IsRefreshWeekyQuest());
        Assert.True(dk.IsRefreshSupplyShop());
        // Remaining time is create time plus period minus now, so about -3600 s for a 5 h old shop
        // means a 4 h period, one hour overdue.
        Assert.InRange(dk.GetTimeRemainSupplyShopReset(), -3601, -3599);
    }

    [Fact]
    public void SupplyShopStockIsBuiltSavedAndReloaded()
    {
        TestWorld.Fresh();
        var dk = Boot();
        var shop = new SupplyKeeper();
        shop.LoadContent();
        // With no level past the shop's unlock the stock stays empty; once level 3 is unlocked,
        // LoadContent builds it and writes shop_data.txt.
        Assert.Empty(shop.mListItemSupplyProperties);

        dk.SetCurrentLevelUnlock(3);
        shop.LoadContent();
        Assert.NotEmpty(shop.mListItemSupplyProperties);
        Assert.True(File.Exists(Static.strPathSavedDataNew + "shop_data.txt"));
        // Building the stock starts a fresh shop timer, so no refresh is due yet.
        Assert.False(dk.IsRefreshSupplyShop());
        GameData.Instance.SaveUserData();

        Restart();
        var reloaded = new SupplyKeeper();
        reloaded.LoadContent();
        // A new SupplyKeeper after the restart must read the same items and costs, in the same
        // order, from the saved file.
        Assert.Equal(shop.mListItemSupplyProperties.ConvertAll(p => p.itemName + "/" + p.Cost),
            reloaded.mListItemSupplyProperties.ConvertAll(p => p.itemName + "/" + p.Cost));
    }

    [Fact]
    public void ConfigLookupsReturnTheDataFilesEntries()
    {
        TestWorld.Fresh();
        Boot();
        var config = UIConfig.Instance;
        // Each expected value is an entry of the game's data files, so editing those files changes
        // these numbers.
        Assert.Equal(10, config.GetLevelCount());
        Assert.Equal(7, config.GetIAPConfig().GetProductConfig("trading_license_7").sumDayExceed);
        Assert.Equal(3, config.GetUnlockConfig().GetUnlockProgression(UNLOCK_PROGRESS.UNLOCK_SHOP));
        Assert.Equal(SHIP_NAME.CRYO, config.GetUpgradeConfig().GetShipConfig(7).nameShip);
        Assert.Equal(24f, config.GetBuffConfig().GetConfig(ITEM_NAME.GOLD_BOOST).leftHour);
        // DAMAGE_BOOST has no buff entry, so the lookup gives null rather than a default config.
        Assert.Null(config.GetBuffConfig().GetConfig(ITEM_NAME.DAMAGE_BOOST));
        Assert.Equal(ITEM_NAME.RANDOM_BOOSTER, config.GetEndlessConfig().GetReward(1).reward);
        Assert.Equal(SHIP_RARITY.EPIC, Static.GetRarityShipById(7));
        Assert.Equal(SHIP_RARITY.RARE, Static.GetRarityShipById(3));
        Assert.Equal(SHIP_RARITY.COMMON, Static.GetRarityShipById(0));
        // GameData's ship and enemy tables are keyed by name strings such as "Ship08".
        Assert.Equal(1.5f, GameData.Instance.ships["Ship08"].rarityMod);
        Assert.Equal(EnemyType.Boss, GameData.Instance.enemies["SuperShooter"].enemyType);
    }
}
