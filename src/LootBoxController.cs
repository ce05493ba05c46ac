/*
 * Runs the loot-box screen. It tracks which box in the swipe strip is selected, shows whether that
 * box opens free, after a rewarded ad, or for crystals, and opens one or five boxes on request.
 * SelectBox_OnClick sets curBoxType and curIdBox, and UpdateUI recomputes isFree, isWatchAds, the
 * free-open flags and the crystal flags that the open handlers read. An open goes through
 * GenItemLootBox, where GenerateListRewardOpenBox fills listRewardBox with three weighted draws
 * per box; AddReward then grants those items and UpdateUI refreshes the panel before a result
 * popup is created. Update handles the back key, a free box granted from a notification and, once
 * per second, the ad countdown; Start must run before box changes take effect.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Linq;

public class LootBoxController : SingletonLayer<LootBoxController>
{
    #region Button Action
    [SerializeField] private Button btnOpen1Box;
    [SerializeField] private Button btnOpen5Box;
    /// <summary>
    /// Its first two children are shown when AdsManager reports a network and the third is shown
    /// instead when it does not; UpdateUI makes that swap.
    /// </summary>
    [SerializeField] private Button btnWatchAds;
    [SerializeField] private Button btnNextBox;
    [SerializeField] private Button btnPreBox;
    #endregion
    #region uiText
    [SerializeField] private Text txt_box_name;
    /// <summary>
    /// This title and txt_remain_free_time are shown together only in the no-free-box, no-ad state
    /// while the countdown value is between 1 and 28800; CountTimeAds writes the remaining time
    /// into the second one.
    /// </summary>
    [SerializeField] private Text txt_title_free_time;
    [SerializeField] private Text txt_remain_free_time;
    [SerializeField] private Text txt_1_free_box;
    /// <summary>
    /// SetFree and SetNotFree swap each free label with its matching buy group: the label shows
    /// when that many free boxes can be opened, otherwise the crystal price group g_buy1Box or
    /// g_buy5Box shows.
    /// </summary>
    [SerializeField] private Text txt_5_free_box;
    #endregion
    #region OtherUI
    /// <summary>
    /// SelectBox_OnClick puts one of these sprites into imgEpicFocus for the selected box: spAsk
    /// for id 0 and the matching ship sprite for ids 1 to 8.
    /// </summary>
    [SerializeField] private Sprite spValianShip;
    [SerializeField] private Sprite spSpitfireShip;
    [SerializeField] private Sprite spRedtailShip;
    [SerializeField] private Sprite spFizardShip;
    [SerializeField] private Sprite spProximoShip;
    [SerializeField] private Sprite spTempestShip;
    [SerializeField] private Sprite spCorvusShip;
    [SerializeField] private Sprite spCryoShip;
    [SerializeField] private Sprite spAsk;
    [SerializeField] private Image imgEpicFocus;
    /// <summary>
    /// Hidden when id 0 is selected; otherwise its own Image takes the sprite of child 1 for ids 5
    /// to 8 and of child 2 for ids 1 to 4.
    /// </summary>
    [SerializeField] private Transform itemFocus;
    /// <summary>
    /// The detail popup opened by ShowDetail_OnClick and closed by CloseDetail_OnClick or the back
    /// key; it is a different field from popupDetailBox, which OnEnable hides.
    /// </summary>
    [SerializeField] private GameObject popupDetail;
    [SerializeField] private GameObject listViewBox;
    [SerializeField] private GameObject leftBox;
    [SerializeField] private GameObject midBox;
    [SerializeField] private GameObject rightBox;
    [SerializeField] private GameObject g_buy1Box;
    [SerializeField] private GameObject g_buy5Box;
    /// <summary>
    /// Holds the box pages. Start takes the box count from the child count of its first child, and
    /// its swipe callback and LerpToPage keep the shown page and the selected box in step.
    /// </summary>
    [SerializeField] private ScrollSnapRect swipeBox;
    #endregion
    #region variable
    /// <summary>
    /// Crystal prices for one and five boxes. UpdateUI compares the current crystals with them and
    /// the paid open handlers subtract them: with 21 crystals one box is affordable but five are
    /// not.
    /// </summary>
    private float reqCrystalOpen1Box = 5;
    private float reqCrystalOpen5Box = 22;

    /// <summary>
    /// Starts at 9, but Start replaces it with the page count of swipeBox, so the arrow-button
    /// limits follow the scene rather than this number.
    /// </summary>
    private int MAX_NUMBER_BOX = 9;
    /// <summary>
    /// The box type that every draw uses; only SelectBox_OnClick changes it, from the id it is
    /// given.
    /// </summary>
    private BOX_TYPE curBoxType;
    /// <summary>
    /// Index of the selected page, kept between 0 and MAX_NUMBER_BOX - 1 by the arrow buttons; it
    /// also picks which child of listViewBox is enlarged.
    /// </summary>
    private int curIdBox = 0;

    private Coroutine corCondown = null;
    /// <summary>
    /// The current draw. GenerateListRewardOpenBox clears and refills it, AddReward and the
    /// analytics loop read it, and the one-box popup receives this same list instance.
    /// </summary>
    private List<UIReward> listRewardBox;
    /// <summary>
    /// Set by UpdateUI when the data keeper reports at least one free supply box; SelectBox_OnClick
    /// and Open1Box_OnClick read it to choose the free classic path.
    /// </summary>
    private bool isFree = false;
    /// <summary>
    /// True only in UpdateUI's ad branch, when there is no free box and CheckLiveTime reports the
    /// gacha ad as available; it also stops CountTimeAds from refreshing the panel every second.
    /// </summary>
    private bool isWatchAds = false;
    /// <summary>
    /// Set at the end of Start, so OnEnable refreshes the panel only once Start has set up the box
    /// state.
    /// </summary>
    private bool isContentLoaded = false;
    private bool canChangeBox = false;
    /// <summary>
    /// Cleared at the start of every UpdateUI and set only by SetFree, so they are true only while
    /// a free classic-box state is displayed; other code reads them through the public properties.
    /// </summary>
    private bool canOpen1FreeBox = false;
    private bool canOpen5FreeBox = false;
    /// <summary>
    /// Results of the last crystal check in UpdateUI; the paid open handlers read these rather than
    /// the crystal count itself.
    /// </summary>
    private bool notEnough1Box = false;
    private bool notEnough5Box = false;
    /// <summary>
    /// Filled by MixArrTypeBox with 10000 shuffled tier slots.
    /// </summary>
    private ITEM_TYPE_PERCENT[] arrItemType;

    [SerializeField] private TutFocusController gachaTutFocusController;

    /// <summary>
    /// Returns the shared instance field that Awake assigns.
    /// </summary>
    public static LootBoxController Instance { get { return instance; } }
    public bool IsFree { get { return isFree; } }
    public bool CanOpen1FreeBox { get { return canOpen1FreeBox; } }
    public bool CanOpen5FreeBox { get { return canOpen5FreeBox; } }
    #endregion

    /// <summary>
    /// Runs the base singleton setup first, then stores this object as the instance that Instance
    /// returns.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        instance = this;
    }

    void Start()
    {
        // Replaces the default box count with the number of pages under swipeBox's first child, so
        // the next button hides at the real last page.
        MAX_NUMBER_BOX = swipeBox.transform.GetChild(0).childCount;
        // Created here, before any draw, because GenerateListRewardOpenBox starts by clearing it.
        listRewardBox = new List<UIReward>();
        // Starts on the classic box so UpdateUI's first pass evaluates the free and ad states for
        // it.
        curBoxType = BOX_TYPE.CLASSIC_BOX;
        UpdateUI();
        swipeBox.SetContent();
        // Swiping to a page reselects the box with that page index, so swiping and the arrow
        // buttons share one path.
        swipeBox.CallBackSwipe = delegate (int id)
        {
            SelectBox_OnClick(id);
        };
        // Selecting box 0 sets the labels, sprites, arrow buttons and scale animation for the
        // first page; it runs after UpdateUI so isFree and isWatchAds are already set.
        SelectBox_OnClick(0);
        isContentLoaded = true;
        canChangeBox = true;
        // Starts the one-second countdown tick from zero.
        fCountTimeAds = 0f;
    }

    [SerializeField] private GameObject popupDetailBox;
    /// <summary>
    /// On the first enable Unity runs this before Start, so the isContentLoaded guard holds
    /// UpdateUI back until Start has set the starting box; later enables refresh the panel because
    /// free boxes or crystals may have changed while it was hidden.
    /// </summary>
    private void OnEnable()
    {
        // When the gacha ad is available, the data keeper marks its notice as viewed and
        // CheckLiveTime shows that notice.
        if (CheckLiveTime.Instance.IsWatchAdsGacha())
        {
            GameData.Instance.dataKeeper.SetViewedNotiAdsSupplyBox();
            CheckLiveTime.Instance.ShowNotiWatchAdsGacha();
        }
        if (isContentLoaded)
        {
            UpdateUI();
        }
        // Paired with the RemoveListener call in OnDisable so a language change only reaches this
        // screen while it is enabled.
        EventDispatcher.Instance.RegisterListener(EventID.CHANGE_LANG, UpdateLocalization);
        AnalyticDataCollector.Instance.EnterGacha();
        AnalyticsManager.Instance.GachaEnter();
        // Hides popupDetailBox on each enable.
        popupDetailBox.SetActive(false);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Undoes the listener added in OnEnable, then logs the gacha exit along with the tab the
        // player is heading to.
        EventDispatcher.Instance.RemoveListener(EventID.CHANGE_LANG, UpdateLocalization);
        AnalyticDataCollector.Instance.ExitGacha();
        AnalyticsManager.Instance.GachaExit(AnalyticDataCollector.Instance.GetTabDirectpoint(AnalyticDataCollector.Instance.nextTab));
    }

    /// <summary>
    /// Reselecting the current box fetches the localized box name again; it also replays the click
    /// sound and the scale animation.
    /// </summary>
    private void UpdateLocalization(object obj)
    {
        SelectBox_OnClick(curIdBox);
    }

    /// <summary>
    /// Seconds accumulated since the last CountTimeAds call; Update sets it back to zero at each
    /// tick, so any fraction past one second is dropped.
    /// </summary>
    private float fCountTimeAds;
    public override void Update()
    {
        base.Update();
        // Back-key handling runs only when none of the named popup objects exist in the scene: it
        // closes the detail popup if open, otherwise it returns to the play tab.
        if (Input.GetKeyDown(KeyCode.Escape) && GameObject.Find("Tab_Setting(Clone)") == null && GameObject.Find("PopupAnnouncement(Clone)") == null && GameObject.Find("PopupUserInfor(Clone)") == null && GameObject.Find("PopupOpenBox(Clone)") == null && GameObject.Find("PopupOpen5Boxes(Clone)") == null)
        {
            if (popupDetail.activeSelf)
            {
                popupDetail.SetActive(false);
            }
            else
            {
                UINavigatorController.instance.SwitchTab(TAB_TYPE.TAB_PLAY);
            }
        }

        // A free classic box granted from a notification is consumed here. The static flag is
        // cleared first so the box is added once, then the panel is refreshed to show it.
        if (Static.isFreeClassicSupplyBoxFromNoti)
        {
            Static.isFreeClassicSupplyBoxFromNoti = false;
            GameData.Instance.dataKeeper.AddFreeSupplyBox(1);
            UpdateUI();
        }

        // Calls CountTimeAds about once per second rather than every frame.
        fCountTimeAds += Time.deltaTime;
        if (fCountTimeAds >= 1f)
        {
            fCountTimeAds = 0f;
            CountTimeAds();
        }
    }

    /// <summary>
    /// Sets the panel to one of three exclusive states: free supply boxes held; no box but the
    /// gacha ad available; or neither, in which case the ad countdown shows while it runs. The free
    /// and ad states change the controls only for the classic box, and other boxes show crystal
    /// prices. It then caches whether the current crystals cover one or five boxes, and the open
    /// handlers call it after every open so both stay current.
    /// </summary>
    private void UpdateUI()
    {
        // Reset first so that only SetFree, reached in the free branch for the classic box, can
        // turn them on.
        canOpen1FreeBox = false;
        canOpen5FreeBox = false;
        if (GameData.Instance.dataKeeper.GetNumberSupplyBox() > 0)
        {
            isFree = true;
            isWatchAds = false;

            if (curBoxType.Equals(BOX_TYPE.CLASSIC_BOX))
            {
                SetFree();
            }
            else
            {
                SetNotFree();
            }
            // With free boxes in hand, the ad button and countdown are hidden whichever box is
            // selected.
            btnWatchAds.gameObject.SetActive(false);
            btnOpen1Box.gameObject.SetActive(true);
            txt_title_free_time.gameObject.SetActive(false);
            txt_remain_free_time.gameObject.SetActive(false);

        }
        else if (CheckLiveTime.Instance.IsWatchAdsGacha())
        {
            // Ad state: the ad button replaces the one-box button only for the classic box, and
            // ShowAdsGacha is logged each time this branch runs with the classic box selected.
            isFree = false;
            isWatchAds = true;
            txt_title_free_time.gameObject.SetActive(false);
            txt_remain_free_time.gameObject.SetActive(false);
            SetNotFree();
            if (curBoxType.Equals(BOX_TYPE.CLASSIC_BOX))
            {
                AnalyticsManager.Instance.ShowAdsGacha();
                btnWatchAds.gameObject.SetActive(true);
                btnOpen1Box.gameObject.SetActive(false);
                // The first two children of the ad button show when there is a network, and the
                // third shows when there is none.
                if (AdsManager.Instance.IsNetworkAvailable)
                {
                    btnWatchAds.transform.GetChild(0).gameObject.SetActive(true);
                    btnWatchAds.transform.GetChild(1).gameObject.SetActive(true);
                    btnWatchAds.transform.GetChild(2).gameObject.SetActive(false);
                }
                else
                {
                    btnWatchAds.transform.GetChild(0).gameObject.SetActive(false);
                    btnWatchAds.transform.GetChild(1).gameObject.SetActive(false);
                    btnWatchAds.transform.GetChild(2).gameObject.SetActive(true);
                }
            }
            else
            {
                btnWatchAds.gameObject.SetActive(false);
                btnOpen1Box.gameObject.SetActive(true);
            }
        }
        else
        {
            isFree = false;
            isWatchAds = false;
            btnWatchAds.gameObject.SetActive(false);
            btnOpen1Box.gameObject.SetActive(true);
            SetNotFree();
            // countTime is 28800 minus the value from TimesSinceLastWatchAdsGacha: 28000 gives
            // 800, so the countdown texts show. A result of 0 or less, or one above 28800 when
            // that value is negative, hides them.
            int countTime = 28800 - GameData.Instance.dataKeeper.TimesSinceLastWatchAdsGacha();
            if (countTime <= 28800 && countTime > 0)
            {
                txt_title_free_time.gameObject.SetActive(true);
                txt_remain_free_time.gameObject.SetActive(true);
            }
            else
            {
                txt_title_free_time.gameObject.SetActive(false);
                txt_remain_free_time.gameObject.SetActive(false);
            }
        }

        // Caches affordability: with 5 crystals notEnough1Box is false and notEnough5Box is true,
        // since 5 is below the 22 needed for five boxes.
        float curCrystal = GameData.Instance.dataKeeper.Crystal;
        if (curCrystal >= reqCrystalOpen1Box)
        {
            notEnough1Box = false;
        }
        else
        {
            notEnough1Box = true;
        }
        if (curCrystal >= reqCrystalOpen5Box)
        {
            notEnough5Box = false;
        }
        else
        {
            notEnough5Box = true;
        }
    }

    /// <summary>
    /// Called once per second from Update. While the countdown runs it writes the remaining value,
    /// formatted by Static.FormatTimeLong, into txt_remain_free_time; a value of 28700 from
    /// TimesSinceLastWatchAdsGacha leaves 100.
    /// </summary>
    private void CountTimeAds()
    {
        int currentScondsWatchAds = GameData.Instance.dataKeeper.TimesSinceLastWatchAdsGacha();
        int countTime = 28800 - currentScondsWatchAds;
        if (countTime <= 28800 && countTime > 0)
        {
            txt_remain_free_time.text = Static.FormatTimeLong(countTime);
        }
        else if (countTime <= 0 && !isWatchAds)
        {
            // Once the wait has run out, the panel is refreshed until it offers the ad, so the
            // ad's impression is logged once rather than every second.
            UpdateUI();
        }
    }

    private Dictionary<BOX_TYPE, int> map4BoxFocus;
    /// <summary>
    /// Tally of drawn rewards keyed by item name, an underscore and the amount. RunRollTest seeds
    /// it with every configured entry, and TestListReward counts into it and zeroes it after
    /// logging.
    /// </summary>
    private Dictionary<string, int> mapRewardBox = new Dictionary<string, int>();
    /// <summary>
    /// Replaces listRewardBox with 3 * sumBox draws for curBoxType. Each draw picks uniformly from
    /// a pool where every configured common, rare and epic reward appears in proportion to its
    /// chance for this box tier, plus copies of the box's focus piece for non-classic boxes. If any
    /// draw is the box's own focus piece, it asks the data keeper to reset this box's focus map.
    /// With must_exist it redraws until that piece appears; with isTest it sends the kept draw to
    /// TestListReward.
    /// </summary>
    private void GenerateListRewardOpenBox(int sumBox, bool isTest = false, bool must_exist = false)
    {
        listRewardBox.Clear();
        // The pool is built once per call and grows on each loop pass, because every pass appends
        // the whole table again; each reward's share stays the same because every pass adds the
        // same copies.
        List<UIReward> poolReward = new List<UIReward>();
        if (curBoxType.Equals(BOX_TYPE.CLASSIC_BOX))
        {
            // Three draws per box, so sumBox 5 runs this loop 15 times.
            for (int i = 0; i < 3 * sumBox; i++)
            {
                for (int j = 0; j < UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon().Count; j++)
                {
                    UIReward itemReward = UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon()[j];
                    // Each reward is added once per whole or partial hundredth of its chance,
                    // because the comparison is strict. A chance of 0.5 gives 50 copies, and 0.255
                    // gives 26 because index then runs from 0 to 25.
                    for (int index = 0; index < itemReward.pClassicBox * 100; index++)
                    {
                        poolReward.Add(itemReward);
                    }
                }

                for (int j = 0; j < UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare().Count; j++)
                {
                    UIReward itemReward = UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare()[j];
                    for (int index = 0; index < itemReward.pClassicBox * 100; index++)
                    {
                        poolReward.Add(itemReward);
                    }
                }

                for (int j = 0; j < UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic().Count; j++)
                {
                    UIReward itemReward = UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic()[j];
                    for (int index = 0; index < itemReward.pClassicBox * 100; index++)
                    {
                        poolReward.Add(itemReward);
                    }
                }
                Static.Shuffle<UIReward>(poolReward);
                // Random.Range with integer bounds excludes the upper bound, so the index stays
                // inside the pool. If no reward has a chance above zero the pool is empty, the
                // index is 0 and the lookup throws.
                listRewardBox.Add(poolReward[Random.Range(0, poolReward.Count)]);
            }
        }
        else if (curBoxType.Equals(BOX_TYPE.VALIANT_BOX) || curBoxType.Equals(BOX_TYPE.SPITFIRE_BOX) ||
                curBoxType.Equals(BOX_TYPE.REDTAIL_BOX) || curBoxType.Equals(BOX_TYPE.FIZARD_BOX))
        {
            // Rare-piece boxes weight each reward by pRareBox instead of pClassicBox, with the
            // same copy rule.
            for (int i = 0; i < 3 * sumBox; i++)
            {
                for (int j = 0; j < UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon().Count; j++)
                {
                    UIReward itemReward = UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon()[j];
                    for (int index = 0; index < itemReward.pRareBox * 100; index++)
                    {
                        poolReward.Add(itemReward);
                    }
                }

                for (int j = 0; j < UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare().Count; j++)
                {
                    UIReward itemReward = UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare()[j];
                    for (int index = 0; index < itemReward.pRareBox * 100; index++)
                    {
                        poolReward.Add(itemReward);
                    }
                }

                for (int j = 0; j < UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic().Count; j++)
                {
                    UIReward itemReward = UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic()[j];
                    for (int index = 0; index < itemReward.pRareBox * 100; index++)
                    {
                        poolReward.Add(itemReward);
                    }
                }

                // The focus share is truncated to whole copies: a percentFocusRare of 0.057 gives
                // 5 copies, and anything below 0.01 gives none.
                int focusCopies = (int)(UIConfig.Instance.GetLootBoxConfig().GetInventoryLootBox().percentFocusRare * 100);
                if (curBoxType.Equals(BOX_TYPE.VALIANT_BOX))
                {
                    for (int index = 0; index < focusCopies; index++)
                    {
                        // Each copy is a new one-piece reward marked RARE, which is the tier the
                        // analytics loop in GenItemLootBox counts it under.
                        UIReward itemReward = new UIReward(ITEM_NAME.VALIANT_PIECES, 1);
                        itemReward.itemType = ITEM_TYPE.RARE;
                        poolReward.Add(itemReward);
                    }
                }
                else if (curBoxType.Equals(BOX_TYPE.SPITFIRE_BOX))
                {
                    for (int index = 0; index < focusCopies; index++)
                    {
                        UIReward itemReward = new UIReward(ITEM_NAME.SPITFIRE_PIECES, 1);
                        itemReward.itemType = ITEM_TYPE.RARE;
                        poolReward.Add(itemReward);
                    }
                }
                else if (curBoxType.Equals(BOX_TYPE.REDTAIL_BOX))
                {
                    for (int index = 0; index < focusCopies; index++)
                    {
                        UIReward itemReward = new UIReward(ITEM_NAME.REDTAIL_PIECES, 1);
                        itemReward.itemType = ITEM_TYPE.RARE;
                        poolReward.Add(itemReward);
                    }
                }
                else if (curBoxType.Equals(BOX_TYPE.FIZARD_BOX))
                {
                    for (int index = 0; index < focusCopies; index++)
                    {
                        UIReward itemReward = new UIReward(ITEM_NAME.FIZARD_PIECES, 1);
                        itemReward.itemType = ITEM_TYPE.RARE;
                        poolReward.Add(itemReward);
                    }
                }
                Static.Shuffle<UIReward>(poolReward);
                listRewardBox.Add(poolReward[Random.Range(0, poolReward.Count)]);
            }
        }
        else
        {
            // Every other box type uses pEpicBox weights. Only the four epic-piece boxes checked
            // below add focus copies; any other type gets the weighted pool alone.
            for (int i = 0; i < 3 * sumBox; i++)
            {
                for (int j = 0; j < UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon().Count; j++)
                {
                    UIReward itemReward = UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon()[j];
                    for (int index = 0; index < itemReward.pEpicBox * 100; index++)
                    {
                        poolReward.Add(itemReward);
                    }
                }

                for (int j = 0; j < UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare().Count; j++)
                {
                    UIReward itemReward = UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare()[j];
                    for (int index = 0; index < itemReward.pEpicBox * 100; index++)
                    {
                        poolReward.Add(itemReward);
                    }
                }

                for (int j = 0; j < UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic().Count; j++)
                {
                    UIReward itemReward = UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic()[j];
                    for (int index = 0; index < itemReward.pEpicBox * 100; index++)
                    {
                        poolReward.Add(itemReward);
                    }
                }

                // Epic-piece boxes take their focus share from percentFocusEpic, truncated the
                // same way, and mark the pieces EPIC.
                int focusCopies = (int)(UIConfig.Instance.GetLootBoxConfig().GetInventoryLootBox().percentFocusEpic * 100);
                if (curBoxType.Equals(BOX_TYPE.PROXIMO_BOX))
                {
                    for (int index = 0; index < focusCopies; index++)
                    {
                        UIReward itemReward = new UIReward(ITEM_NAME.PROXIMO_PIECES, 1);
                        itemReward.itemType = ITEM_TYPE.EPIC;
                        poolReward.Add(itemReward);
                    }
                }
                else if (curBoxType.Equals(BOX_TYPE.TEMPEST_BOX))
                {
                    for (int index = 0; index < focusCopies; index++)
                    {
                        UIReward itemReward = new UIReward(ITEM_NAME.TEMPEST_PIECES, 1);
                        itemReward.itemType = ITEM_TYPE.EPIC;
                        poolReward.Add(itemReward);
                    }
                }
                else if (curBoxType.Equals(BOX_TYPE.CORVUS_BOX))
                {
                    for (int index = 0; index < focusCopies; index++)
                    {
                        UIReward itemReward = new UIReward(ITEM_NAME.CORVUS_PIECES, 1);
                        itemReward.itemType = ITEM_TYPE.EPIC;
                        poolReward.Add(itemReward);
                    }
                }
                else if (curBoxType.Equals(BOX_TYPE.CRYO_BOX))
                {
                    for (int index = 0; index < focusCopies; index++)
                    {
                        UIReward itemReward = new UIReward(ITEM_NAME.CRYO_PIECES, 1);
                        itemReward.itemType = ITEM_TYPE.EPIC;
                        poolReward.Add(itemReward);
                    }
                }
                Static.Shuffle<UIReward>(poolReward);
                listRewardBox.Add(poolReward[Random.Range(0, poolReward.Count)]);
            }
        }
        // Set when any of the draws is the selected box's own focus piece; the classic box has
        // none, so the flag stays false there.
        bool shouldResetMap = false;
        if (!curBoxType.Equals(BOX_TYPE.CLASSIC_BOX))
        {
            if (curBoxType.Equals(BOX_TYPE.VALIANT_BOX))
            {
                for (int i = 0; i < listRewardBox.Count; i++)
                {
                    if (listRewardBox[i].itemReward.Equals(ITEM_NAME.VALIANT_PIECES))
                    {
                        shouldResetMap = true;
                    }
                }
            }
            else if (curBoxType.Equals(BOX_TYPE.SPITFIRE_BOX))
            {
                for (int i = 0; i < listRewardBox.Count; i++)
                {
                    if (listRewardBox[i].itemReward.Equals(ITEM_NAME.SPITFIRE_PIECES))
                    {
                        shouldResetMap = true;
                    }
                }
            }
            else if (curBoxType.Equals(BOX_TYPE.REDTAIL_BOX))
            {
                for (int i = 0; i < listRewardBox.Count; i++)
                {
                    if (listRewardBox[i].itemReward.Equals(ITEM_NAME.REDTAIL_PIECES))
                    {
                        shouldResetMap = true;
                    }
                }
            }
            else if (curBoxType.Equals(BOX_TYPE.FIZARD_BOX))
            {
                for (int i = 0; i < listRewardBox.Count; i++)
                {
                    if (listRewardBox[i].itemReward.Equals(ITEM_NAME.FIZARD_PIECES))
                    {
                        shouldResetMap = true;
                    }
                }
            }
            else if (curBoxType.Equals(BOX_TYPE.PROXIMO_BOX))
            {
                for (int i = 0; i < listRewardBox.Count; i++)
                {
                    if (listRewardBox[i].itemReward.Equals(ITEM_NAME.PROXIMO_PIECES))
                    {
                        shouldResetMap = true;
                    }
                }
            }
            else if (curBoxType.Equals(BOX_TYPE.TEMPEST_BOX))
            {
                for (int i = 0; i < listRewardBox.Count; i++)
                {
                    if (listRewardBox[i].itemReward.Equals(ITEM_NAME.TEMPEST_PIECES))
                    {
                        shouldResetMap = true;
                    }
                }
            }
            else if (curBoxType.Equals(BOX_TYPE.CORVUS_BOX))
            {
                for (int i = 0; i < listRewardBox.Count; i++)
                {
                    if (listRewardBox[i].itemReward.Equals(ITEM_NAME.CORVUS_PIECES))
                    {
                        shouldResetMap = true;
                    }
                }
            }
            else if (curBoxType.Equals(BOX_TYPE.CRYO_BOX))
            {
                for (int i = 0; i < listRewardBox.Count; i++)
                {
                    if (listRewardBox[i].itemReward.Equals(ITEM_NAME.CRYO_PIECES))
                    {
                        shouldResetMap = true;
                    }
                }
            }
        }
        if (shouldResetMap)
        {
            // Runs on each call whose draw holds the focus piece, including a one-box draw that
            // AddList4BoxFocus then replaces.
            GameData.Instance.dataKeeper.ResetItemMap4Focus(curBoxType);
        }
        // With must_exist, a draw lacking the focus piece is thrown away and redrawn, while a draw
        // holding it is kept and, in a test, tallied.
        if (must_exist)
        {
            if (shouldResetMap)
            {
                if (isTest)
                {
                    TestListReward(listRewardBox);
                }
            }
            else
            {
                // Recurses until a draw holds this box's focus piece, so it ends only if
                // the box's focus percent times 100 is at least 1. The classic box has no focus piece,
                // which is why callers pass must_exist only for other boxes. The retry passes
                // isTest false, so a forced draw during a roll test is not tallied.
                GenerateListRewardOpenBox(sumBox, false, true);
            }
        }
        else
        {
            // Without must_exist the first draw is kept, and it is tallied when testing.
            if (isTest)
            {
                TestListReward(listRewardBox);
            }
        }
    }

    /// <summary>
    /// Adds one to an entry's key in mapRewardBox for each reward that has the same item name and
    /// amount as that configured entry. A reward that matches no entry, such as a focus piece with
    /// no one-piece entry of the same name, is not counted. On the last test roll it logs each
    /// key's share of the total and zeroes the counts.
    /// </summary>
    private void TestListReward(List<UIReward> listReward)
    {
        for (int j = 0; j < listReward.Count; j++)
        {
            for (int i = 0; i < UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon().Count; i++)
            {
                if (listReward[j].itemReward.Equals(UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon()[i].itemReward) &&
                    listReward[j].sumReward == UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon()[i].sumReward)
                {
                    string key = UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon()[i].itemReward + "_" + UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon()[i].sumReward;
                    // The key must already exist, which RunRollTest ensures by seeding every
                    // configured entry; otherwise the indexer throws KeyNotFoundException.
                    mapRewardBox[key]++;
                }
            }

            for (int i = 0; i < UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare().Count; i++)
            {
                if (listReward[j].itemReward.Equals(UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare()[i].itemReward) &&
                    listReward[j].sumReward == UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare()[i].sumReward)
                {
                    string key = UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare()[i].itemReward + "_" + UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare()[i].sumReward;
                    mapRewardBox[key]++;
                }
            }

            for (int i = 0; i < UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic().Count; i++)
            {
                if (listReward[j].itemReward.Equals(UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic()[i].itemReward) &&
                    listReward[j].sumReward == UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic()[i].sumReward)
                {
                    string key = UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic()[i].itemReward + "_" + UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic()[i].sumReward;
                    mapRewardBox[key]++;
                }
            }
        }
        // countTest reaches MAX_TEXT_ROLL only on the final roll of RunRollTest, so the summary is
        // logged once per test run.
        if (countTest > MAX_TEXT_ROLL - 1)
        {
            string log = string.Empty;
            int countTotal = 0;
            List<string> listKey = new List<string>(mapRewardBox.Keys);
            foreach (var item in listKey)
            {
                countTotal += mapRewardBox[item];
            }
            foreach (var item in listKey)
            {
                // Share in percent of all counted rewards: a key counted 450 times out of 3000
                // prints 15%.
                log += "(" + item + ": " + mapRewardBox[item] * 100f / countTotal + "%) ";
            }
            Debug.Log(log);

            foreach (var item in listKey)
            {
                mapRewardBox[item] = 0;
            }
        }
    }

    private int countTest = 0;
    /// <summary>
    /// Number of draws RunRollTest makes; TestListReward logs when countTest reaches it.
    /// </summary>
    private const int MAX_TEXT_ROLL = 1000;
    /// <summary>
    /// Measures drop rates for the current box. It seeds a zero count for each configured reward,
    /// then calls GenerateListRewardOpenBox with isTest true 1000 times; each call tallies its draw
    /// and the last call logs the percentages. It grants nothing, though draws holding the focus
    /// piece still call ResetItemMap4Focus.
    /// </summary>
    private void RunRollTest(int sumBox)
    {
        countTest = 0;
        mapRewardBox.Clear();
        for (int i = 0; i < UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon().Count; i++)
        {
            string key = UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon()[i].itemReward + "_" + UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon()[i].sumReward;
            // Dictionary.Add throws if two configured entries share an item name and amount,
            // because both map to one key.
            mapRewardBox.Add(key, 0);
        }
        for (int i = 0; i < UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare().Count; i++)
        {
            string key = UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare()[i].itemReward + "_" + UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare()[i].sumReward;
            mapRewardBox.Add(key, 0);
        }
        for (int i = 0; i < UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic().Count; i++)
        {
            string key = UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic()[i].itemReward + "_" + UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic()[i].sumReward;
            mapRewardBox.Add(key, 0);
        }
        while (countTest < MAX_TEXT_ROLL)
        {
            countTest++;
            GenerateListRewardOpenBox(sumBox, true);
        }
    }

    /// <summary>
    /// Draws the rewards for sumBox boxes of curBoxType into listRewardBox, logs each reward's tier
    /// and its gold or crystal amount, and advances the gacha tutorial. The caller grants the items
    /// afterwards with AddReward.
    /// </summary>
    public void GenItemLootBox(int sumBox)
    {
        // Five non-classic boxes are drawn with must_exist, so the 15 rewards hold at least one
        // focus piece of this box.
        if(sumBox == 5 && !curBoxType.Equals(BOX_TYPE.CLASSIC_BOX))
        {
            GenerateListRewardOpenBox(sumBox, false, true);
        }
        else
        {
            GenerateListRewardOpenBox(sumBox);
        }
        
        // For one non-classic box, the draw above may be replaced by a forced-focus draw,
        // depending on the data keeper's CountMap4Focus for this box.
        if (sumBox == 1 && !curBoxType.Equals(BOX_TYPE.CLASSIC_BOX))
        {
            AddList4BoxFocus(sumBox, curBoxType);
        }

        // Each reward adds one to its tier's count. The gold and crystal amount arguments carry
        // sumReward only for GOLD_SMALL_AMOUNT and CRYSTAL_SMALL_AMOUNT, and 0 otherwise.
        for (int i = 0; i < listRewardBox.Count; i++)
        {
            UIReward item = listRewardBox[i];
            switch (item.itemType)
            {
                case ITEM_TYPE.COMMON:
                    AnalyticDataCollector.Instance.GachaGetItem(1, 0, 0, item.itemReward.Equals(ITEM_NAME.GOLD_SMALL_AMOUNT) ? item.sumReward : 0, item.itemReward.Equals(ITEM_NAME.CRYSTAL_SMALL_AMOUNT) ? item.sumReward : 0);
                    break;
                case ITEM_TYPE.RARE:
                    AnalyticDataCollector.Instance.GachaGetItem(0, 1, 0, item.itemReward.Equals(ITEM_NAME.GOLD_SMALL_AMOUNT) ? item.sumReward : 0, item.itemReward.Equals(ITEM_NAME.CRYSTAL_SMALL_AMOUNT) ? item.sumReward : 0);
                    break;
                case ITEM_TYPE.EPIC:
                    AnalyticDataCollector.Instance.GachaGetItem(0, 0, 1, item.itemReward.Equals(ITEM_NAME.GOLD_SMALL_AMOUNT) ? item.sumReward : 0, item.itemReward.Equals(ITEM_NAME.CRYSTAL_SMALL_AMOUNT) ? item.sumReward : 0);
                    break;
            }
        }
        // Called on every open, free or paid, one box or five.
        gachaTutFocusController.ChangeTutorialStep();
        GameData.Instance.dataKeeper.AddTutorialSuccess(TutorialData.Gacha);
    }

    /// <summary>
    /// Asks the data keeper's CountMap4Focus with this box type and 1. When it returns true, the
    /// current draw is discarded and redrawn with must_exist, so the rewards shown include this
    /// box's focus piece.
    /// </summary>
    private void AddList4BoxFocus(int sumBox, BOX_TYPE boxType)
    {
        if (GameData.Instance.dataKeeper.CountMap4Focus(boxType, 1))
        {
            GenerateListRewardOpenBox(sumBox, false, true);
        }
    }

    /// <summary>
    /// Builds a 10000-slot array of tiers: the first commonPercent slots are COMMON, then come
    /// rarePercent RARE, epicPercent EPIC and focusPercent FOCUS slots, and the whole array is
    /// shuffled. With 7000, 2500, 400 and 100 every slot is filled in those counts. A smaller total
    /// leaves the rest at the enum's default value 0, and a total above 10000 throws
    /// IndexOutOfRangeException.
    /// </summary>
    private void MixArrTypeBox(int commonPercent, int rarePercent, int epicPercent, int focusPercent)
    {
        arrItemType = new ITEM_TYPE_PERCENT[10000];
        List<ITEM_NAME> poolReward = new List<ITEM_NAME>();
        for (int i = 0; i < commonPercent; i++)
        {
            arrItemType[i] = ITEM_TYPE_PERCENT.COMMON;
        }
        for (int i = commonPercent; i < commonPercent + rarePercent; i++)
        {
            arrItemType[i] = ITEM_TYPE_PERCENT.RARE;
        }
        for (int i = commonPercent + rarePercent; i < commonPercent + rarePercent + epicPercent; i++)
        {
            arrItemType[i] = ITEM_TYPE_PERCENT.EPIC;
        }
        for (int i = commonPercent + rarePercent + epicPercent; i < commonPercent + rarePercent + epicPercent + focusPercent; i++)
        {
            arrItemType[i] = ITEM_TYPE_PERCENT.FOCUS;
        }

        Static.Shuffle<ITEM_TYPE_PERCENT>(arrItemType);
    }
    #region Button OnClick

    /// <summary>
    /// Makes page id the selected box. It sets curBoxType, curIdBox, the name label and the focus
    /// sprites, and shows or hides the arrow buttons. It picks the free, ad or paid controls from
    /// isFree and isWatchAds as last set by UpdateUI, then animates the strip to that page and
    /// plays the click sound. It is reached from the swipe callback, the arrow buttons, Start and a
    /// language change.
    /// </summary>
    public void SelectBox_OnClick(int id)
    {       
        // The focus item is hidden only when the id is the classic box.
        if ((BOX_TYPE)id == BOX_TYPE.CLASSIC_BOX)
        {
            itemFocus.gameObject.SetActive(false);
        }
        else
        {
            itemFocus.gameObject.SetActive(true);
        }
        // Ids 0 to 8 map in order to the classic box, the four rare-piece boxes and the four
        // epic-piece boxes.
        switch (id)
        {
            case 0:
                curBoxType = BOX_TYPE.CLASSIC_BOX;
                imgEpicFocus.sprite = spAsk;
                txt_box_name.text = UILocalization.Instance.GetLocalizedValue("txt_classic_box", txt_box_name);
                curIdBox = 0;
                // The classic and epic-piece boxes copy child 1's sprite into itemFocus; the
                // rare-piece boxes copy child 2's.
                itemFocus.GetComponent<Image>().sprite = itemFocus.GetChild(1).GetComponent<Image>().sprite;
                break;
            case 1:
                curBoxType = BOX_TYPE.VALIANT_BOX;
                imgEpicFocus.sprite = spValianShip;
                txt_box_name.text = UILocalization.Instance.GetLocalizedValue("txt_valiant_box", txt_box_name);
                curIdBox = 1;
                itemFocus.GetComponent<Image>().sprite = itemFocus.GetChild(2).GetComponent<Image>().sprite;
                break;
            case 2:
                curBoxType = BOX_TYPE.SPITFIRE_BOX;
                imgEpicFocus.sprite = spSpitfireShip;
                txt_box_name.text = UILocalization.Instance.GetLocalizedValue("txt_spitfire_box", txt_box_name);
                curIdBox = 2;
                itemFocus.GetComponent<Image>().sprite = itemFocus.GetChild(2).GetComponent<Image>().sprite;
                break;
            case 3:
                curBoxType = BOX_TYPE.REDTAIL_BOX;
                imgEpicFocus.sprite = spRedtailShip;
                txt_box_name.text = UILocalization.Instance.GetLocalizedValue("txt_redtail_box", txt_box_name);
                curIdBox = 3;
                itemFocus.GetComponent<Image>().sprite = itemFocus.GetChild(2).GetComponent<Image>().sprite;
                break;
            case 4:
                curBoxType = BOX_TYPE.FIZARD_BOX;
                imgEpicFocus.sprite = spFizardShip;
                txt_box_name.text = UILocalization.Instance.GetLocalizedValue("txt_fizard_box", txt_box_name);
                curIdBox = 4;
                itemFocus.GetComponent<Image>().sprite = itemFocus.GetChild(2).GetComponent<Image>().sprite;
                break;
            case 5:
                curBoxType = BOX_TYPE.PROXIMO_BOX;
                imgEpicFocus.sprite = spProximoShip;
                txt_box_name.text = UILocalization.Instance.GetLocalizedValue("txt_proximo_box", txt_box_name);
                curIdBox = 5;
                itemFocus.GetComponent<Image>().sprite = itemFocus.GetChild(1).GetComponent<Image>().sprite;
                break;
            case 6:
                curBoxType = BOX_TYPE.TEMPEST_BOX;
                imgEpicFocus.sprite = spTempestShip;
                txt_box_name.text = UILocalization.Instance.GetLocalizedValue("txt_tempest_box", txt_box_name);
                curIdBox = 6;
                itemFocus.GetComponent<Image>().sprite = itemFocus.GetChild(1).GetComponent<Image>().sprite;
                break;
            case 7:
                curBoxType = BOX_TYPE.CORVUS_BOX;
                imgEpicFocus.sprite = spCorvusShip;
                txt_box_name.text = UILocalization.Instance.GetLocalizedValue("txt_corvus_box", txt_box_name);
                curIdBox = 7;
                itemFocus.GetComponent<Image>().sprite = itemFocus.GetChild(1).GetComponent<Image>().sprite;
                break;
            case 8:
                curBoxType = BOX_TYPE.CRYO_BOX;
                imgEpicFocus.sprite = spCryoShip;
                txt_box_name.text = UILocalization.Instance.GetLocalizedValue("txt_cryo_box", txt_box_name);
                curIdBox = 8;
                itemFocus.GetComponent<Image>().sprite = itemFocus.GetChild(1).GetComponent<Image>().sprite;
                break;
            // Any other id leaves the type, name and curIdBox unchanged, but the buttons and
            // animation below still run with the old curIdBox.
            default:
                break;
        }
        // The previous button hides at page 0 and the next button at the last page: with 9 pages,
        // curIdBox 8 gives 8 + 1 >= 9.
        if (curIdBox <= 0)
        {
            btnPreBox.gameObject.SetActive(false);
        }
        else
        {
            btnPreBox.gameObject.SetActive(true);
        }
        if (curIdBox + 1 >= MAX_NUMBER_BOX)
        {
            btnNextBox.gameObject.SetActive(false);
        }
        else
        {
            btnNextBox.gameObject.SetActive(true);
        }
        // With free boxes held, only the classic box shows the free labels; other boxes keep the
        // open button but show crystal prices.
        if (isFree)
        {
            btnOpen1Box.gameObject.SetActive(true);
            btnWatchAds.gameObject.SetActive(false);
            if (!curBoxType.Equals(BOX_TYPE.CLASSIC_BOX))
            {
                SetNotFree();
            }
            else
            {
                SetFree();
            }
        }
        else if (isWatchAds && curBoxType.Equals(BOX_TYPE.CLASSIC_BOX))
        {
            // The ad button takes the open button's place only for the classic box, and
            // ShowAdsGacha is logged on each such selection.
            AnalyticsManager.Instance.ShowAdsGacha();
            btnWatchAds.gameObject.SetActive(true);
            btnOpen1Box.gameObject.SetActive(false);
            SetNotFree();
        }
        else
        {
            // In the paid state the open button and both prices are shown.
            btnWatchAds.gameObject.SetActive(false);
            btnOpen1Box.gameObject.SetActive(true);
            SetNotFree();
        }
        // Runs after the state is set so the scroll and the scale follow the new curIdBox.
        ShowAniChangeBox(curIdBox);
        OutGameSound.Instance.PlaySoundClickButton();
    }

    /// <summary>
    /// Shows both crystal price groups and hides both free labels; it leaves canOpen1FreeBox and
    /// canOpen5FreeBox as they are.
    /// </summary>
    private void SetNotFree()
    {
        txt_1_free_box.gameObject.SetActive(false);
        g_buy1Box.SetActive(true);
        txt_5_free_box.gameObject.SetActive(false);
        g_buy5Box.SetActive(true);
    }

    /// <summary>
    /// Shows a free label for each count the stored free boxes cover and sets the matching
    /// free-open flags. With 3 free boxes only one box opens free and the five-box button shows its
    /// crystal price; with 7 both are free.
    /// </summary>
    private void SetFree()
    {
        int freeBox = GameData.Instance.dataKeeper.GetNumberSupplyBox();
        if (freeBox < 5)
        {
            canOpen1FreeBox = true;
            canOpen5FreeBox = false;
            txt_1_free_box.gameObject.SetActive(true);
            g_buy1Box.SetActive(false);
            txt_5_free_box.gameObject.SetActive(false);
            g_buy5Box.SetActive(true);
        }
        else if (freeBox > 0 && freeBox >= 5)
        {
            canOpen1FreeBox = true;
            canOpen5FreeBox = true;
            txt_1_free_box.gameObject.SetActive(true);
            g_buy1Box.SetActive(false);
            txt_5_free_box.gameObject.SetActive(true);
            g_buy5Box.SetActive(false);
        }
        else
        {
            canOpen1FreeBox = false;
            canOpen5FreeBox = false;
        }
    }

    /// <summary>
    /// Scrolls swipeBox to page idBox, then over 0.2 seconds enlarges that child of listViewBox to
    /// 1.3 and shrinks every other child to 0.8.
    /// </summary>
    private void ShowAniChangeBox(int idBox)
    {

        float durTime = 0.2f;
        swipeBox.LerpToPage(idBox);

        for (int i = 0; i < listViewBox.transform.childCount; i++)
        {
            // Running tweens are killed first so that, after quick repeated selections, an older
            // scale tween does not keep running against the new one.
            listViewBox.transform.GetChild(i).DOKill();
        }
        for (int i = 0; i < listViewBox.transform.childCount; i++)
        {
            if (i == idBox)
            {
                listViewBox.transform.GetChild(i).DOScale(new Vector3(1.3f, 1.3f, 1f), durTime);
            }
            else
            {
                listViewBox.transform.GetChild(i).DOScale(new Vector3(0.8f, 0.8f, 0.8f), durTime);
            }
        }
    }

    /// <summary>
    /// Steps one page forward and reselects through SelectBox_OnClick; at the last page only the
    /// click sound plays.
    /// </summary>
    public void NextBox_OnClick()
    {
        // canChangeBox is false until Start finishes, so earlier clicks only play the sound.
        if (curIdBox + 1 < MAX_NUMBER_BOX && canChangeBox)
        {
            curIdBox++;
            SelectBox_OnClick(curIdBox);
        }
        else
        {
            OutGameSound.Instance.PlaySoundClickButton();
        }
    }

    /// <summary>
    /// Steps one page back; at page 0, or before Start finishes, only the click sound plays.
    /// </summary>
    public void PreBox_OnClick()
    {
        if (curIdBox > 0 && canChangeBox)
        {
            curIdBox--;
            SelectBox_OnClick(curIdBox);
        }
        else
        {
            OutGameSound.Instance.PlaySoundClickButton();
        }
    }

    /// <summary>
    /// Opens the detail popup for the current box type only if it is not already shown, so repeated
    /// clicks do not call ShowDetailBox again.
    /// </summary>
    public void ShowDetail_OnClick()
    {
        if (!popupDetail.activeSelf)
        {
            popupDetail.SetActive(true);
            popupDetail.GetComponent<PopupDetailBoxController>().ShowDetailBox(curBoxType);
        }
    }

    public void CloseDetail_OnClick()
    {
        popupDetail.SetActive(false);
        OutGameSound.Instance.PlaySoundClickButton();
    }

    /// <summary>
    /// Plays a rewarded video through AdsManager. On success it records the watch, adds one free
    /// supply box and refreshes the panel; on failure it hides the ad button and lets UpdateUI
    /// decide what to show again.
    /// </summary>
    public void OpenBoxWatchAds_OnClick()
    {
        AnalyticsManager.Instance.ShowAdsGachaClick();
        OutGameSound.Instance.PlaySoundClickButton();
        AdsManager.Instance.ShowRewardVideoAds((result) =>
        {
            if (result)
            {
                GameData.Instance.dataKeeper.SetNotViewedNotiAdsSupplyBox();

                btnOpen1Box.gameObject.SetActive(false);
                btnWatchAds.gameObject.SetActive(true);
                txt_title_free_time.gameObject.SetActive(false);
                txt_remain_free_time.gameObject.SetActive(false);
                GameData.Instance.dataKeeper.AddFreeSupplyBox(1);
                GameData.Instance.dataKeeper.SetTimeWatchAdsGacha();
                // UpdateUI then sets the final button state from the stored free-box count,
                // replacing the button settings made just above.
                UpdateUI();
                AnalyticsManager.Instance.ShowAdsGachaClickComplete();
            }
            else
            {
                btnWatchAds.gameObject.SetActive(false);
                UpdateUI();
            }
        }, true);
    }

    /// <summary>
    /// Opens one box. The free path applies only to the classic box while isFree is set, and it
    /// spends one stored free box. Every other case costs reqCrystalOpen1Box crystals, or shows a
    /// not-enough-crystals popup whose button opens the crystal shop. The result popup's
    /// open-another action calls this method again, so each repeat goes through the same checks.
    /// </summary>
    public void Open1Box_OnClick()
    {
        if (!isFree || !curBoxType.Equals(BOX_TYPE.CLASSIC_BOX))
        {
            // Uses the crystal check cached by the last UpdateUI; each open ends with UpdateUI, so
            // the next click sees the reduced balance.
            if (!notEnough1Box)
            {
                UIPlayerInfor.Instance.AddCrystal(-reqCrystalOpen1Box);
                AnalyticDataCollector.Instance.OpenlootBox((int)reqCrystalOpen1Box, 1, isFree, isWatchAds);

                GenItemLootBox(1);
                // Rewards are granted before UpdateUI, so the crystal check also counts any
                // crystals just won.
                AddReward();
                UpdateUI();
                // The popup is handed listRewardBox itself, the same list that the next draw
                // clears and refills.
                PopupOpenBox popup = LayerManager.CreateLayer<PopupOpenBox>();
                popup.Show(LAYER_TYPE.POPUP);
                popup.SetContentOpenBox(listRewardBox, curBoxType);
                popup.SetActOpenAnother(Open1Box_OnClick);
            }
            else
            {
                PopupNotEnought popup = LayerManager.CreateLayer<PopupNotEnought>();
                popup.Show(LAYER_TYPE.POPUP);
                popup.SetTextContent("txt_tooltip_not_enought_crystal");
                popup.SetTextCenterButton("btn_gotoshop");
                popup.SetActionCenterButton(() =>
                {
                    ShopCrystalSupplyController popupLayer = LayerManager.CreateLayer<ShopCrystalSupplyController>();
                    popupLayer.TabId = 0;
                    UINavigatorController.instance.SwitchTab(TAB_TYPE.TAB_SHOP);
                });
            }
        }
        else
        {
            // One stored free box is spent before drawing.
            GameData.Instance.dataKeeper.AddFreeSupplyBox(-1);
            GenItemLootBox(1);
            AddReward();
            UpdateUI();
            PopupOpenBox popup = LayerManager.CreateLayer<PopupOpenBox>();
            popup.Show(LAYER_TYPE.POPUP);
            popup.SetContentOpenBox(listRewardBox, curBoxType);
            popup.SetActOpenAnother(Open1Box_OnClick);
        }
        OutGameSound.Instance.PlaySoundClickButton();
    }

    /// <summary>
    /// Grants each drawn reward through UIPlayerInfor and logs gold and crystal earnings. For an
    /// item with a buff config, the amount is multiplied by that config's leftHour truncated to an
    /// integer: sumReward 2 with leftHour 1.5 grants 2 × 1 = 2.
    /// </summary>
    private void AddReward()
    {
        for (int i = 0; i < listRewardBox.Count; i++)
        {
            UIReward rewardItem = listRewardBox[i];
            int amount = listRewardBox[i].sumReward;
            if (UIConfig.Instance.GetBuffConfig().GetConfig(listRewardBox[i].itemReward) != null)
            {
                amount = (int)UIConfig.Instance.GetBuffConfig().GetConfig(listRewardBox[i].itemReward).leftHour * amount;
            }
            UIPlayerInfor.Instance.AddReward(listRewardBox[i].itemReward, amount);
            // The earnings analytics use the unmultiplied sumReward.
            if (rewardItem.itemReward.Equals(ITEM_NAME.GOLD_SMALL_AMOUNT))
            {
                AnalyticDataCollector.Instance.EarnGold(Earn_gold.gacha, rewardItem.sumReward);
            }
            else if (rewardItem.itemReward.Equals(ITEM_NAME.CRYSTAL_SMALL_AMOUNT) || rewardItem.itemReward.Equals(ITEM_NAME.CRYSTAL_MEDIUM_AMOUNT))
            {
                AnalyticDataCollector.Instance.EarnGem(Earn_crystal.gacha, rewardItem.sumReward);
            }
        }
    }

    /// <summary>
    /// Opens five boxes at once. This is free only when canOpen5FreeBox is set and the classic box
    /// is selected, and it then spends five stored free boxes; otherwise it costs
    /// reqCrystalOpen5Box crystals or shows the not-enough-crystals popup. The result popup can
    /// repeat either a one-box or a five-box open.
    /// </summary>
    public void Open5Box_OnClick()
    {
        // Five free boxes open only the classic box; every other case pays crystals.
        if (!canOpen5FreeBox || !curBoxType.Equals(BOX_TYPE.CLASSIC_BOX))
        {
            if (!notEnough5Box)
            {
                // The popup gets its own copy of the draw, so a later open that clears
                // listRewardBox does not change the rewards it shows.
                List<UIReward> popupRewards = new List<UIReward>();

                UIPlayerInfor.Instance.AddCrystal(-reqCrystalOpen5Box);
                // Logged before the draw with the five-box price and with isFree and isWatchAds as
                // last set by UpdateUI.
                AnalyticDataCollector.Instance.OpenlootBox((int)reqCrystalOpen5Box, 5, isFree, isWatchAds);
                GenItemLootBox(5);
                popupRewards.AddRange(listRewardBox);
                AddReward();
                UpdateUI();
                PopupOpen5Box popup = LayerManager.CreateLayer<PopupOpen5Box>();
                popup.Show(LAYER_TYPE.POPUP);
                popup.SetContentOpenBox(popupRewards, curBoxType);
                popup.SetActOpen1Another(Open1Box_OnClick);
                popup.SetActOpen5Another(Open5Box_OnClick);
            }
            else
            {
                PopupNotEnought popup = LayerManager.CreateLayer<PopupNotEnought>();
                popup.Show(LAYER_TYPE.POPUP);
                popup.SetTextContent("txt_tooltip_not_enought_crystal");
                popup.SetTextCenterButton("btn_gotoshop");
                popup.SetActionCenterButton(() =>
                {
                    ShopCrystalSupplyController popupLayer = LayerManager.CreateLayer<ShopCrystalSupplyController>();
                    popupLayer.TabId = 0;
                    UINavigatorController.instance.SwitchTab(TAB_TYPE.TAB_SHOP);
                });
            }
        }
        else
        {
            List<UIReward> popupRewards = new List<UIReward>();
            // The free path makes the same logging call with the five-box price as the paid path.
            AnalyticDataCollector.Instance.OpenlootBox((int)reqCrystalOpen5Box, 5, isFree, isWatchAds);
            GenItemLootBox(5);
            popupRewards.AddRange(listRewardBox);
            AddReward();
            // The five free boxes are deducted after the rewards are granted and before UpdateUI
            // recomputes the free state.
            GameData.Instance.dataKeeper.AddFreeSupplyBox(-5);
            UpdateUI();
            PopupOpen5Box popup = LayerManager.CreateLayer<PopupOpen5Box>();
            popup.Show(LAYER_TYPE.POPUP);
            popup.SetContentOpenBox(popupRewards, curBoxType);
            popup.SetActOpen1Another(Open1Box_OnClick);
            popup.SetActOpen5Another(Open5Box_OnClick);
        }
        OutGameSound.Instance.PlaySoundClickButton();
    }

    private static UnityAction fus = null;
    private static UnityAction fut = null;

    #endregion
}
