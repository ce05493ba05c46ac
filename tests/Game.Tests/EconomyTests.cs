/*
 * Drives the booted game through its menus as a player would. Home boots to the main menu with the
 * shop unlocked, helpers open the gacha or shop tab and return the live controller, and each test
 * presses click handlers and checks the DataKeeper's balances. Engine.Step and Engine.Run advance
 * the game so that a layer opened by a click exists before Live looks it up. Store purchases use
 * the stub store, which declines unless UnityPurchasing.PayNextPurchase ran just before, and ads
 * finish through WatchAd. Private members are reached by their name strings through Field.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static TestWorld;

public class EconomyTests
{
    // A booted game on the main menu, its shop unlocked.
    static UINavigatorController Home()
    {
        TestWorld.Fresh();
        Boot();
        // The shop's unlock level is read from the unlock config, so Home follows any change in
        // that data rather than using a fixed level.
        GameData.Instance.dataKeeper.SetCurrentLevelUnlock(UIConfig.Instance.GetUnlockConfig().GetLevelUnlockProgress(UNLOCK_PROGRESS.UNLOCK_SHOP));
        return Menu();
    }

    static void Reopen(Component layer)
    {
        // Switching the layer off and on makes it refresh from balances changed behind its back,
        // as it would when the player reopens it.
        layer.gameObject.SetActive(false);
        layer.gameObject.SetActive(true);
    }

    static void SetCrystal(int value)
    {
        // AddCrystal takes a difference: holding 8, SetCrystal(4) adds -4.
        UIPlayerInfor.Instance.AddCrystal(value - GameData.Instance.dataKeeper.Crystal);
    }

    // AdsManager's own fallback: its stand-in video runs 30 s, then the player closes it.
    static void WatchAd()
    {
        Engine.Run(31f);
        // Only an active AdsSceneController is closed, so inactive ones left from earlier ads are
        // skipped.
        Object.FindObjectsOfType<AdsSceneController>().First(a => a.gameObject.activeInHierarchy).CloseAds();
    }

    static LootBoxController Gacha(UINavigatorController nav)
    {
        // Free boxes are zeroed first (holding 1 adds -1), so Open buttons spend crystals unless a
        // test adds boxes back.
        GameData.Instance.dataKeeper.AddFreeSupplyBox(-GameData.Instance.dataKeeper.GetNumberSupplyBox());
        nav.QuickOpenGacha();
        // One Step lets the gacha layer open before Live looks for it.
        Engine.Step();
        return Live<LootBoxController>();
    }

    static ShopCrystalSupplyController ShopTab(UINavigatorController nav)
    {
        nav.SwitchTab(TAB_TYPE.TAB_SHOP);
        Engine.Step();
        return Live<ShopCrystalSupplyController>();
    }

    static ItemCrystalsPacksData SubscriptionPack(ShopCrystalSupplyController shop)
    {
        // The licence pack is the ItemCrystalsPacksData on the shop's mTrSubscriptionPack
        // transform, not an entry of the crystal pack list.
        return Field<Transform>(shop, "mTrSubscriptionPack").GetComponent<ItemCrystalsPacksData>();
    }

    [Fact]
    public void PilotTrainingLearnsTheNextLevelWithCardsOnly()
    {
        Home().SwitchTab(TAB_TYPE.TAB_UPGRADE);
        Engine.Step();
        var keeper = GameData.Instance.dataKeeper;
        var tab = Live<TabPilotTraining>();
        var learn = Field<Button>(tab, "btnLearn");
        var cost = UIConfig.Instance.GetPilotTrainingConfig().GetTrainingConfig(TRANING_TYPE.PILOT_GUN, 1).cardRequire;
        // Cards are set one below the level 1 gun training cost: with a cost of 10 and 0 held,
        // this adds 9.
        UIPlayerInfor.Instance.AddReward(ITEM_NAME.TRAINING_CARD, cost - 1 - keeper.TrainingCardAmount);
        Reopen(tab);
        // Short by one card, the Learn button stays visible but cannot be pressed.
        Assert.True(learn.gameObject.activeSelf);
        Assert.False(learn.interactable);

        // The last card makes the button pressable; learning spends exactly the cost, leaving 0,
        // and hides the button.
        UIPlayerInfor.Instance.AddReward(ITEM_NAME.TRAINING_CARD, 1);
        Reopen(tab);
        Assert.True(learn.interactable);
        tab.Learn_OnClick();

        Assert.Equal(1, keeper.GetGunUpgradeLevel());
        Assert.Equal(0, keeper.TrainingCardAmount);
        Assert.False(learn.gameObject.activeSelf);
    }
    // Crystal and gold rewards of the last draw, which AddReward grants.
    static (int gold, int crystal) Drawn(LootBoxController box)
    {
        // Only GOLD_SMALL_AMOUNT counts as gold, and the small and medium crystal items as
        // crystals; other rewards are left out of both sums.
        var list = Field<List<UIReward>>(box, "listRewardBox");
        return (list.Where(r => r.itemReward == ITEM_NAME.GOLD_SMALL_AMOUNT).Sum(r => r.sumReward),
            list.Where(r => r.itemReward == ITEM_NAME.CRYSTAL_SMALL_AMOUNT || r.itemReward == ITEM_NAME.CRYSTAL_MEDIUM_AMOUNT).Sum(r => r.sumReward));
    }

    [Fact]
    public void LootBoxesOpenForCrystalsOrFreeBoxesAndRefuseWhenShort()
    {
        var nav = Home();
        var keeper = GameData.Instance.dataKeeper;
        var box = Gacha(nav);
        // 4 crystals are too few for one box, so the not-enough popup opens and nothing is spent.
        SetCrystal(4);
        Reopen(box);
        box.Open1Box_OnClick();
        Assert.NotNull(Live<PopupNotEnought>());
        Assert.Equal(4, keeper.Crystal);

        // 22 crystals pay for five boxes exactly, so afterwards the balance is only what was
        // drawn; 15 rewards for 5 boxes means three per box.
        SetCrystal(22);
        Reopen(box);
        int gold = keeper.Gold;
        box.Open5Box_OnClick();
        Engine.Step();
        var drawn = Drawn(box);
        Assert.Equal(15, Field<List<UIReward>>(box, "listRewardBox").Count);
        Assert.Equal(drawn.crystal, keeper.Crystal);
        Assert.Equal(gold + drawn.gold, keeper.Gold);
        Assert.NotNull(Live<PopupOpen5Box>());

        // With exactly 5 free boxes and no crystals, Open5 uses the boxes, so the count drops to 0
        // and the crystals hold only the draw.
        keeper.AddFreeSupplyBox(5 - keeper.GetNumberSupplyBox());
        SetCrystal(0);
        Reopen(box);
        box.Open5Box_OnClick();
        Assert.Equal(0, keeper.GetNumberSupplyBox());
        Assert.Equal(Drawn(box).crystal, keeper.Crystal);

        // Free boxes open only the classic box: a ship box swiped to is paid in crystals.
        keeper.AddFreeSupplyBox(5);
        SetCrystal(22);
        Reopen(box);
        // After NextBox moves off the classic box, the five free boxes stay untouched and the 22
        // crystals pay instead.
        box.NextBox_OnClick();
        box.Open5Box_OnClick();
        Assert.Equal(5, keeper.GetNumberSupplyBox());
        Assert.Equal(Drawn(box).crystal, keeper.Crystal);
    }

    [Fact]
    public void OpenAnotherBoxShowsTheOpenedBoxAgain()
    {
        var box = Gacha(Home());
        // 100 crystals leave enough for the second box that OpenAnother opens.
        SetCrystal(100);
        Reopen(box);
        box.Open1Box_OnClick();
        Engine.Step();
        Live<PopupOpenBox>().OpenAnother_OnClick();
        Engine.Step();
        Assert.NotNull(Live<PopupOpenBox>());
    }

    [Fact]
    public void RewardedAdGivesAFreeClassicBoxAtMostEveryEightHours()
    {
        var nav = Home();
        var keeper = GameData.Instance.dataKeeper;
        var box = Gacha(nav);
        var watch = Field<Button>(box, "btnWatchAds");
        Assert.True(watch.gameObject.activeSelf);
        // The offered ad's impression is logged as it is shown, not again every second.
        var stdout = System.Console.Out;
        // Console output is captured for 3 s of play and restored before any assert, so a failing
        // check cannot leave the console redirected.
        var log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        Engine.Run(3f);
        System.Console.SetOut(stdout);
        Assert.DoesNotContain("ads_gacha_show", log.ToString());
        box.OpenBoxWatchAds_OnClick();
        WatchAd();

        // The ad grants one classic box, which Open1 uses before any crystals; the watch button
        // then hides and the countdown text shows.
        Assert.Equal(1, keeper.GetNumberSupplyBox());
        box.Open1Box_OnClick();
        Assert.Equal(0, keeper.GetNumberSupplyBox());
        Assert.False(watch.gameObject.activeSelf);
        Assert.True(Field<Text>(box, "txt_remain_free_time").gameObject.activeSelf);
    }

    [Fact]
    public void EpicBoxDrawsItsFocusPieceAtTheRateItsDetailShows()
    {
        var nav = Home();
        var box = Gacha(nav);
        // The detail of box 7 must show the epic focus percent and the last CORVUS epic entry's
        // chance, followed by " %".
        box.SelectBox_OnClick(7);
        box.ShowDetail_OnClick();
        var inventory = UIConfig.Instance.GetLootBoxConfig().GetInventoryLootBox();
        var corvus = UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic().Last(r => r.itemReward == ITEM_NAME.CORVUS_PIECES);
        var detail = Field<GameObject>(box, "popupDetail").GetComponent<PopupDetailBoxController>();
        Assert.Equal(inventory.percentFocusEpic + corvus.pEpicBox + " %", Field<Transform>(detail, "itemFocus").GetChild(1).GetComponent<Text>().text);

        // The proximo piece is no epic reward of its own, so only the focus copies can draw it.
        box.SelectBox_OnClick(5);
        // The shared loot config is edited so that only the epic focus weight counts, and the one
        // draw from box 5 is expected to include the focus piece.
        inventory.percentFocusRare = 0;
        inventory.percentFocusEpic = 1000;
        SetCrystal(5);
        Reopen(box);
        box.Open1Box_OnClick();
        Assert.Contains(Field<List<UIReward>>(box, "listRewardBox"), r => r.itemReward == ITEM_NAME.PROXIMO_PIECES);
    }

    [Fact]
    public void GiftCodePopupFadesFullyInAtUnitysDefaultFixedStep()
    {
        Home().Setting_OnClick();
        Engine.Step();
        // fixedDeltaTime is set to Unity's default 0.02 s after the settings layer opens; 0.5 s of
        // running must then bring the fade to exactly 1.
        Time.fixedDeltaTime = 0.02f;
        Live<UISettingController>().GiftCodeOnClick();
        Engine.Run(0.5f);
        Assert.Equal(1f, GameObject.Find("popup_giftcode(Clone)").GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void CrystalPackGoesToTheStoreAndOnlyAPaidPurchaseGrantsIt()
    {
        var nav = Home();
        var keeper = GameData.Instance.dataKeeper;
        var shop = ShopTab(nav);
        var pack = Field<List<ItemCrystalsPacksData>>(shop, "mListCrylstalPack").First(p => p.mProductId == "crystal_small_1");
        // After one Step the label must show the price from Static's IAP price table for this
        // product.
        var label = pack.GetComponentInChildren<UpdatePriceStringIap>().GetComponent<Text>();
        Engine.Step();
        Assert.Equal(Static.__IAP_PRICE_STRING__["crystal_small_1"], label.text);
        int crystal = keeper.Crystal;
        // Unpaid: the stub store declines, so crystals and the payment total stay as they were.
        shop.ItemCrystalsPacksOnClick(pack.gameObject);
        shop.OkConfirmItemInPopup();
        Assert.Equal(crystal, keeper.Crystal);
        Assert.Equal(0f, keeper.GetTotalPayment());

        // Paid: the purchase count becomes 1, since the declined attempt was never recorded.
        UnityPurchasing.PayNextPurchase();
        shop.ItemCrystalsPacksOnClick(pack.gameObject);
        shop.OkConfirmItemInPopup();
        Assert.Equal(crystal + pack.mListItemReward.Sum(r => r.sumItem), keeper.Crystal);
        Assert.Equal(UIConfig.Instance.GetIAPConfig().GetProductConfig("crystal_small_1").price, keeper.GetTotalPayment());
        Assert.Equal(1, keeper.GetProductPurchaseTimes("crystal_small_1"));
    }

    [Fact]
    public void SupplyShopSellsForGoldOrCrystalsRefusesWhenShortAndResetsThriceADay()
    {
        var nav = Home();
        var keeper = GameData.Instance.dataKeeper;
        var shop = ShopTab(nav);
        shop.SetActiveTab(1);
        var stock = SupplyKeeper.Instance.mListItemSupplyProperties;
        // The first active gold-priced item is picked; its index in the stock is also its button's
        // index under the list view's first child.
        int index = stock.FindIndex(i => i.TypeCurrency == ItemSupplyTypeCurrency.Gold && i.IsActive);
        var item = stock[index];
        // The price is cost less discount, so a cost of 500 with 100 off is 400, and gold is set
        // to 399.
        int cost = item.Cost - item.CostDiscount;
        UIPlayerInfor.Instance.AddGold(cost - 1 - keeper.Gold);
        shop.UpdateUI();
        GameObject button = shop.mListViewSupply.GetChild(0).GetChild(index).gameObject;
        shop.ItemSupplyOnClick(button);
        Assert.True(shop.mPopupConfirmSupplyItemDontEnoughMoney.gameObject.activeSelf);
        Assert.False(shop.mPopupConfirmSupplyItem.gameObject.activeSelf);

        // One more gold makes the item affordable; buying spends all of it, so gold ends at 0
        // unless the item itself grants gold.
        UIPlayerInfor.Instance.AddGold(1);
        shop.ItemSupplyOnClick(button);
        Assert.True(shop.mPopupConfirmSupplyItem.gameObject.activeSelf);
        shop.ConfirmItemSupply();
        Assert.Equal(item.itemName == ITEM_NAME.GOLD_SMALL_AMOUNT ? item.sumItem : 0, keeper.Gold);
        Assert.False(stock[index].IsActive);

        var reset = Field<GameObject>(shop, "btResetSupplyShop");
        Assert.True(reset.activeSelf);
        // 6 crystals cover exactly three resets, ending at 0; after the third the reset button
        // hides and stays hidden when the tab is reopened.
        SetCrystal(6);
        for (int i = 0; i < 3; i++)
        {
            shop.ResetSupplyShopByCrystal();
        }
        Assert.Equal(0, keeper.Crystal);
        Assert.False(reset.activeSelf);
        shop.SetActiveTab(0);
        shop.SetActiveTab(1);
        Assert.False(reset.activeSelf);
    }

    [Fact]
    public void SupplyItemOfferedForAnAdIsGrantedAfterTheAd()
    {
        var nav = Home();
        var shop = ShopTab(nav);
        shop.SetActiveTab(1);
        var stock = SupplyKeeper.Instance.mListItemSupplyProperties;
        Engine.Run(1f);
        int index = stock.FindIndex(i => i.TypeCurrency == ItemSupplyTypeCurrency.GoldAds);
        int gold = GameData.Instance.dataKeeper.Gold;
        shop.ItemSupplyOnClick(shop.mListViewSupply.GetChild(0).GetChild(index).gameObject);
        // Confirming the ad item starts an ad; the gold arrives and the item goes inactive only
        // after WatchAd closes it.
        shop.ConfirmItemSupplyAds();
        WatchAd();
        Assert.Equal(gold + stock[index].sumItem, GameData.Instance.dataKeeper.Gold);
        Assert.False(stock[index].IsActive);
    }

    [Fact]
    public void DailyGiftIsClaimedOncePerDayAndKept()
    {
        Home();
        var keeper = GameData.Instance.dataKeeper;
        var gift = UIConfig.Instance.GetDailyGiftConfig().GetGiftConfig(0);
        // Day 0's gift is what the first claim must pay, and the claim moves the day counter to 1.
        LayerManager.CreateLayer<PopupDailyGift>().Show(LAYER_TYPE.POPUP);
        int gold = keeper.Gold;
        Live<PopupDailyGift>().Claim_OnClick();
        Engine.Step();
        Assert.Equal(1, keeper.GetCurDayDailyGift());
        Assert.Equal(gold + (int)gift.sumReward, keeper.Gold);

        // Reopened the same day, the claim button is disabled and a direct Claim_OnClick still
        // grants nothing.
        LayerManager.CreateLayer<PopupDailyGift>().Show(LAYER_TYPE.POPUP);
        Engine.Step();
        Assert.False(Field<Button>(Live<PopupDailyGift>(), "btnClaim").interactable);
        Live<PopupDailyGift>().Claim_OnClick();
        Assert.Equal(1, keeper.GetCurDayDailyGift());
        Assert.Equal(gold + (int)gift.sumReward, keeper.Gold);
    }

    [Fact]
    public void TradingLicenceGrantsOwedDaysOnlyWhilePaidWindowIsOpen()
    {
        var nav = Home();
        var keeper = GameData.Instance.dataKeeper;
        int boxes = keeper.GetNumberSupplyBox();
        LayerManager.CreateLayer<TradingLicensePopup>().Show(LAYER_TYPE.POPUP);
        Engine.Step();
        // With no paid licence, claiming grants no boxes.
        Live<TradingLicensePopup>().Claim_OnClick();
        Assert.Equal(boxes, keeper.GetNumberSupplyBox());
        LayerManager.instance.RemoveLayer<TradingLicensePopup>();
        // The session's offer, which follows the licence, shows before the player goes to the shop.
        Engine.Step();

        var shop = ShopTab(nav);
        var pack = SubscriptionPack(shop);
        // The stub store is told to pay, so this purchase opens the licence window.
        UnityPurchasing.PayNextPurchase();
        shop.ItemCrystalsPacksOnClick(pack.gameObject);
        shop.OkConfirmItemInPopup();
        // Two days of the window go by.
        var tracking = Field<TrackingData>(keeper, "trackingData");
        // Moving the start back 2 days (172800 s) makes 2 days owed; the claim pays 2 boxes and
        // 2000 gold, one box and 1000 gold a day, and leaves none owed.
        tracking.subscriptionStartTime -= 2 * 86400;
        Assert.Equal(2, keeper.NumberDayBonusSubscriptionPack());
        LayerManager.CreateLayer<TradingLicensePopup>().Show(LAYER_TYPE.POPUP);
        Engine.Step();
        int gold = keeper.Gold;
        Live<TradingLicensePopup>().Claim_OnClick();
        Assert.Equal(boxes + 2, keeper.GetNumberSupplyBox());
        Assert.Equal(gold + 2000, keeper.Gold);
        Assert.Equal(0, keeper.NumberDayBonusSubscriptionPack());
        // After the claim the popup is expected to be gone by the next Step.
        Engine.Step();
        Assert.Null(Live<TradingLicensePopup>());
    }

    [Fact]
    public void PurchaseBonusDamageStackBuffsTheShipAndDrainsInPlay()
    {
        TestWorld.Fresh();
        // The pref is set before the first scene loads, so it is already in place when the game
        // starts.
        PlayerPrefs.SetInt("enble_buff_damage_purchase", 1);
        SceneManager.LoadScene(Program.FirstScene);
        // Runs up to 30 s, a second at a time, and stops as soon as SceneIngame is active.
        for (int i = 0; i < 30 && SceneManager.GetActiveScene().name != "SceneIngame"; i++)
        {
            Engine.Run(1f);
        }
        var keeper = GameData.Instance.dataKeeper;
        // A paid purchase adds 10 plus twice its price to the stack.
        UIPlayerInfor.Instance.AddTotalPayment(new Product(new ProductDefinition("trading_license_7", ProductType.Consumable)));
        float bought = keeper.GetStackPurchaseBonusDamage();
        // The price is truncated by the int cast: a price of 4.99 gives 10 + 2 × 4 = 18.
        Assert.Equal(10 + 2 * (int)UIConfig.Instance.GetIAPConfig().GetProductConfig("trading_license_7").price, bought);
        Engine.Run(3f);
        float stack = keeper.GetStackPurchaseBonusDamage();
        // After 3 s in play the stack must have drained by more than 0.001 but less than 0.1.
        Assert.InRange(stack, bought - 0.1f, bought - 0.001f);
        // The ship's damageBuff is 1 plus the stack as a percent, so a stack of 18 gives 1.18.
        Assert.Equal(1 + stack / 100, Field<float>(Live<BaseShip>(), "damageBuff"), 3);
    }

    [Fact]
    public void CustomOfferIsShownWhileAllowedAndOnlyAPaidPurchaseGrantsIt()
    {
        var nav = Home();
        var keeper = GameData.Instance.dataKeeper;
        // Setting the static flag lets the offer show on the next Step.
        Static.canShowPopupCustomOfferBackToMain = true;
        Engine.Step();
        var offer = Live<PopupCustomOfferController>();
        var pack = Field<ItemCrystalsPacksData>(offer, "packOffer");
        Assert.Equal("starterpack_3", pack.mProductId);
        // Before buying, the starter pack check reads 1 and a start time is set; after the paid
        // buy it reads 2 and the START screen has nothing left to offer.
        Assert.Equal(1, keeper.CheckCanOfferStarterPack());
        Assert.True(keeper.GetStarterPackTime() > 0);
        var reward = pack.mListItemReward.First(r => r.itemName == ITEM_NAME.GOLD_SMALL_AMOUNT);
        int gold = keeper.Gold;
        // The first Buy goes unpaid, so gold is unchanged.
        offer.Buy_OnClick();
        Assert.Equal(gold, keeper.Gold);

        UnityPurchasing.PayNextPurchase();
        offer.Buy_OnClick();
        Assert.Equal(gold + reward.sumItem, keeper.Gold);
        Assert.Equal(2, keeper.CheckCanOfferStarterPack());
        Assert.Empty(LayerManager.CreateLayer<PopupCustomOfferController>().GetListItemCanOffer(ScreenOffer.START));
    }

    [Fact]
    public void TradingLicencePriceLabelShowsThePriceOnlyUntilBought()
    {
        var nav = Home();
        var shop = ShopTab(nav);
        var pack = SubscriptionPack(shop);
        var label = pack.GetComponentInChildren<UpdatePriceStringIapTradeLicense>().GetComponent<Text>();
        // Before the purchase the label shows the store price; once bought it must show the
        // remaining subscription time as GetTimeBonusSubscriptionRemain formats it.
        Engine.Step();
        Assert.Equal(Static.__IAP_PRICE_STRING__["trading_license_7"], label.text);

        UnityPurchasing.PayNextPurchase();
        shop.ItemCrystalsPacksOnClick(pack.gameObject);
        shop.OkConfirmItemInPopup();
        Engine.Step();
        Assert.Equal(GameData.Instance.dataKeeper.GetTimeBonusSubscriptionRemain(), label.text);
    }
}
