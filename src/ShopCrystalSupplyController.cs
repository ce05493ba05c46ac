/*
 * Runs the in-game shop screen with two tabs: real-money packs bought through the store, and a
 * supply shop whose items are paid with gold, crystals or a rewarded ad. Start registers purchase
 * callbacks with Purchaser, loads SupplyKeeper content and builds the UI. Update then polls every
 * half second for timers, refreshes and requests sent from the home screen through static flags.
 * Clicking a pack or supply item opens a confirm popup and stores the selection in a field. The
 * confirm handlers, or the purchase callback for store products, read that selection, grant
 * rewards, save and call UpdateUI to redraw both lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class ShopCrystalSupplyController : SingletonLayer<ShopCrystalSupplyController>
{
    /// <summary>
    /// Static, so the chosen tab outlives this instance: other screens set it through TabId before
    /// the shop is enabled, and OnDisable puts it back to 0.
    /// </summary>
    public static int mTypeTabShop = 0; // 0: Crystal Packs, 1: Supply Shop

    /// <summary>
    /// Cached SupplyKeeper singleton; its mListItemSupplyProperties list is indexed in step with
    /// the children of the supply list view's first child.
    /// </summary>
    private SupplyKeeper mSupplyKeeper;

    [SerializeField]
    public Transform mListViewSupply;
    [SerializeField]
    public Transform mListViewCrystalsPacks;

    /// <summary>
    /// Parent of the purchase popups; Escape in Update closes every child of it and leaves the shop
    /// only when none was open.
    /// </summary>
    [SerializeField]
    public Transform popupPurchases;
    public Transform mPopupConfirmSupplyItem;
    public Transform mPopupConfirmSupplyItemDontEnoughMoney;
    public Transform mPopupConfirmCrystalItem;
    public Transform mPopupConfirmStarterPack;
    public Transform mPopupConfirmReinforcementPack;
    public Transform mPopupConfirmSubscriptionPack;
    public Transform mPopupRewardsReceivedReinforcement;
    public Transform mPopupRewardsReceivedSubscription;
    public Transform mPopupRewardsReceivedSupplyShop;
    public Transform mPopupRewardsReceivedStarter;

    public Transform mPopupConfirmBravePack;
    public Transform mPopupRewardsReceivedBravePack;

    public Transform mPopupConfirmEvolveRareShipPack;
    public Transform mPopupRewardsReceivedEvolveRareShipPack;

    public Transform mPopupConfirmEvolveEpicShipPack;
    public Transform mPopupRewardsReceivedEvolveEpicShipPack;

    public Transform mPopupConfirmSurvivalKitPack;
    public Transform mPopupRewardsReceivedSurvivalKitPack;

    public Transform mPopupConfirmEnhancementPack;
    public Transform mPopupRewardsReceivedEnhancementPack;

    public Transform mPopupConfirmResetSupplyShop;
    [SerializeField] private Text txt_numberReset;

    public GameObject prefabToolTip;
    private GameObject toolTip;

    /// <summary>
    /// Index into mListItemSupplyProperties of the last clicked supply item. It is read later by
    /// ConfirmItemSupply and the ad callback, so it must be set by ItemSupplyOnClick first.
    /// </summary>
    private int mIndexItemSupplySelect;
    /// <summary>
    /// Pack chosen in the crystal-packs tab. OkConfirmItemInPopup buys its product, and
    /// OnPurchaseSuccess grants no pack rewards while it is null.
    /// </summary>
    private ItemCrystalsPacksData mItemCrystalsPacksDataSelect;

    private double mTimeRemainResetSupplyShop;
    private double mTimeCheckActiveSubscription;

    private Button btnCrystalPack;
    private Button btnSupplyPack;
    /// <summary>
    /// Becomes true only at the end of Start, so the Update ticks and the refresh in OnEnable never
    /// run before the supply data and buttons exist.
    /// </summary>
    private bool isContentLoaded = false;

    /// <summary>
    /// Set by UpdateUI when any visible supply slot is paid by ad; SetActiveTab reads it to log an
    /// ad impression when the supply tab opens.
    /// </summary>
    private bool adsSupplyShopIsActive = false;

    /// <summary>
    /// World-space y of the pack list content, taken in Start; OnEnable scrolls back to it when the
    /// list was left scrolled further up.
    /// </summary>
    private float posOldSrollPack;
    [SerializeField]
    private GameObject starterPackObj;
    [SerializeField]
    private GameObject tradingLicensePackObj;
    [SerializeField]
    private GameObject reinforcementPackObj;
    [SerializeField]
    private GameObject bravePackObj;
    [SerializeField]
    private GameObject evolveEpicPackObj;
    [SerializeField]
    private GameObject evolveRarePackObj;
    [SerializeField]
    private GameObject enhancementPackObj;
    [SerializeField]
    private GameObject survivalKitPackObj;
    /// <summary>
    /// Featured pack slots; SelectPackBig shows only the slot whose product id matches the
    /// top-priority offer.
    /// </summary>
    [SerializeField] private List<ItemCrystalsPacksData> mListBigPack = new List<ItemCrystalsPacksData>();
    /// <summary>
    /// Candidate offers that SelectPackBig filters, sorts by priority and shows, except the first
    /// one, which is shown in its big slot.
    /// </summary>
    [SerializeField] private List<ItemCrystalsPacksData> mListSmallPack = new List<ItemCrystalsPacksData>();
    /// <summary>
    /// Plain crystal packs; they are only touched for localized prices and the product lookup in
    /// GetPackByProductId.
    /// </summary>
    [SerializeField] private List<ItemCrystalsPacksData> mListCrylstalPack = new List<ItemCrystalsPacksData>();
    /// <summary>
    /// Subscription pack tile: CheckActiveSubscription swaps its sprite and text between the price
    /// and the remaining bonus time.
    /// </summary>
    [SerializeField] private Transform mTrSubscriptionPack;
    [SerializeField] GameObject textRemoveAds;
    [SerializeField] private Text lableAdsCountTime;
    [SerializeField] private GameObject btResetSupplyShop;

    /// <summary>
    /// Seconds gathered since the last half-second tick in Update.
    /// </summary>
    float countTime;

    void Start()
    {
        // The listener must be set before any purchase is started, because all store results come
        // back through these four callbacks.
        Purchaser.Instance.SetPurchaseListener(new PurchaseListener(OnInitPurchaseSuccess, OnInitPurchseFailed, OnPurchaseSuccess, OnPurchaseFailed));

        mSupplyKeeper = SupplyKeeper.Instance;
        // Content has to be loaded before UpdateUI below reads mListItemSupplyProperties.
        mSupplyKeeper.LoadContent();

        btnCrystalPack = GameObject.Find("btn_tab_crystals_packs").GetComponent<Button>();
        btnCrystalPack.onClick.AddListener(() =>
        {
            SetActiveTab(0);
        });

        btnSupplyPack = GameObject.Find("btn_tab_supplyshop").GetComponent<Button>();
        btnSupplyPack.onClick.AddListener(() =>
        {
            SetActiveTab(1);
        });

        // The button on the not-enough-money popup jumps to the crystal-packs tab so the player
        // can buy currency.
        mPopupConfirmSupplyItemDontEnoughMoney.GetChild(0).GetChild(1).GetComponent<Button>().onClick.AddListener(() =>
        {
            SetActiveTab(0);
        });
        UpdateUI();
        isContentLoaded = true;
        // Taken after UpdateUI has sized the list and before the first tab switch, as the
        // reference scroll position for OnEnable.
        posOldSrollPack = mListViewCrystalsPacks.GetChild(0).position.y;
        // Opens whichever tab was requested through the static mTypeTabShop, which is 0 unless set
        // beforehand.
        SetActiveTab(mTypeTabShop);
        SetLocalizedPriceString();
        countTime = 0;
    }

    /// <summary>
    /// Copies store-localized price strings into each pack's Price for every product id found in
    /// Static.__IAP_PRICE_STRING__. Packs whose id is missing keep their existing Price. The same
    /// loop is run over the big, small and crystal lists.
    /// </summary>
    private void SetLocalizedPriceString()
    {
        for (int i = 0; i < mListBigPack.Count; i++)
        {
            if (Static.__IAP_PRICE_STRING__.ContainsKey(mListBigPack[i].mProductId))
            {
                mListBigPack[i].Price = Static.__IAP_PRICE_STRING__[mListBigPack[i].mProductId] + "";
            }
        }
        for (int i = 0; i < mListSmallPack.Count; i++)
        {
            if (Static.__IAP_PRICE_STRING__.ContainsKey(mListSmallPack[i].mProductId))
            {
                mListSmallPack[i].Price = Static.__IAP_PRICE_STRING__[mListSmallPack[i].mProductId] + "";
            }
        }
        for (int i = 0; i < mListCrylstalPack.Count; i++)
        {
            if (Static.__IAP_PRICE_STRING__.ContainsKey(mListCrylstalPack[i].mProductId))
            {
                mListCrylstalPack[i].Price = Static.__IAP_PRICE_STRING__[mListCrylstalPack[i].mProductId] + "";
            }
        }
    }

    void OnInitPurchaseSuccess()
    {
        Debug.Log("Init Purchase Succeed !");
    }

    void OnInitPurchseFailed()
    {
        Debug.Log("Init Purchase Failed !");
    }

    /// <summary>
    /// Store success callback. The payment total is recorded for every product, but pack rewards
    /// are granted only when a pack was selected in this shop. The selection is re-resolved from
    /// the purchased id, so the rewards always match the product that was actually bought. A branch
    /// per product id shows the matching rewards popup and updates offer state. The shared loop
    /// then grants every entry in mListItemReward, logs crystal and gold earnings, and redraws the
    /// UI.
    /// </summary>
    void OnPurchaseSuccess(Product product)
    {
        Debug.Log("Buy success item: " + product.definition.id);
        UIPlayerInfor.Instance.AddTotalPayment(product);

        // Without a prior selection the method stops here, after the payment is recorded and
        // before any rewards are granted or logged.
        if (mItemCrystalsPacksDataSelect == null)
            return;

        // The selected pack may not be the one the store reported, so it is looked up again by
        // product id; an unknown id ends the method.
        mItemCrystalsPacksDataSelect = GetPackByProductId(product.definition.id);
        if (mItemCrystalsPacksDataSelect == null)
            return;

        if (product.definition.id.Equals("crystal_small_1")
            || product.definition.id.Equals("crystal_small_2")
            || product.definition.id.Equals("crystal_medium_dailybonus_5")
            || product.definition.id.Equals("crystal_medium_dailybonus_10")
            || product.definition.id.Equals("crystal_medium_5")
            || product.definition.id.Equals("crystal_medium_10")
            || product.definition.id.Equals("crystal_large_20")
            || product.definition.id.Equals("crystal_large_50")
            || product.definition.id.Equals("crystal_extralarge_100")
            )
        {
            // The crystal packs share the supply-shop rewards popup, which shows only the first
            // reward entry; the loop below still grants all entries.
            mPopupRewardsReceivedSupplyShop.GetChild(0).GetChild(1).GetComponent<Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteBgItem(mItemCrystalsPacksDataSelect.mListItemReward[0].itemName);
            mPopupRewardsReceivedSupplyShop.GetChild(0).GetChild(1).GetChild(0).GetComponent<Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteItemWithName(mItemCrystalsPacksDataSelect.mListItemReward[0].itemName);
            mPopupRewardsReceivedSupplyShop.GetChild(0).GetChild(1).GetChild(1).GetComponent<Text>().text = Static.FormatNumberAddChar(mItemCrystalsPacksDataSelect.mListItemReward[0].sumItem, ",");
            mPopupRewardsReceivedSupplyShop.GetComponent<UIFader>().FadeIn();
        }
        else if (product.definition.id.Equals("starterpack_3"))
        {
            // Updates the starter-pack time through dataKeeper, which GetTimeCreatePack reads back
            // in SelectPackBig.
            GameData.Instance.dataKeeper.CreateStarterPackTime(1);
            DisableStarterPack();
            mPopupRewardsReceivedStarter.GetComponent<UIFader>().FadeIn();
        }
        else if (product.definition.id.Equals("reinforcement_pack_5")
            || product.definition.id.Equals("reinforcement_pack_10")
            )
        {
            mPopupRewardsReceivedReinforcement.GetComponent<UIFader>().FadeIn();
        }
        else if (product.definition.id.Equals("trading_license_7"))
        {
            // The subscription gives these 12 crystals here, on top of whatever its reward list
            // grants in the loop below, and then records the purchase time.
            UIPlayerInfor.Instance.AddReward(ITEM_NAME.CRYSTAL_SMALL_AMOUNT, 12);
            GameData.Instance.dataKeeper.CreateSubscriptionPackPurchaseTime();
            mPopupRewardsReceivedSubscription.GetComponent<UIFader>().FadeIn();
        }
        else if (product.definition.id.Equals("brave_pack_20"))
        {
            // The Check…(2) calls are made for the bought pack types, while SelectPackBig calls
            // the same methods with -1 and compares the result to 1 to decide whether the offer is
            // listed.
            GameData.Instance.dataKeeper.CheckCanOfferBravePack(2);
            mPopupRewardsReceivedBravePack.GetComponent<UIFader>().FadeIn();
        }
        else if (product.definition.id.Equals("rare_evolve_pack_5")
            || product.definition.id.Equals("rare_evolve_pack_10"))
        {
            GameData.Instance.dataKeeper.CheckCanOfferEvolveRare(2);
            mPopupRewardsReceivedEvolveRareShipPack.GetComponent<UIFader>().FadeIn();
        }
        else if (product.definition.id.Equals("epic_evolve_pack_10")
            || product.definition.id.Equals("epic_evolve_pack_20"))
        {
            GameData.Instance.dataKeeper.CheckCanOfferEvolveEpic(2);
            mPopupRewardsReceivedEvolveEpicShipPack.GetComponent<UIFader>().FadeIn();
        }
        else if (product.definition.id.Equals("survival_kit_2"))
        {
            GameData.Instance.dataKeeper.CheckCanOfferSurvivalKit(2);
            mPopupRewardsReceivedSurvivalKitPack.GetComponent<UIFader>().FadeIn();
        }
        else if (product.definition.id.Equals("enhancement_pack_10"))
        {
            GameData.Instance.dataKeeper.CheckCanOfferEnhancement(2);
            mPopupRewardsReceivedEnhancementPack.GetComponent<UIFader>().FadeIn();
        }

        // Runs for every product that reached this point, including the ids with no branch above.
        // Crystal rewards, small or medium, are logged as crystal earnings and small gold as gold
        // earnings; other items are only granted.
        for (int i = 0; i < mItemCrystalsPacksDataSelect.mListItemReward.Count; i++)
        {
            UIPlayerInfor.Instance.AddReward(mItemCrystalsPacksDataSelect.mListItemReward[i].itemName, mItemCrystalsPacksDataSelect.mListItemReward[i].sumItem);
            if (mItemCrystalsPacksDataSelect.mListItemReward[i].itemName == ITEM_NAME.CRYSTAL_SMALL_AMOUNT ||
                mItemCrystalsPacksDataSelect.mListItemReward[i].itemName == ITEM_NAME.CRYSTAL_MEDIUM_AMOUNT)
            {
                AnalyticsManager.Instance.EarnCrystal(Earn_crystal.purchase, mItemCrystalsPacksDataSelect.mListItemReward[i].sumItem);
            }
            else if(mItemCrystalsPacksDataSelect.mListItemReward[i].itemName == ITEM_NAME.GOLD_SMALL_AMOUNT)
            {
                AnalyticsManager.Instance.EarnGold(Earn_gold.purchase, mItemCrystalsPacksDataSelect.mListItemReward[i].sumItem);
            }
        }
        // Redraws so the newly granted currency and the changed offer state show at once.
        UpdateUI();
        AnalyticsManager.Instance.InAppPurchase(product.definition.id);
        AnalyticsManager.Instance.InAppSelect(product.definition.id, "success");
        OutGameSound.Instance.PlaySoundClaimGem();
    }

    /// <summary>
    /// Finds the pack data for a store product id. The current selection is checked first; after it
    /// the big, small and crystal lists are searched in that order, skipping null entries, and the
    /// first match wins. Returns null when no list holds the id.
    /// </summary>
    private ItemCrystalsPacksData GetPackByProductId(string productId)
    {
        if (mItemCrystalsPacksDataSelect != null && productId.Equals(mItemCrystalsPacksDataSelect.mProductId))
        {
            return mItemCrystalsPacksDataSelect;
        }
        foreach (var list in new[] { mListBigPack, mListSmallPack, mListCrylstalPack })
        {
            var pack = list.Find(p => p != null && productId.Equals(p.mProductId));
            if (pack != null)
            {
                return pack;
            }
        }
        return null;
    }

    /// <summary>
    /// Store failure callback: a user cancel is sent to both analytics services as "cancel", and
    /// any other reason only to AnalyticsManager as "fail". No UI is changed.
    /// </summary>
    void OnPurchaseFailed(Product product, PurchaseFailureReason reson)
    {
        Debug.Log(product.definition.id + " failed: " + reson);
        if (reson.Equals(PurchaseFailureReason.UserCancelled))
        {
            AnalyticDataCollector.Instance.CancelProduct(product.definition.id);
            AnalyticsManager.Instance.InAppSelect(product.definition.id, "cancel");
        }
        else
        {
            AnalyticsManager.Instance.InAppSelect(product.definition.id, "fail");
        }
    }

    private void DisableStarterPack()
    {
    }

    /// <summary>
    /// Deactivates every confirm and reward popup directly, without fading. SetActiveTab calls it,
    /// so switching tabs never leaves a popup of the other tab open.
    /// </summary>
    private void HideAllPopup()
    {
        mPopupConfirmSupplyItem.gameObject.SetActive(false);
        mPopupConfirmSupplyItemDontEnoughMoney.gameObject.SetActive(false);
        mPopupConfirmCrystalItem.gameObject.SetActive(false);

        mPopupConfirmStarterPack.gameObject.SetActive(false);
        mPopupConfirmReinforcementPack.gameObject.SetActive(false);
        mPopupConfirmSubscriptionPack.gameObject.SetActive(false);


        mPopupRewardsReceivedReinforcement.gameObject.SetActive(false);
        mPopupRewardsReceivedSubscription.gameObject.SetActive(false);
        mPopupRewardsReceivedSupplyShop.gameObject.SetActive(false);
        mPopupRewardsReceivedStarter.gameObject.SetActive(false);

        mPopupConfirmBravePack.gameObject.SetActive(false);
        mPopupRewardsReceivedBravePack.gameObject.SetActive(false);

        mPopupConfirmEvolveRareShipPack.gameObject.SetActive(false);
        mPopupRewardsReceivedEvolveRareShipPack.gameObject.SetActive(false);

        mPopupConfirmEvolveEpicShipPack.gameObject.SetActive(false);
        mPopupRewardsReceivedEvolveEpicShipPack.gameObject.SetActive(false);

        mPopupConfirmSurvivalKitPack.gameObject.SetActive(false);
        mPopupRewardsReceivedSurvivalKitPack.gameObject.SetActive(false);

        mPopupConfirmEnhancementPack.gameObject.SetActive(false);
        mPopupRewardsReceivedEnhancementPack.gameObject.SetActive(false);

        mPopupConfirmResetSupplyShop.gameObject.SetActive(false);
    }

    /// <summary>
    /// Half-second tick for the supply tab. It handles a pending request from the home screen,
    /// regenerates the shop when dataKeeper says it is due, and updates the reset countdown label
    /// and the subscription tile.
    /// </summary>
    private void CountDownTimer()
    {
        // The home-screen flag is cleared as soon as it is seen, so the redirect happens once; the
        // item is opened only when SupplyKeeper has a selected index of 0 or more.
        if (Static.supplyShopInHomeclicked)
        {
            Static.supplyShopInHomeclicked = false;
            SetActiveTab(1);
            if (mSupplyKeeper.indexItemSupplySlect >= 0)
            {
                // The slot is found by child index, so indexItemSupplySlect must be a valid child
                // position in the supply list.
                ItemSupplyOnClick(mListViewSupply.GetChild(0).GetChild(mSupplyKeeper.indexItemSupplySlect).gameObject);
            }
        }
        if (GameData.Instance.dataKeeper.IsRefreshSupplyShop())
        {
            mSupplyKeeper.RefreshSupplyShopCreateNewData();
            UpdateUI();
        }
        var timeRemain = GameData.Instance.dataKeeper.GetTimeRemainSupplyShopReset();
        // A negative remaining time leaves the label as it was.
        if (timeRemain >= 0)
        {
            transform.GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text = Static.FormatTimeLong(timeRemain);
        }

        CheckActiveSubscription();
    }

    /// <summary>
    /// Opens the confirm popup for the pack type the home screen asked for by calling the same
    /// click handler the shop tiles use. Types not listed in the switch open nothing. The request
    /// flag is cleared whether or not it was set.
    /// </summary>
    private void ShowPopupPackByButtonHomeOnClick()
    {
        if (Static.packInHomeclicked)
        {
            switch (Static.typePackInHome)
            {
                case TypeCrystalsPacks.StarterPack:
                    ItemCrystalsPacksOnClick(starterPackObj);
                    break;
                case TypeCrystalsPacks.SubscriptionPack:
                    ItemCrystalsPacksOnClick(tradingLicensePackObj);
                    break;
                case TypeCrystalsPacks.ReinforcementPack:
                    ItemCrystalsPacksOnClick(reinforcementPackObj);
                    break;
                case TypeCrystalsPacks.BravePack:
                    ItemCrystalsPacksOnClick(bravePackObj);
                    break;
                case TypeCrystalsPacks.EvolvePackEpicShip:
                    ItemCrystalsPacksOnClick(evolveEpicPackObj);
                    break;
                case TypeCrystalsPacks.EvolvePackRareShip:
                    ItemCrystalsPacksOnClick(evolveRarePackObj);
                    break;
                case TypeCrystalsPacks.EnhancementPack:
                    ItemCrystalsPacksOnClick(enhancementPackObj);
                    break;
                case TypeCrystalsPacks.SurvivalKit:
                    ItemCrystalsPacksOnClick(survivalKitPackObj);
                    break;
            }
        }
        Static.packInHomeclicked = false;
    }
    /// <summary>
    /// Handles Escape only when no settings, announcement or user-info clone is present. Escape
    /// closes every purchase popup, and when none was open it switches to the play tab. After
    /// content is loaded it also drives the half-second tick.
    /// </summary>
    public override void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameObject.Find("Tab_Setting(Clone)") == null)
            {
                if (GameObject.Find("PopupAnnouncement(Clone)") == null && GameObject.Find("PopupUserInfor(Clone)") == null)
                {
                    bool popupWasOpen = false;
                    // Every child is deactivated while checking, so one Escape closes all open
                    // popups at once.
                    for (int i = 0; i < popupPurchases.childCount; i++)
                    {
                        if (popupPurchases.GetChild(i).gameObject.activeSelf)
                        {
                            popupWasOpen = true;
                        }
                        popupPurchases.GetChild(i).gameObject.SetActive(false);
                    }
                    if (!popupWasOpen)
                    {
                        UINavigatorController.instance.SwitchTab(TAB_TYPE.TAB_PLAY);
                    }
                }
            }
        }

        if (isContentLoaded)
        {
            countTime += Time.deltaTime;
            // Throttles the polling: with about 60 frames a second the three checks run about
            // twice a second instead of on every frame.
            if (countTime >= 0.5f)
            {
                countTime = 0;
                CountDownTimer();
                ShowPopupPackByButtonHomeOnClick();
                CheckResetAds();
            }
        }
    }

    /// <summary>
    /// Updates the ad cooldown label and, when dataKeeper reports the ad refresh is due, re-enables
    /// supply entry 5 and starts a new cooldown. The reactivation is saved and drawn before the
    /// timer restarts. Lists of five or fewer entries are left untouched, and so is the timer.
    /// </summary>
    private void CheckResetAds()
    {
        var timeRemain = GameData.Instance.dataKeeper.GetTimeRemainAdsSupplyShopReset();
        if (timeRemain >= 0)
        {
            lableAdsCountTime.text = Static.FormatTimeLong(timeRemain);
        }
        if (GameData.Instance.dataKeeper.IsRefreshAdsSupplyShop())
        {
            if (mSupplyKeeper != null && mSupplyKeeper.mListItemSupplyProperties.Count > 5)
            {
                mSupplyKeeper.mListItemSupplyProperties[5].IsActive = true;
                mSupplyKeeper.SaveSupplyShopData();
                UpdateUI();
                GameData.Instance.dataKeeper.CreateAdsSupplyShopTime();
            }
        }
    }
    public int TabId
    {
        set { mTypeTabShop = value; }
    }
    /// <summary>
    /// Logs entering the shop, and on every enable after the first, since OnEnable runs before
    /// Start, reapplies the tab, redraws and scrolls the pack list back to its start position.
    /// </summary>
    private void OnEnable()
    {
        AnalyticDataCollector.Instance.EnterShop();
        AnalyticsManager.Instance.EnterShop(AnalyticDataCollector.Instance.GetTabDirectpoint(AnalyticDataCollector.Instance.lastTab));
        if (isContentLoaded)
        {
            SetActiveTab(mTypeTabShop);
            UpdateUI();
            // Only a list moved above the saved start position is reset; x and z are forced to 0.
            if (mListViewCrystalsPacks.GetChild(0).position.y > posOldSrollPack)
            {
                mListViewCrystalsPacks.GetChild(0).position = new Vector3(0, posOldSrollPack, 0);
            }
        }
    }
    /// <summary>
    /// Logs exit, stops coroutines on this object and resets the static tab so the next opening
    /// starts on the crystal-packs tab unless TabId is set first.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        AnalyticDataCollector.Instance.ExitShop();
        AnalyticsManager.Instance.ExitShop();
        StopAllCoroutines();
        ShopCrystalSupplyController.mTypeTabShop = 0;
    }
    /// <summary>
    /// Redraws both tabs from current data. SelectPackBig lays out the pack offers first. Then each
    /// supply entry is drawn into the slot of the same index under the supply list; entries with no
    /// slot are skipped. Active slots are renamed to their index so the click handlers can recover
    /// it, and sold-out or unavailable slots get their button disabled and the cover child 6 shown.
    /// Finally the subscription tile and the reset popup text are refreshed.
    /// </summary>
    public void UpdateUI()
    {
        SelectPackBig();
        // Cleared before the loop so the flag reflects only the slots drawn on this pass.
        adsSupplyShopIsActive = false;
        for (int i = 0; i < mSupplyKeeper.mListItemSupplyProperties.Count; i++)
        {
            ItemSupplyProperties itemSupplyProperties = mSupplyKeeper.mListItemSupplyProperties[i];
            if (i < mListViewSupply.GetChild(0).childCount)
            {
                Transform trItem;

                trItem = mListViewSupply.GetChild(0).GetChild(i);

                // Children 1, 2 and 3 of the price area are the gold, crystal and ad icons;
                // exactly one is left active per currency type.
                if (itemSupplyProperties.TypeCurrency == ItemSupplyTypeCurrency.Gold)
                {
                    trItem.GetChild(1).GetChild(1).gameObject.SetActive(true);
                    trItem.GetChild(1).GetChild(2).gameObject.SetActive(false);
                    trItem.GetChild(1).GetChild(3).gameObject.SetActive(false);
                }
                else if (itemSupplyProperties.TypeCurrency == ItemSupplyTypeCurrency.Crystal)
                {
                    trItem.GetChild(1).GetChild(2).gameObject.SetActive(true);
                    trItem.GetChild(1).GetChild(1).gameObject.SetActive(false);
                    trItem.GetChild(1).GetChild(3).gameObject.SetActive(false);
                }
                else if(itemSupplyProperties.TypeCurrency == ItemSupplyTypeCurrency.GoldAds)
                {
                    trItem.GetChild(1).GetChild(2).gameObject.SetActive(false);
                    trItem.GetChild(1).GetChild(1).gameObject.SetActive(false);
                    trItem.GetChild(1).GetChild(3).gameObject.SetActive(true);
                    adsSupplyShopIsActive = true;
                }

                trItem.GetChild(2).GetComponent<Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteBgItem(itemSupplyProperties.itemName);
                trItem.GetChild(2).GetChild(0).GetComponent<Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteItemWithName(itemSupplyProperties.itemName);

                // Shows the net price, Cost minus CostDiscount; for example Cost 1000 with
                // discount 250 shows 750.
                trItem.GetChild(1).GetChild(0).GetComponent<Text>().text = Static.FormatNumberAddChar(itemSupplyProperties.Cost - itemSupplyProperties.CostDiscount);

                // The Cost > 0 guard keeps the percentage below from dividing by zero. The
                // percentage uses integer division: discount 250 on 1000 gives "-25%", and 100 on
                // 300 gives "-33%".
                if (itemSupplyProperties.CostDiscount > 0 && itemSupplyProperties.Cost > 0 && itemSupplyProperties.TypeCurrency != ItemSupplyTypeCurrency.GoldAds)
                {
                    trItem.GetChild(4).GetComponent<Text>().text = Static.FormatNumberAddChar(itemSupplyProperties.Cost);
                    trItem.GetChild(3).GetChild(0).GetComponent<Text>().text = "-" + itemSupplyProperties.CostDiscount * 100 / itemSupplyProperties.Cost + "%";
                    trItem.GetChild(3).gameObject.SetActive(true);
                }
                else
                {
                    trItem.GetChild(3).gameObject.SetActive(false);
                }

                if (itemSupplyProperties.timeBuff > 0)
                {
                    trItem.GetChild(5).GetChild(0).GetComponent<Text>().text = Static.FormatTime(itemSupplyProperties.timeBuff);
                    trItem.GetChild(5).GetChild(0).gameObject.SetActive(true);
                }

                if (itemSupplyProperties.sumItem > 0)
                {
                    // Gold, ship-part, ad-gold and drone-part amounts are shown as formatted
                    // numbers; every other type is shown as a multiplier such as "x3".
                    if (itemSupplyProperties.itemSupplyType == ItemSupplyType.Gold || itemSupplyProperties.itemSupplyType == ItemSupplyType.ShipParts || itemSupplyProperties.itemSupplyType == ItemSupplyType.GoldAds || itemSupplyProperties.itemSupplyType == ItemSupplyType.DroneParts)
                    {
						trItem.GetChild(5).GetChild(1).GetComponent<Text>().text = "" + Static.FormatNumberAddChar(itemSupplyProperties.sumItem);
					}
					else
                    {
                        trItem.GetChild(5).GetChild(1).GetComponent<Text>().text = "x" + itemSupplyProperties.sumItem;
                    }
                    trItem.GetChild(5).GetChild(1).gameObject.SetActive(true);
                }

                if (itemSupplyProperties.itemSupplyType == ItemSupplyType.ShipParts || itemSupplyProperties.itemSupplyType == ItemSupplyType.DroneParts)
                {
                    trItem.GetChild(2).GetChild(1).gameObject.SetActive(true);
                }
                else
                {
                    trItem.GetChild(2).GetChild(1).gameObject.SetActive(false);
                }

                // The price color is reset to white before the affordability check, so a slot that
                // was red on an earlier pass turns white again once it is affordable.
                trItem.GetChild(1).GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1);

                if (itemSupplyProperties.IsActive)
                {
                    trItem.GetComponent<Button>().enabled = true;
                    // The slot name becomes the list index, for example "3". ItemSupplyOnClick and
                    // ButtonItemSupplyShopPressed parse it back with int.Parse, so inactive slots
                    // keep whatever name they had before.
                    trItem.gameObject.name = "" + i;

                    trItem.GetChild(1).gameObject.SetActive(true);
                    trItem.GetChild(6).gameObject.SetActive(false);
                    var cost = itemSupplyProperties.Cost - itemSupplyProperties.CostDiscount;
                    if (itemSupplyProperties.TypeCurrency == ItemSupplyTypeCurrency.Gold)
                    {
                        // The price turns red when the player holds less than the net cost; the
                        // button stays enabled, so the click opens the not-enough-money popup
                        // instead.
                        if (GameData.Instance.dataKeeper.Gold < cost)
                        {
                            trItem.GetChild(1).GetChild(0).gameObject.SetActive(true);
                            trItem.GetChild(1).GetChild(0).GetComponent<Text>().text = Static.FormatNumberAddChar(itemSupplyProperties.Cost - itemSupplyProperties.CostDiscount);
                            trItem.GetChild(1).GetChild(0).GetComponent<Text>().color = new Color(1, 0, 0);
                        }
                    }
                    else if (itemSupplyProperties.TypeCurrency == ItemSupplyTypeCurrency.Crystal)
                    {
                        if (GameData.Instance.dataKeeper.Crystal < cost)
                        {
                            trItem.GetChild(1).GetChild(0).gameObject.SetActive(true);
                            trItem.GetChild(1).GetChild(0).GetComponent<Text>().text = Static.FormatNumberAddChar(itemSupplyProperties.Cost - itemSupplyProperties.CostDiscount);
                            trItem.GetChild(1).GetChild(0).GetComponent<Text>().color = new Color(1, 0, 0);
                        }
                    }
                    else if (itemSupplyProperties.TypeCurrency == ItemSupplyTypeCurrency.GoldAds)
                    {
                        string adsText = UILocalization.Instance.GetLocalizedValue("txt_quest_ads");
                        trItem.GetChild(1).GetChild(0).GetComponent<Text>().text = adsText;
                        // Ad slots are disabled and covered like sold-out ones while AdsManager
                        // reports no network.
                        if (!AdsManager.Instance.IsNetworkAvailable)
                        {
                            trItem.GetComponent<Button>().enabled = false;
                            trItem.GetChild(1).gameObject.SetActive(false);
                            trItem.GetChild(6).gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    trItem.GetComponent<Button>().enabled = false;
                    trItem.GetChild(1).gameObject.SetActive(false);
                    trItem.GetChild(6).gameObject.SetActive(true);
                }

                // Registers the long-press tooltip callback; the index i is passed, but the
                // handler reads the index from the slot name.
                trItem.GetComponent<UIButtonPressedTooltip>().SetButtonPressedCallBack(ButtonItemSupplyShopPressed, i);
            }
        }
        CheckActiveSubscription();
        SetEnableTextRemoveAds();
        // The localized template gets GetMaxResetSupplyShop(0) + 1 as {0}, the plain value as {1}
        // and 3 as {2}. The first of these is the same crystal price that ResetSupplyShopByCrystal
        // charges.
        mPopupConfirmResetSupplyShop.GetChild(0).GetChild(1).GetComponent<Text>().text = string.Format(UILocalization.Instance.GetLocalizedValue("txt_desc_supply_confirmation"), GameData.Instance.dataKeeper.GetMaxResetSupplyShop(0) + 1, GameData.Instance.dataKeeper.GetMaxResetSupplyShop(0), 3);
        txt_numberReset.text = "" + (GameData.Instance.dataKeeper.GetMaxResetSupplyShop(0) + 1);
    }

    /// <summary>
    /// Builds the pack offer layout. Each small pack passes through a chain of filters; any failed
    /// filter skips it. The survivors are sorted by descending priority. The top one is shown
    /// through its matching big slot and published as Static.typePackInHome, and the rest are shown
    /// as small tiles. An inactive subscription pack is set aside in mPackBig and shown on its own.
    /// </summary>
    private void SelectPackBig()
    {
        List<ItemCrystalsPacksData> mListPack = new List<ItemCrystalsPacksData>();
        ItemCrystalsPacksData mPackBig = null;
        for (int i = 0; i < mListSmallPack.Count; i++)
        {
            var data = mListSmallPack[i];
            // The level window includes level_min and excludes level_max: with min 5 and max 10 a
            // player at level 10 is skipped.
            if (data.level_min > GameData.Instance.dataKeeper.GetLevelMaxCurrent(false) || data.level_max <= GameData.Instance.dataKeeper.GetLevelMaxCurrent(false))
            {
                continue;
            }
            if (data.sum_ship_parts > 0)
            {
                if (data.typeCrystalsPacks == TypeCrystalsPacks.EvolvePackRareShip)
                {
                    // Evolve packs with ship parts need a current ship id of 0 or more from
                    // dataKeeper. Rare packs accept only ids below 4 and epic packs only ids above
                    // 3. The reward entries are then rewritten in place to that ship's upgrade
                    // piece and sum_ship_parts.
                    if (GameData.Instance.dataKeeper.GetSetShipIdCurrentEvolveRarePack(1000) >= 0)
                    {
                        var shipId = GameData.Instance.dataKeeper.GetSetShipIdCurrentEvolveRarePack(1000);
                        if (shipId >= 4)
                        {
                            continue;
                        }
                        for (int j = 0; j < data.mListItemReward.Count; j++)
                        {
                            data.mListItemReward[j].itemName = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(shipId).itemNamePieceForUpgrade;
                            data.mListItemReward[j].sumItem = data.sum_ship_parts;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                else if (data.typeCrystalsPacks == TypeCrystalsPacks.EvolvePackEpicShip)
                {
                    if (GameData.Instance.dataKeeper.GetSetShipIdCurrentEvolveEpicPack(1000) >= 0)
                    {
                        var shipId = GameData.Instance.dataKeeper.GetSetShipIdCurrentEvolveEpicPack(1000);
                        if (shipId <= 3)
                        {
                            continue;
                        }
                        for (int j = 0; j < data.mListItemReward.Count; j++)
                        {
                            data.mListItemReward[j].itemName = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(shipId).itemNamePieceForUpgrade;
                            data.mListItemReward[j].sumItem = data.sum_ship_parts;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
            }

            // A positive sum_iap is a minimum of purchases so far, and a positive sum_use_revive a
            // minimum of revives per hour; zero disables each check.
            if (data.sum_iap > 0 && data.sum_iap > GameData.Instance.dataKeeper.GetSumPurchasedIAP())
            {
                continue;
            }
            if (data.sum_use_revive > 0 && data.sum_use_revive > GameData.Instance.dataKeeper.GetSumRevivePerHour())
            {
                continue;
            }

            // time_exists is in hours: a value of 24 hides the pack 86400 seconds after the time
            // GetTimeCreatePack returns for its type.
            if (data.time_exists > 0)
            {
                if (Static.CurrentTimeInSecond - GetTimeCreatePack(data.typeCrystalsPacks) > data.time_exists * 3600)
                {
                    continue;
                }
            }

            // The subscription pack is kept out of the priority list while no subscription is
            // active, and is instead shown on its own after the loop.
            if (data.mProductId.Equals("trading_license_7") && !GameData.Instance.dataKeeper.IsActiveSubscription())
            {
                mPackBig = data;
                continue;
            }

            bool isAdd = true;
            // These types are listed only while their dataKeeper check with -1 returns exactly 1;
            // other types pass unchecked.
            switch (data.typeCrystalsPacks)
            {
                case TypeCrystalsPacks.BravePack:
                    if (GameData.Instance.dataKeeper.CheckCanOfferBravePack(-1) != 1)
                    {
                        isAdd = false;
                    }
                    break;

                case TypeCrystalsPacks.SurvivalKit:
                    if (GameData.Instance.dataKeeper.CheckCanOfferSurvivalKit(-1) != 1)
                    {
                        isAdd = false;
                    }
                    break;

                case TypeCrystalsPacks.EnhancementPack:
                    if (GameData.Instance.dataKeeper.CheckCanOfferEnhancement(-1) != 1)
                    {
                        isAdd = false;
                    }
                    break;

                case TypeCrystalsPacks.EvolvePackRareShip:
                    if (GameData.Instance.dataKeeper.CheckCanOfferEvolveRare(-1) != 1)
                    {
                        isAdd = false;
                    }
                    break;
                case TypeCrystalsPacks.EvolvePackEpicShip:
                    if (GameData.Instance.dataKeeper.CheckCanOfferEvolveEpic(-1) != 1)
                    {
                        isAdd = false;
                    }
                    break;
            }
            if (isAdd)
            {
                mListPack.Add(data);
            }
        }
        // Subtracting p1 from p2 sorts highest priority first: priorities 3, 7, 5 become 7, 5, 3.
        mListPack.Sort((ItemCrystalsPacksData p1, ItemCrystalsPacksData p2) => { return p2.priority - p1.priority; });

        // Only the big slot whose product id equals the top pack's id is shown, and
        // Static.typePackInHome is set only then; with an empty list every big slot is hidden.
        for (int i = 0; i < mListBigPack.Count; i++)
        {
            if (mListPack.Count > 0 && mListPack[0].mProductId.Equals(mListBigPack[i].mProductId))
            {
                mListBigPack[i].gameObject.SetActive(true);
                Static.typePackInHome = mListPack[0].typeCrystalsPacks;
            }
            else
            {
                mListBigPack[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < mListSmallPack.Count; i++)
        {
            mListSmallPack[i].gameObject.SetActive(false);
        }
        // Index 0 stays hidden as a small tile because it is already shown in its big slot.
        for (int i = 0; i < mListPack.Count; i++)
        {
            if (i == 0)
            {
                mListPack[i].gameObject.SetActive(false);
            }
            else
            {
                mListPack[i].gameObject.SetActive(true);
            }
        }

        // The count passed is the listed packs plus 5, or plus 6 when the separate subscription
        // pack is shown. For example 4 packs give 9 and the 1280-height layout.
        SetScrollViewSize(mListPack.Count + 5);

        if(mPackBig != null)
        {
            mPackBig.gameObject.SetActive(true);
            SetScrollViewSize(mListPack.Count + 6);
        }
        else
        {
            SetScrollViewSize(mListPack.Count + 5);
        }
    }

    /// <summary>
    /// Picks the scroll content height and the anchored position of its first child from four
    /// bands: over 12, over 9, over 6, and the rest. For example 13 gives height 1800 at y 896,
    /// while 7 to 9 give 1280 at 636. Only the height of the content is changed; its width is kept.
    /// </summary>
    private void SetScrollViewSize(int numberSmallPackShow)
    {
        if (numberSmallPackShow > 12)
        {
            mListViewCrystalsPacks.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(mListViewCrystalsPacks.GetChild(0).GetComponent<RectTransform>().sizeDelta.x, 1800);
            mListViewCrystalsPacks.GetChild(0).GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 896);
        }
        else if (numberSmallPackShow > 9)
        {
            mListViewCrystalsPacks.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(mListViewCrystalsPacks.GetChild(0).GetComponent<RectTransform>().sizeDelta.x, 1542);
            mListViewCrystalsPacks.GetChild(0).GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 770);
        }
        else if (numberSmallPackShow > 6)
        {
            mListViewCrystalsPacks.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(mListViewCrystalsPacks.GetChild(0).GetComponent<RectTransform>().sizeDelta.x, 1280);
            mListViewCrystalsPacks.GetChild(0).GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 636);
        }
        else
        {
            mListViewCrystalsPacks.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(mListViewCrystalsPacks.GetChild(0).GetComponent<RectTransform>().sizeDelta.x, 980);
            mListViewCrystalsPacks.GetChild(0).GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 486);
        }
    }

    /// <summary>
    /// Returns the creation time stored in dataKeeper for the pack type; types without a case, such
    /// as the subscription and reinforcement packs, return 0.
    /// </summary>
    private int GetTimeCreatePack(TypeCrystalsPacks type)
    {
        int timeCreatePack = 0;
        switch (type)
        {
            case TypeCrystalsPacks.StarterPack:
                timeCreatePack = GameData.Instance.dataKeeper.GetStarterPackTime();
                break;
            case TypeCrystalsPacks.SurvivalKit:
                timeCreatePack = GameData.Instance.dataKeeper.GetSurvivalKitPackTime();
                break;
            case TypeCrystalsPacks.EnhancementPack:
                timeCreatePack = GameData.Instance.dataKeeper.GetEnhancementPackTime();
                break;
            case TypeCrystalsPacks.BravePack:
                timeCreatePack = GameData.Instance.dataKeeper.GetBravePackTime();
                break;
            case TypeCrystalsPacks.EvolvePackRareShip:
                timeCreatePack = GameData.Instance.dataKeeper.GetEvolveRareShipPackTime();
                break;
            case TypeCrystalsPacks.EvolvePackEpicShip:
                timeCreatePack = GameData.Instance.dataKeeper.GetEvolveEpicShipPackTime();
                break;
        }
        return timeCreatePack;
    }

    /// <summary>
    /// Long-press handler for a supply slot: shows one shared tooltip below the slot with the
    /// item's localized description. The tooltip is created from the prefab on first use and reused
    /// after that. The index comes from the slot name, so int.Parse requires a slot already named
    /// by UpdateUI. Indices past the end of the list do nothing.
    /// </summary>
    private void ButtonItemSupplyShopPressed(GameObject item, int id)
    {
        mIndexItemSupplySelect = int.Parse(item.name);
        if (mIndexItemSupplySelect < mSupplyKeeper.mListItemSupplyProperties.Count)
        {
            ItemSupplyProperties itemSupplyProperties = mSupplyKeeper.mListItemSupplyProperties[mIndexItemSupplySelect];

            if(toolTip == null)
            {
                toolTip = Instantiate(prefabToolTip, transform);
            }
            else
            {
                toolTip.SetActive(true);
            }
            Tooltip tooltip = toolTip.GetComponent<Tooltip>();
            tooltip.SetHideSelf();
            var itemPosition = item.transform.position;
            // Placed half a world unit below the pressed slot; it hides on a touch outside it or
            // after 1.5 seconds.
            tooltip.Show(new Vector3(itemPosition.x, itemPosition.y - 0.5f, 0));
            tooltip.SetContent(UILocalization.Instance.GetLocalizedValue(Static.GetTooltipTextby(itemSupplyProperties.itemName), tooltip.TextContent));

            tooltip.SetHideTouchOut();
            tooltip.SetDelayHide(1.5f);
        }
    }

    /// <summary>
    /// With an active subscription the tile is clickable and shows the price with the sprite from
    /// child 3. Otherwise it is disabled and shows the remaining bonus time with the sprite from
    /// child 4.
    /// </summary>
    private void CheckActiveSubscription()
    {
        if (GameData.Instance.dataKeeper.IsActiveSubscription())
        {
            mTrSubscriptionPack.GetComponent<Button>().enabled = true;
            mTrSubscriptionPack.GetChild(1).GetComponent<Image>().sprite = mTrSubscriptionPack.GetChild(1).GetChild(3).GetComponent<Image>().sprite;
            mTrSubscriptionPack.GetChild(1).GetChild(0).GetComponent<Text>().text = mTrSubscriptionPack.GetComponent<ItemCrystalsPacksData>().Price;
        }
        else
        {
            mTrSubscriptionPack.GetComponent<Button>().enabled = false;
            mTrSubscriptionPack.GetChild(1).GetComponent<Image>().sprite = mTrSubscriptionPack.GetChild(1).GetChild(4).GetComponent<Image>().sprite;
            mTrSubscriptionPack.GetChild(1).GetChild(0).GetComponent<Text>().text = GameData.Instance.dataKeeper.GetTimeBonusSubscriptionRemain();
        }
    }

    /// <summary>
    /// Fills the supply confirm popup from the clicked slot: net price and currency icon, or ad
    /// text, the amount or buff time, the remaining stock, the description, the discount and the
    /// item sprites. It then fades in the confirm popup, or the not-enough-money popup when gold or
    /// crystals fall short. Ad-paid items are never short of money. The selected index it stores is
    /// what ConfirmItemSupply and ConfirmItemSupplyAds act on.
    /// </summary>
    public void ItemSupplyOnClick(GameObject item)
    {
        OutGameSound.Instance.PlaySoundClickButton();
        mIndexItemSupplySelect = int.Parse(item.name);
        if (mIndexItemSupplySelect < mSupplyKeeper.mListItemSupplyProperties.Count)
        {
            ItemSupplyProperties itemSupplyProperties = mSupplyKeeper.mListItemSupplyProperties[mIndexItemSupplySelect];

            mPopupConfirmSupplyItem.GetChild(0).GetChild(5).GetChild(0).GetComponent<Text>().text = Static.FormatNumberAddChar(itemSupplyProperties.Cost - itemSupplyProperties.CostDiscount);

            // Both currency icons are hidden first so that only the one set below is visible,
            // whichever item was shown before.
            mPopupConfirmSupplyItem.GetChild(0).GetChild(5).GetChild(1).gameObject.SetActive(false);
            mPopupConfirmSupplyItem.GetChild(0).GetChild(5).GetChild(2).gameObject.SetActive(false);
            if (itemSupplyProperties.TypeCurrency == ItemSupplyTypeCurrency.Gold)
            {
                mPopupConfirmSupplyItem.GetChild(0).GetChild(5).gameObject.SetActive(true);
                mPopupConfirmSupplyItem.GetChild(0).GetChild(9).gameObject.SetActive(false);
                mPopupConfirmSupplyItem.GetChild(0).GetChild(5).GetChild(1).gameObject.SetActive(true);
            }
            else if (itemSupplyProperties.TypeCurrency == ItemSupplyTypeCurrency.Crystal)
            {
                mPopupConfirmSupplyItem.GetChild(0).GetChild(5).gameObject.SetActive(true);
                mPopupConfirmSupplyItem.GetChild(0).GetChild(9).gameObject.SetActive(false);
                mPopupConfirmSupplyItem.GetChild(0).GetChild(5).GetChild(2).gameObject.SetActive(true);
            }
            else if (itemSupplyProperties.TypeCurrency == ItemSupplyTypeCurrency.GoldAds)
            {
                mPopupConfirmSupplyItem.GetChild(0).GetChild(5).gameObject.SetActive(false);
                mPopupConfirmSupplyItem.GetChild(0).GetChild(9).gameObject.SetActive(true);
                string adsText = UILocalization.Instance.GetLocalizedValue("txt_quest_ads");
                mPopupConfirmSupplyItem.GetChild(0).GetChild(9).GetChild(0).GetComponent<Text>().text = adsText;
            }

            mPopupConfirmSupplyItem.GetChild(0).GetChild(2).GetChild(0).gameObject.SetActive(false);
            mPopupConfirmSupplyItem.GetChild(0).GetChild(2).GetChild(1).gameObject.SetActive(false);

            if (itemSupplyProperties.timeBuff > 0)
            {
                mPopupConfirmSupplyItem.GetChild(0).GetChild(2).GetChild(0).GetComponent<Text>().text = Static.FormatTime(itemSupplyProperties.timeBuff);
                mPopupConfirmSupplyItem.GetChild(0).GetChild(2).GetChild(0).gameObject.SetActive(true);
            }

            if (itemSupplyProperties.sumItem > 0)
            {
                if (itemSupplyProperties.itemSupplyType == ItemSupplyType.Gold || itemSupplyProperties.itemSupplyType == ItemSupplyType.ShipParts || itemSupplyProperties.itemSupplyType == ItemSupplyType.GoldAds || itemSupplyProperties.itemSupplyType == ItemSupplyType.DroneParts)
                {
                    mPopupConfirmSupplyItem.GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text = Static.FormatNumberAddChar(itemSupplyProperties.sumItem);
                    mPopupConfirmSupplyItem.GetChild(0).GetChild(2).GetChild(1).gameObject.SetActive(true);
                }
                else
                {
                    mPopupConfirmSupplyItem.GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text = "x" + itemSupplyProperties.sumItem;
                    mPopupConfirmSupplyItem.GetChild(0).GetChild(2).GetChild(1).gameObject.SetActive(true);
                }
            }

            mPopupConfirmSupplyItem.GetChild(0).GetChild(7).GetComponent<Text>().text = Static.FormatNumberAddChar(GameData.Instance.dataKeeper.GetNumberItemRemainSupplyShop(itemSupplyProperties.itemName));
            mPopupConfirmSupplyItem.GetChild(0).GetChild(8).GetComponent<Text>().text = UILocalization.Instance.GetLocalizedValue(Static.GetTooltipTextby(itemSupplyProperties.itemName), mPopupConfirmSupplyItem.GetChild(0).GetChild(8).GetComponent<Text>());

            mPopupConfirmSupplyItem.GetChild(0).GetChild(3).gameObject.SetActive(false);
            mPopupConfirmSupplyItem.GetChild(0).GetChild(4).gameObject.SetActive(false);
            // Unlike UpdateUI this checks only CostDiscount, so it divides by Cost without
            // checking it.
            if (itemSupplyProperties.CostDiscount > 0 && itemSupplyProperties.TypeCurrency != ItemSupplyTypeCurrency.GoldAds)
            {
                mPopupConfirmSupplyItem.GetChild(0).GetChild(3).GetComponent<Text>().text = "-" + itemSupplyProperties.CostDiscount * 100 / itemSupplyProperties.Cost + "%";
                mPopupConfirmSupplyItem.GetChild(0).GetChild(3).gameObject.SetActive(true);

                mPopupConfirmSupplyItem.GetChild(0).GetChild(4).GetComponent<Text>().text = Static.FormatNumberAddChar(itemSupplyProperties.Cost);
                mPopupConfirmSupplyItem.GetChild(0).GetChild(4).gameObject.SetActive(true);
            }

            mPopupConfirmSupplyItem.GetChild(0).GetChild(1).GetComponent<Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteBgItem(itemSupplyProperties.itemName);
            mPopupConfirmSupplyItem.GetChild(0).GetChild(1).GetChild(0).GetComponent<Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteItemWithName(itemSupplyProperties.itemName);
            mPopupConfirmSupplyItem.GetChild(0).GetChild(1).GetComponent<ItemNameClickTooltip>().itemName = itemSupplyProperties.itemName;

            bool flagDontEnoughMoney = false;
            var cost = itemSupplyProperties.Cost - itemSupplyProperties.CostDiscount;
            if (itemSupplyProperties.TypeCurrency == ItemSupplyTypeCurrency.Gold)
            {
                if (GameData.Instance.dataKeeper.Gold < cost)
                {
                    flagDontEnoughMoney = true;
                    mPopupConfirmSupplyItemDontEnoughMoney.GetChild(0).GetChild(0).GetChild(2).GetComponent<Text>().text = UILocalization.Instance.GetLocalizedValue("txt_tooltip_not_enought_gold", mPopupConfirmSupplyItemDontEnoughMoney.GetChild(0).GetChild(0).GetChild(2).GetComponent<Text>());
                }
            }
            else if (itemSupplyProperties.TypeCurrency == ItemSupplyTypeCurrency.Crystal)
            {
                if (GameData.Instance.dataKeeper.Crystal < cost)
                {
                    flagDontEnoughMoney = true;
                    mPopupConfirmSupplyItemDontEnoughMoney.GetChild(0).GetChild(0).GetChild(2).GetComponent<Text>().text = UILocalization.Instance.GetLocalizedValue("txt_tooltip_not_enought_crystal", mPopupConfirmSupplyItemDontEnoughMoney.GetChild(0).GetChild(0).GetChild(2).GetComponent<Text>());
                }
            }

            // When money is short, the confirm popup is filled but not shown, and only the
            // not-enough-money popup is faded in.
            if (flagDontEnoughMoney)
            {
                mPopupConfirmSupplyItemDontEnoughMoney.GetComponent<UIFader>().FadeIn();
            }
            else
            {
                if (itemSupplyProperties.itemSupplyType == ItemSupplyType.ShipParts || itemSupplyProperties.itemSupplyType == ItemSupplyType.DroneParts)
                {
                    mPopupConfirmSupplyItem.GetChild(0).GetChild(1).GetChild(1).gameObject.SetActive(true);
                }
                else
                {
                    mPopupConfirmSupplyItem.GetChild(0).GetChild(1).GetChild(1).gameObject.SetActive(false);
                }
                mPopupConfirmSupplyItem.GetComponent<UIFader>().FadeIn();
            }
        }
    }

    /// <summary>
    /// Pays for and grants the selected supply item. The net cost is deducted by granting it as a
    /// negative amount of gold or crystals, and spending is logged by item type. Buffs grant
    /// timeBuff as the amount and other types grant sumItem. The slot is marked sold, saved and
    /// redrawn before the rewards popup is filled, and analytics gets a product id when one maps.
    /// </summary>
    public void ConfirmItemSupply()
    {
        if (mIndexItemSupplySelect < mSupplyKeeper.mListItemSupplyProperties.Count)
        {
            int crystalConsumed = 0;
            int goldConsumed = 0;

            ItemSupplyProperties itemSupplyProperties = mSupplyKeeper.mListItemSupplyProperties[mIndexItemSupplySelect];
            // Net cost is made negative so AddReward deducts it: Cost 500 with discount 100
            // becomes -400, and goldConsumed or crystalConsumed records 400. A zero or negative
            // net cost is left as it is.
            var cost = itemSupplyProperties.Cost - itemSupplyProperties.CostDiscount;
            if (cost > 0)
            {
                cost = -cost;
            }

            AnalyticsManager.Instance.PurchaseSupplyShop(itemSupplyProperties.itemName.ToString());

            // Ad-paid items match neither branch, so nothing is charged and both consumed amounts
            // stay 0.
            if (itemSupplyProperties.TypeCurrency == ItemSupplyTypeCurrency.Gold)
            {
                UIPlayerInfor.Instance.AddReward(ITEM_NAME.GOLD_SMALL_AMOUNT, cost);
                goldConsumed = -cost;
                if (itemSupplyProperties.itemSupplyType == ItemSupplyType.Buff || itemSupplyProperties.itemSupplyType == ItemSupplyType.BoostersX10)
                {
                    AnalyticsManager.Instance.SpendGold(Spent_gold.supplyshop_boosters, -cost);
                }
                else if (itemSupplyProperties.itemSupplyType == ItemSupplyType.ClassicBox)
                {
                    AnalyticsManager.Instance.SpendGold(Spent_gold.supplyshop_classic_box, -cost);
                }
                else if (itemSupplyProperties.itemSupplyType == ItemSupplyType.FreeRevive)
                {
                    AnalyticsManager.Instance.SpendGold(Spent_gold.supplyshop_free_revive, -cost);
                }
            }
            else if (itemSupplyProperties.TypeCurrency == ItemSupplyTypeCurrency.Crystal)
            {
                UIPlayerInfor.Instance.AddReward(ITEM_NAME.CRYSTAL_SMALL_AMOUNT, cost);
                crystalConsumed = -cost;
                if (itemSupplyProperties.itemSupplyType == ItemSupplyType.ShipParts)
                {
                    AnalyticsManager.Instance.SpendCrystal(Spent_crystal.supplyshop_buy_shippart, -cost);
                }
                else if (itemSupplyProperties.itemSupplyType == ItemSupplyType.Gold)
                {
                    AnalyticsManager.Instance.SpendCrystal(Spent_crystal.supplyshop_buy_gold, -cost);
                    AnalyticsManager.Instance.EarnGold(Earn_gold.supplyshop, -cost);
                }
                else if (itemSupplyProperties.itemSupplyType == ItemSupplyType.PilotTrainingCard)
                {
                    AnalyticsManager.Instance.SpendCrystal(Spent_crystal.supplyshop_buy_training_card, -cost);
                }
            }

            if (itemSupplyProperties.itemSupplyType == ItemSupplyType.Buff)
            {
                UIPlayerInfor.Instance.AddReward(itemSupplyProperties.itemName, itemSupplyProperties.timeBuff);
            }
            else
            {
                UIPlayerInfor.Instance.AddReward(itemSupplyProperties.itemName, itemSupplyProperties.sumItem);
            }
            AnalyticsManager.Instance.PurchaseSupplyShopSuccess(itemSupplyProperties.itemName.ToString());
            // Marking the slot inactive is what makes UpdateUI show it as sold and disable its
            // button.
            mSupplyKeeper.mListItemSupplyProperties[mIndexItemSupplySelect].IsActive = false;
            mSupplyKeeper.SaveSupplyShopData();
            UpdateUI();
            mPopupRewardsReceivedSupplyShop.GetChild(0).GetChild(1).GetComponent<Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteBgItem(itemSupplyProperties.itemName);
            mPopupRewardsReceivedSupplyShop.GetChild(0).GetChild(1).GetChild(0).GetComponent<Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteItemWithName(itemSupplyProperties.itemName);
            if (itemSupplyProperties.itemSupplyType == ItemSupplyType.Gold || itemSupplyProperties.itemSupplyType == ItemSupplyType.ShipParts || itemSupplyProperties.itemSupplyType == ItemSupplyType.GoldAds || itemSupplyProperties.itemSupplyType == ItemSupplyType.DroneParts)
            {
                mPopupRewardsReceivedSupplyShop.GetChild(0).GetChild(1).GetChild(1).GetComponent<Text>().text = Static.FormatNumberAddChar(itemSupplyProperties.sumItem);
            }
            else
            {
                mPopupRewardsReceivedSupplyShop.GetChild(0).GetChild(1).GetChild(1).GetComponent<Text>().text = "x" + itemSupplyProperties.sumItem;
            }
            if (itemSupplyProperties.itemSupplyType == ItemSupplyType.ShipParts || itemSupplyProperties.itemSupplyType == ItemSupplyType.DroneParts)
            {
                mPopupRewardsReceivedSupplyShop.GetChild(0).GetChild(1).GetChild(2).gameObject.SetActive(true);
            }
            else
            {
                mPopupRewardsReceivedSupplyShop.GetChild(0).GetChild(1).GetChild(2).gameObject.SetActive(false);
            }
            mPopupRewardsReceivedSupplyShop.GetComponent<UIFader>().FadeIn();
            string productId = GetProductIdItemSupplyShop(itemSupplyProperties.itemSupplyType, itemSupplyProperties.itemName, itemSupplyProperties.sumItem);
            if (!productId.Equals(string.Empty))
            {
                AnalyticsManager.Instance.SupplyShopPurchase(productId, crystalConsumed, goldConsumed);
            }
            // Lets SupplyKeeper choose the item highlighted on the home screen again now that this
            // one is sold.
            mSupplyKeeper.SelectItemSupplyInHome();
            OutGameSound.Instance.PlaySoundClaimGem();
        }
    }

    /// <summary>
    /// Pays for the selected supply item with a rewarded video. The grant, sold marking, save,
    /// redraw and rewards popup mirror ConfirmItemSupply, minus any currency charge. All of it runs
    /// only when the ad callback reports success. The index is read when the callback runs, not
    /// when the ad was requested.
    /// </summary>
    public void ConfirmItemSupplyAds()
    {
        OutGameSound.Instance.PlaySoundClickButton();
        AnalyticsManager.Instance.SupplyShopShowAdsClick();
        AdsManager.Instance.ShowRewardVideoAds((bool result) => {
            if (result)
            {
                AnalyticsManager.Instance.ShowAdsSupplyShopClickComplete();
                if (mIndexItemSupplySelect < mSupplyKeeper.mListItemSupplyProperties.Count)
                {
                    ItemSupplyProperties itemSupplyProperties = mSupplyKeeper.mListItemSupplyProperties[mIndexItemSupplySelect];
                    if (itemSupplyProperties.itemSupplyType == ItemSupplyType.Buff)
                    {
                        UIPlayerInfor.Instance.AddReward(itemSupplyProperties.itemName, itemSupplyProperties.timeBuff);
                    }
                    else
                    {
                        UIPlayerInfor.Instance.AddReward(itemSupplyProperties.itemName, itemSupplyProperties.sumItem);
                    }
                    mSupplyKeeper.mListItemSupplyProperties[mIndexItemSupplySelect].IsActive = false;
                    mSupplyKeeper.SaveSupplyShopData();
                    UpdateUI();
                    mPopupRewardsReceivedSupplyShop.GetChild(0).GetChild(1).GetComponent<Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteBgItem(itemSupplyProperties.itemName);
                    mPopupRewardsReceivedSupplyShop.GetChild(0).GetChild(1).GetChild(0).GetComponent<Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteItemWithName(itemSupplyProperties.itemName);
                    if (itemSupplyProperties.itemSupplyType == ItemSupplyType.Gold || itemSupplyProperties.itemSupplyType == ItemSupplyType.ShipParts || itemSupplyProperties.itemSupplyType == ItemSupplyType.GoldAds || itemSupplyProperties.itemSupplyType == ItemSupplyType.DroneParts)
                    {
                        mPopupRewardsReceivedSupplyShop.GetChild(0).GetChild(1).GetChild(1).GetComponent<Text>().text = Static.FormatNumberAddChar(itemSupplyProperties.sumItem);
                    }
                    else
                    {
                        mPopupRewardsReceivedSupplyShop.GetChild(0).GetChild(1).GetChild(1).GetComponent<Text>().text = "x" + itemSupplyProperties.sumItem;
                    }
                    if (itemSupplyProperties.itemSupplyType == ItemSupplyType.ShipParts || itemSupplyProperties.itemSupplyType == ItemSupplyType.DroneParts)
                    {
                        mPopupRewardsReceivedSupplyShop.GetChild(0).GetChild(1).GetChild(2).gameObject.SetActive(true);
                    }
                    else
                    {
                        mPopupRewardsReceivedSupplyShop.GetChild(0).GetChild(1).GetChild(2).gameObject.SetActive(false);
                    }
                    mPopupRewardsReceivedSupplyShop.GetComponent<UIFader>().FadeIn();
                    mSupplyKeeper.SelectItemSupplyInHome();
                    OutGameSound.Instance.PlaySoundClaimGem();

                    // Only small-gold ad rewards are logged as earnings; other ad-paid items are
                    // granted without an earn event.
                    if (itemSupplyProperties.itemName == ITEM_NAME.GOLD_SMALL_AMOUNT)
                    {
                        AnalyticsManager.Instance.EarnGold(Earn_gold.supplyshop_ads, itemSupplyProperties.sumItem);
                    }
                }
            }
        }, true);
    }
    /// <summary>
    /// Maps a supply item to the analytics product id. Buffs give "gun_x3", "overload_x3" and
    /// "shield_x3", and boosters the x5 forms. Gold builds "gold_x" + sumItem + "item_" + lowercase
    /// item name, so 5000 of GOLD_SMALL_AMOUNT gives "gold_x5000item_gold_small_amount". Ship parts
    /// map only for amounts 1 and 2. Any unmatched combination returns string.Empty, which the
    /// caller treats as no event.
    /// </summary>
    private string GetProductIdItemSupplyShop(ItemSupplyType itemSupplyType, ITEM_NAME itemName, int sumItem)
    {
        if (itemSupplyType == ItemSupplyType.Buff)
        {
            if (itemName == ITEM_NAME.DAMAGE_BOOST)
            {
                return "gun_x3";
            }
            if (itemName == ITEM_NAME.OVERLOAD_BOOST)
            {
                return "overload_x3";
            }
            if (itemName == ITEM_NAME.SHIELD_BOOST)
            {
                return "shield_x3";
            }
        }
        else if (itemSupplyType == ItemSupplyType.BoostersX10)
        {
            if (itemName == ITEM_NAME.DAMAGE_BOOST)
            {
                return "gun_x5";
            }
            if (itemName == ITEM_NAME.OVERLOAD_BOOST)
            {
                return "overload_x5";
            }
            if (itemName == ITEM_NAME.SHIELD_BOOST)
            {
                return "shield_x5";
            }
        }
        else if (itemSupplyType == ItemSupplyType.PilotTrainingCard)
        {
            return "trainingcard_x1";
        }
        else if (itemSupplyType == ItemSupplyType.Gold)
        {
            var itemNameString = itemName.ToString();
            return "gold_x" + sumItem + "item_" + itemNameString.ToLower();
        }
        else if (itemSupplyType == ItemSupplyType.ShipParts)
        {
            if (sumItem == 1)
            {
                return "ship_part_x1";
            }
            if (sumItem == 2)
            {
                return "ship_part_x2";
            }
        }
        else if (itemSupplyType == ItemSupplyType.GoldAds)
        {
            return "gold_ads";
        }
        else if (itemSupplyType == ItemSupplyType.ClassicBox)
        {
            return "classicbox_x" + sumItem;
        }
        else if (itemSupplyType == ItemSupplyType.FreeRevive)
        {
            return "freerevive_x" + sumItem;
        }
        return string.Empty;
    }

    /// <summary>
    /// Switches between tab 0, the packs, and any other value, the supply shop. It closes all
    /// popups first, toggles the tab buttons so the open one cannot be clicked again, and fades in
    /// the chosen list while deactivating the other. Child 2 of the first child, the reset timer
    /// area, and the reset button are shown only on the supply tab.
    /// </summary>
    public void SetActiveTab(int type)
    {
        HideAllPopup();
        GameData.Instance.dataKeeper.CheckButtonResetSupplyShop();
        mTypeTabShop = type;
        if (mTypeTabShop == 0)
        {
            btnCrystalPack.interactable = false;
            btnSupplyPack.interactable = true;
            mListViewCrystalsPacks.GetComponent<UIFader>().FadeIn();
            mListViewSupply.gameObject.SetActive(false);
            transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
            btResetSupplyShop.SetActive(false);
        }
        else
        {
            if (adsSupplyShopIsActive)
            {
                AnalyticsManager.Instance.SupplyShopShowAds();
            }
            btnCrystalPack.interactable = true;
            btnSupplyPack.interactable = false;
            mListViewCrystalsPacks.gameObject.SetActive(false);
            mListViewSupply.GetComponent<UIFader>().FadeIn();
            transform.GetChild(0).GetChild(2).GetComponent<UIFader>().FadeIn();

            // The reset button stays visible while GetMaxResetSupplyShop(0) is below 3.
            btResetSupplyShop.SetActive(GameData.Instance.dataKeeper.GetMaxResetSupplyShop(0) < 3);
        }
        SetEnableTextRemoveAds();
        OutGameSound.Instance.PlaySoundClickButton();
    }

    private void SetEnableTextRemoveAds()
    {

        if (mTypeTabShop == 0)
        {
            textRemoveAds.SetActive(false);
            RectTransform rectTransform = mListViewCrystalsPacks.GetComponent<RectTransform>();
            rectTransform.offsetMax = new Vector2(0, -20);
        }
        else
        {
            textRemoveAds.SetActive(false);
            RectTransform rectTransform = mListViewCrystalsPacks.GetComponent<RectTransform>();
            rectTransform.offsetMax = new Vector2(0, -20);
        }
    }

    /// <summary>
    /// Stores the clicked pack as the selection and shows the confirm popup for its type with the
    /// localized Price. Types not handled clear the selection, so a following OK buys nothing. A
    /// crystal pack with an empty reward list stays selected but opens no popup.
    /// </summary>
    public void ItemCrystalsPacksOnClick(GameObject pack)
    {
        OutGameSound.Instance.PlaySoundClickButton();
        ItemCrystalsPacksData itemCrystalsPacksData = pack.GetComponent<ItemCrystalsPacksData>();
        mItemCrystalsPacksDataSelect = itemCrystalsPacksData;
        switch (itemCrystalsPacksData.typeCrystalsPacks)
        {
            case TypeCrystalsPacks.StarterPack:
                mPopupConfirmStarterPack.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = itemCrystalsPacksData.Price;
                mPopupConfirmStarterPack.GetComponent<UIFader>().FadeIn();
                break;
            case TypeCrystalsPacks.ReinforcementPack:
                mPopupConfirmReinforcementPack.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = itemCrystalsPacksData.Price;
                mPopupConfirmReinforcementPack.GetComponent<UIFader>().FadeIn();
                break;
            case TypeCrystalsPacks.SubscriptionPack:
                mPopupConfirmSubscriptionPack.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = itemCrystalsPacksData.Price;
                mPopupConfirmSubscriptionPack.GetComponent<UIFader>().FadeIn();
                break;

            case TypeCrystalsPacks.SurvivalKit:
                mPopupConfirmSurvivalKitPack.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = itemCrystalsPacksData.Price;
                mPopupConfirmSurvivalKitPack.GetComponent<UIFader>().FadeIn();
                break;
            case TypeCrystalsPacks.EnhancementPack:
                mPopupConfirmEnhancementPack.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = itemCrystalsPacksData.Price;
                mPopupConfirmEnhancementPack.GetComponent<UIFader>().FadeIn();
                break;
            case TypeCrystalsPacks.BravePack:
                mPopupConfirmBravePack.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = itemCrystalsPacksData.Price;
                mPopupConfirmBravePack.GetComponent<UIFader>().FadeIn();
                break;
            case TypeCrystalsPacks.EvolvePackRareShip:

                mPopupConfirmEvolveRareShipPack.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = itemCrystalsPacksData.Price;
                mPopupConfirmEvolveRareShipPack.GetComponent<UIFader>().FadeIn();
                break;

            case TypeCrystalsPacks.EvolvePackEpicShip:
                mPopupConfirmEvolveEpicShipPack.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = itemCrystalsPacksData.Price;
                mPopupConfirmEvolveEpicShipPack.GetComponent<UIFader>().FadeIn();
                break;

            case TypeCrystalsPacks.Crystal:
                if (itemCrystalsPacksData.mListItemReward.Count > 0)
                {
                    ItemCystalsPacksValue itemCystalsPacksValue = itemCrystalsPacksData.mListItemReward[0];
                    if (itemCystalsPacksValue.sumItem > 0)
                    {
                        mPopupConfirmCrystalItem.GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text = "" + itemCystalsPacksValue.sumItem;
                        mPopupConfirmCrystalItem.GetChild(0).GetChild(2).GetChild(1).gameObject.SetActive(true);
                    }
                    else
                    {
                        mPopupConfirmCrystalItem.GetChild(0).GetChild(2).GetChild(1).gameObject.SetActive(false);
                    }
                    mPopupConfirmCrystalItem.GetChild(0).GetChild(5).GetChild(0).GetComponent<Text>().text = itemCrystalsPacksData.Price;
                    if (itemCrystalsPacksData.salePercent > 0)
                    {
                        // The bonus line shows the base and the extra: sumItem 110 with
                        // salePercent 10 reads "100(+10)".
                        mPopupConfirmCrystalItem.GetChild(0).GetChild(4).GetComponent<Text>().text = "" + (itemCystalsPacksValue.sumItem - itemCrystalsPacksData.salePercent) + "(+" + itemCrystalsPacksData.salePercent + ")";
                        mPopupConfirmCrystalItem.GetChild(0).GetChild(4).gameObject.SetActive(true);
                    }
                    else
                    {
                        mPopupConfirmCrystalItem.GetChild(0).GetChild(4).gameObject.SetActive(false);
                    }
                    mPopupConfirmCrystalItem.GetChild(0).GetChild(5).GetChild(0).GetComponent<Text>().text = itemCrystalsPacksData.Price;
                    mPopupConfirmCrystalItem.GetComponent<UIFader>().FadeIn();
                }
                break;
            default:
                mItemCrystalsPacksDataSelect = null;
                break;
        }
    }

    /// <summary>
    /// Starts a store purchase of the selected pack's product; the result arrives later through
    /// OnPurchaseSuccess or OnPurchaseFailed registered in Start. Nothing happens when no pack is
    /// selected.
    /// </summary>
    public void OkConfirmItemInPopup()
    {
        OutGameSound.Instance.PlaySoundClickButton();
        if (mItemCrystalsPacksDataSelect != null)
        {
            string productID = mItemCrystalsPacksDataSelect.mProductId;
            Purchaser.Instance.BuyProductID(productID);
            AnalyticDataCollector.Instance.SelectProduct(productID);
        }
    }

    public void PlaySoundButtonOnClick()
    {
        OutGameSound.Instance.PlaySoundClickButton();
    }

    /// <summary>
    /// Only opens the confirmation popup; its buttons call ResetSupplyShopByCrystal or
    /// ResetSupplyShopByAds.
    /// </summary>
    public void ResetSupplyShopOnClick()
    {
        mPopupConfirmResetSupplyShop.GetComponent<UIFader>().FadeIn();
    }

    /// <summary>
    /// Charges GetMaxResetSupplyShop(0) + 1 crystals, for example 3 when the call returns 2, then
    /// regenerates the shop through SupplyKeeper and redraws. The price matches the number shown in
    /// txt_numberReset. When crystals fall short it shows the not-enough-crystal popup instead, and
    /// nothing is reset.
    /// </summary>
    public void ResetSupplyShopByCrystal()
    {
        AnalyticsManager.Instance.ResetSupplyShopOnClick();
        var numberCrystalForReset = GameData.Instance.dataKeeper.GetMaxResetSupplyShop(0) + 1;
        if (GameData.Instance.dataKeeper.Crystal >= numberCrystalForReset)
        {
            UIPlayerInfor.Instance.AddReward(ITEM_NAME.CRYSTAL_SMALL_AMOUNT, -numberCrystalForReset);
            AnalyticsManager.Instance.ResetSupplyShopOnClickComplete();

            // The button is hidden when the call with 1 returns 3 or more; this call comes before
            // ResetSupplyShopByButton.
            if (GameData.Instance.dataKeeper.GetMaxResetSupplyShop(1) >= 3)
            {
                btResetSupplyShop.SetActive(false);
            }

            mSupplyKeeper.ResetSupplyShopByButton();
            UpdateUI();
        }
        else
        {
            mPopupConfirmSupplyItemDontEnoughMoney.GetChild(0).GetChild(0).GetChild(2).GetComponent<Text>().text = UILocalization.Instance.GetLocalizedValue("txt_tooltip_not_enought_crystal", mPopupConfirmSupplyItemDontEnoughMoney.GetChild(0).GetChild(0).GetChild(2).GetComponent<Text>());
            mPopupConfirmSupplyItemDontEnoughMoney.GetComponent<UIFader>().FadeIn();
        }
    }

    /// <summary>
    /// Same reset as ResetSupplyShopByCrystal but paid with a rewarded video: nothing is charged,
    /// and the reset runs only when the ad callback reports success. The click sound plays right
    /// after the ad is requested, not after it finishes.
    /// </summary>
    public void ResetSupplyShopByAds()
    {
        AnalyticsManager.Instance.ResetSupplyShopOnClick();
        AdsManager.Instance.ShowRewardVideoAds((bool result) => {
            if (result)
            {
                AnalyticsManager.Instance.ResetSupplyShopOnClickComplete();
                if (GameData.Instance.dataKeeper.GetMaxResetSupplyShop(1) >= 3)
                {
                    btResetSupplyShop.SetActive(false);
                }

                mSupplyKeeper.ResetSupplyShopByButton();
                UpdateUI();
            }
        }, true);
        OutGameSound.Instance.PlaySoundClickButton();
    }
}
