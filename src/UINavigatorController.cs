/*
 * Drives the main-menu navigation bar: the bottom tabs, the header strip, the gold and crystal
 * counters and the popups that open on entering the home screen. Start caches the balances, picks
 * the first tab or the level-map view, applies the tab locks from the unlock config and wires the
 * tab buttons. Tab changes go through SwitchTab_OnClick, which restyles every tab, swaps the
 * header and opens the matching layer. Update runs a small state machine on the shared
 * Static.indexShowPopupOnHome, so the trading-license and custom-offer popups open one at a time.
 * Balance changes arrive through UpdateUI, which starts a short counting animation for increases.
 */
using DG.Tweening;
using Firebase.Analytics;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UINavigatorController : MonoBehaviour
{

    [SerializeField] private Button btnTabShop;
    [SerializeField] private Button btnTabGacha;
    [SerializeField] private Button btnAddGold;
    [SerializeField] private Button btnAddRuby;
    [SerializeField] private Button btnGacha;
    [SerializeField] private Text lb_gold;
    [SerializeField] private Text lb_ruby;
    /// <summary>
    /// Each entry needs a ButtonPressed component, whose tabType identifies the tab. Its index must
    /// match a child of listTab2Tut, which ShowTabSelected resizes in step with it.
    /// </summary>
    [SerializeField] private List<Button> listTabs;

    [SerializeField] private TutFocusController updateTutFocusController;
    [SerializeField] private TutFocusController questTutFocusController;
    [SerializeField] private TutFocusController gachaTutFocusController;
    [SerializeField] private TutFocusController achievementTutFocusController;
    [SerializeField] private TutFocusController evolveShipTutFocusController;
    [SerializeField] private TutFocusController pilotTrainingTutFocusController;
    [SerializeField] private TutFocusController unlockTutFocusController;
    [SerializeField] private TutFocusController playTutFocusController;
    [SerializeField] private TutFocusController unlockDroneTutFocusController;

    [SerializeField] public GameObject g_tabs_quest;
    [SerializeField] public GameObject g_tab_level_map;
    [SerializeField] public GameObject g_tab_shop;
    [SerializeField] public GameObject listViewTab;
    [SerializeField] public GameObject BuffControl;
    [SerializeField] public GameObject prefabToolTip;

    [SerializeField] private Image imgHeader;
    [SerializeField] private Image img_noti_quest;
    [SerializeField] private Image img_noti_upgrade;
    [SerializeField] private Image img_noti_shop;
    [SerializeField] private Image img_noti_gacha;

    [SerializeField] private Sprite spIconTabShopActive;
    [SerializeField] private Sprite spIconTabShopInActive;
    [SerializeField] private Sprite spIconTabUpgradeActive;
    [SerializeField] private Sprite spIconTabUpgradeInActive;
    [SerializeField] private Sprite spIconTabPlayActive;
    [SerializeField] private Sprite spIconTabPlayInActive;
    [SerializeField] private Sprite spIconTabQuestActive;
    [SerializeField] private Sprite spIconTabQuestInActive;
    [SerializeField] private Sprite spIconTabGachaActive;
    [SerializeField] private Sprite spIconTabGachaInActive;
    [SerializeField] private Sprite spTabActive;
    [SerializeField] private Sprite spTabInActive;
    [SerializeField] private Button btnBack;
    public Image img_ava;
    /// <summary>
    /// One tooltip instance is shared by all three lock-tooltip methods. It is created from
    /// prefabToolTip on first use and reactivated after that.
    /// </summary>
    private GameObject toolTip;
    /// <summary>
    /// Width given to the selected tab and to its matching listTab2Tut child. Every other tab gets
    /// WIDTH_TAB_SMALL.
    /// </summary>
    private const float WIDTH_TAB_LARGE = 149f;
    private const float WIDTH_TAB_SMALL = 110f;
    private bool hasTutUnlock;
    /// <summary>
    /// Last gold and crystal values written to the labels. UpdateUI compares the data keeper
    /// against these to decide whether to animate.
    /// </summary>
    private float curGold;
    private float curCrystal;
    /// <summary>
    /// True while a counting coroutine runs for that currency, so a second increase cannot start an
    /// overlapping animation.
    /// </summary>
    private bool isUpdateGold;
    private bool isUpdateCrystal;
    /// <summary>
    /// Stops Update from starting the trading-license coroutine again on each frame while the popup
    /// chain waits at index 1.
    /// </summary>
    private bool isShowPopupTraingLicense;
    /// <summary>
    /// Set once the free-supply-box flag has forced the gacha tab open. It stops Update from
    /// switching to gacha again on each later frame.
    /// </summary>
    private bool gachaIsActive;
    /// <summary>
    /// Static handle to the controller; each Awake overwrites it, so the most recently awakened
    /// instance wins.
    /// </summary>
    public static UINavigatorController instance;
    [SerializeField] private GameObject effectGold1;
    [SerializeField] private GameObject effectGold2;
    [SerializeField] private GameObject effectCrystal1;
    [SerializeField] private GameObject effectCrystal2;
    [SerializeField] private GameObject goLeaderboard;

    [SerializeField] private GameObject listTab2Tut;
    /// <summary>
    /// Registers the event handlers before any Start runs, so events posted during other objects'
    /// Start calls still reach this controller.
    /// </summary>
    protected virtual void Awake()
    {
        instance = this;
        EventDispatcher.Instance.RegisterListener(EventID.UpdateGoldAndRuby, UpdateUI);
        EventDispatcher.Instance.RegisterListener(EventID.HasFinishQuest, NotiFinishQuest);
        EventDispatcher.Instance.RegisterListener(EventID.NOTI_CAN_EVOLVE, NotiCanEvolve);
        EventDispatcher.Instance.RegisterListener(EventID.NOTI_FREE_SUPPLY_BOX, (obj) => NotiHasFreeSupplyBox(obj));

        UILocalization.Instance.GetSceneUIText();

        
    }

    protected virtual void Start()
    {
        // Only the quest header is null-checked here; the notification images and the back button
        // below must be assigned.
        if (g_tabs_quest != null)
        {
            g_tabs_quest.SetActive(false);
        }
        img_noti_quest.gameObject.SetActive(false);
        img_noti_upgrade.gameObject.SetActive(false);
        img_noti_shop.gameObject.SetActive(false);
        img_noti_gacha.gameObject.SetActive(false);
        img_noti_quest.gameObject.SetActive(false);

        // The back button is toggled through its parent object, so the whole back-button container
        // is hidden, not just the button.
        btnBack.transform.parent.gameObject.SetActive(false);
        img_ava.gameObject.SetActive(true);
        string fbid_leaderboard = PlayerPrefs.GetString("fbid_leaderboard", "");
        // Loads a remote profile picture only when a stored id exists. Otherwise the avatar keeps
        // the sprite it already has.
        if (!fbid_leaderboard.Equals(""))
        {
            string fbAppId = PlayerPrefs.GetString("fbid_leaderboard");
            string url = "https://graph.facebook.com/" + fbAppId + "/picture?type=large";
            CreateInstance<UtilsFunction>.Instance.LoadSpriteImageFromUrl(url, img_ava.gameObject);
        }

        // The order matters. SetFirstInit caches the balances, so the UpdateUI call that follows
        // sees a zero delta and shows no counting animation. The first tab is shown before the
        // click handlers are attached. CheckTutorial then applies the lock visuals on top of that
        // first styling.
        SetFirstInit();
        UpdateUI(null);
        SetHandlerButton();
        CheckTutorial();
        CheckLiveTime.Instance.ShowNotiFinishQuest();
        CheckLiveTime.Instance.ShowNotiCanEvolve();
        CheckLiveTime.Instance.ShowNotiWatchAdsGacha();
        // Resets the home popup chain. While the index stays 0, the switch in Update does nothing,
        // and nothing in this class moves it past 0.
        Static.indexShowPopupOnHome = 0;
        // Runs at most once per session, because isDailyGiftShowed lives on the shared
        // CheckLiveTime. It is skipped while the upgrade-ship tutorial is due. With a daily gift
        // pending, the chain stays at 0; without one, it starts at 1, the trading-license check.
        if (!CheckLiveTime.Instance.isDailyGiftShowed && !CheckLiveTime.Instance.IsShowTutProgression(UNLOCK_PROGRESS.UNLOCK_UPGRADESHIP))
        {
            if (GameData.Instance.questKeeper.isHasDailyGift)
            {
                StartCoroutine(ShowPopupDailyGift());
                Static.indexShowPopupOnHome = 0;
            }
            else
            {
                Static.indexShowPopupOnHome = 1;
            }
            CheckLiveTime.Instance.isDailyGiftShowed = true;
        }

        // Hooks the level-map header's child objects by position. Child 2 opens the endless lock
        // tooltip and child 1 the hard-mode tooltip, both through the first delegate. Child 0
        // posts the hide-tooltip event through the second delegate. Reordering these children
        // changes which handler each one gets.
        g_tab_level_map.transform.GetChild(2).GetComponent<BuffTooltip>().SetDelegateEvent(ShowToolTipLockEndless, null);
        g_tab_level_map.transform.GetChild(1).GetComponent<BuffTooltip>().SetDelegateEvent(ShowToolTipLockHardMode, null);
        g_tab_level_map.transform.GetChild(0).GetComponent<BuffTooltip>().SetDelegateEvent(null, (id) =>
        {
            EventDispatcher.Instance.PostEvent(EventID.NOTI_HIDE_TOOL_TIP);
        });
        transform.GetChild(0).GetComponent<BuffTooltip>().SetDelegateEvent((id) =>
        {
            EventDispatcher.Instance.PostEvent(EventID.NOTI_HIDE_TOOL_TIP);
        }, null);

        // Both guards are cleared so that each load of this scene can run the license popup and
        // the gacha auto-switch again.
        isShowPopupTraingLicense = false;
        gachaIsActive = false;
    }

    /// <summary>
    /// An id longer than five characters loads the remote picture. A shorter one falls back to the
    /// sprite of the avatar's second child. A null id throws on the Length check.
    /// </summary>
    public void SetAvatar(string fbAppId)
    {
        if (fbAppId.Length > 5)
        {
            string url = "https://graph.facebook.com/" + fbAppId + "/picture?type=large";
            CreateInstance<UtilsFunction>.Instance.LoadSpriteImageFromUrl(url, img_ava.gameObject);
        }
        else
        {
            this.img_ava.sprite = img_ava.transform.GetChild(1).GetComponent<Image>().sprite;
        }
    }
    private void Update()
    {
        // Reacts to the shared free-supply-box flag by switching to the gacha tab once.
        // gachaIsActive stays true until the next Start.
        if (!gachaIsActive && Static.isFreeClassicSupplyBoxFromNoti)
        {
            gachaIsActive = true;
            SwitchTab_OnClick(btnTabGacha);
        }

        // Index 1 opens the trading-license popup when subscription bonus days remain, and skips
        // straight to 2 when none remain. Index 2 opens the session-start custom offer once, by
        // clearing its flag. Index 3, set below, leaves the switch idle.
        switch (Static.indexShowPopupOnHome)
        {
            case 1:
                // isShowPopupTraingLicense keeps the popup from being started on every frame. The
                // chain then waits here until the popup's buttons move it on to index 2.
                if (!isShowPopupTraingLicense && GameData.Instance.dataKeeper.NumberDayBonusSubscriptionPack() > 0)
                {
                    Static.indexShowPopupOnHome = 1;
                    isShowPopupTraingLicense = true;
                    StartCoroutine(ShowPopupRecevedTradingLicense());
                }
                else if (!isShowPopupTraingLicense)
                {
                    Static.indexShowPopupOnHome = 2;
                }
                break;
            case 2:
                // The session-start offer is held back while a back-to-main offer is pending, so
                // the two never open on the same frame.
                if (Static.canShowPopupCustomOfferSessionStart == true && Static.canShowPopupCustomOfferBackToMain == false)
                {
                    Static.canShowPopupCustomOfferSessionStart = false;
                    PopupCustomOfferController popupCustomOfferController = LayerManager.CreateLayer<PopupCustomOfferController>();
                    popupCustomOfferController.Show(LAYER_TYPE.POPUP);
                    popupCustomOfferController.ShowPopupCustomOffer(ScreenOffer.START);
                }
                break;
          
        }

        // Checked on every frame apart from the switch. It opens the back-to-main offer, clears
        // the flag and moves the chain to 3, so no later session-start offer can open from case 2.
        if (Static.canShowPopupCustomOfferBackToMain == true)
        {
            Static.canShowPopupCustomOfferBackToMain=false;            
            PopupCustomOfferController popupCustomOfferController = LayerManager.CreateLayer<PopupCustomOfferController>();
            popupCustomOfferController.Show(LAYER_TYPE.POPUP);
            popupCustomOfferController.ShowPopupCustomOffer(ScreenOffer.BACK_TO_MAIN_MENU);
            Static.indexShowPopupOnHome = 3;

        }
    }

    /// <summary>
    /// The half-second delay lets the home screen finish building before the popup layer opens.
    /// Once the current daily-gift day reaches 15, no popup opens.
    /// </summary>
    private IEnumerator ShowPopupDailyGift()
    {
        yield return new WaitForSeconds(0.5f);
        int curDay = GameData.Instance.dataKeeper.GetCurDayDailyGift();
        if (curDay < 15)
        {
            LayerManager.CreateLayer<PopupDailyGift>().Show(LAYER_TYPE.POPUP);
        }
    }

    private IEnumerator ShowPopupRecevedTradingLicense()
    {
        // Sets the guard again inside the coroutine, so the flag holds even if the coroutine is
        // started from somewhere other than Update.
        isShowPopupTraingLicense = true;
        yield return new WaitForSeconds(0.5f);
        LayerManager.CreateLayer<TradingLicensePopup>().Show(LAYER_TYPE.POPUP);
    }
    private void SetFirstInit()
    {
        // The top-up buttons appear only when the shop is unlocked at the player's current
        // progression level.
        if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_SHOP, GameData.Instance.dataKeeper.GetCurrentLevelUnlockProgression()))
        {
            btnAddRuby.gameObject.SetActive(true);
            btnAddGold.gameObject.SetActive(true);
        }
        else
        {
            btnAddRuby.gameObject.SetActive(false);
            btnAddGold.gameObject.SetActive(false);
        }

        ShipInfo shipInfo = GameData.Instance.dataKeeper.GetShipInfo(GameData.Instance.dataKeeper.CurrentSelectedShipId);

        // Coming back into the level-map scene restores the play tab and the saved play mode. Any
        // other scene reopens the tab saved in UIPlayerInfor.curTab.
        UIPlayerInfor.Instance.IsAtlevelMap = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == LoadingController.GetSceneName(SCREEN_NAME.LEVELMAP);
        if (UIPlayerInfor.Instance.IsAtlevelMap)
        {
            this.SwitchToPlay(UIPlayerInfor.Instance.CurModePlay, isFromInGame: true);
        }
        else
        {
            this.ShowFirstTab();
        }
        // These cached values must match the data keeper before UpdateUI first runs, or the
        // opening balance would count up from zero.
        curGold = GameData.Instance.dataKeeper.Gold;
        curCrystal = GameData.Instance.dataKeeper.Crystal;
        lb_gold.text = Static.FormatNumberAddChar(GameData.Instance.dataKeeper.Gold, ",", 999999999);
        lb_ruby.text = Static.FormatNumberAddChar(GameData.Instance.dataKeeper.Crystal, ",", 999999);
    }
    /// <summary>
    /// Each of the four tabs is checked on its own against the same progression level. Every one
    /// ends either locked or unlocked, so calling this again after a level-up refreshes all of
    /// them. The play tab is never locked here.
    /// </summary>
    public void CheckTutorial()
    {
        int curLevel = GameData.Instance.dataKeeper.GetCurrentLevelUnlockProgression();
        if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_SHOP, curLevel))
        {
            UnlockTab(TAB_TYPE.TAB_SHOP);
        }
        else
        {
            LockTab(TAB_TYPE.TAB_SHOP);
        }
        if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_UPGRADESHIP, curLevel))
        {
            UnlockTab(TAB_TYPE.TAB_UPGRADE);
        }
        else
        {
            LockTab(TAB_TYPE.TAB_UPGRADE);
        }
        if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_QUEST, curLevel))
        {
            UnlockTab(TAB_TYPE.TAB_QUEST);
        }
        else
        {
            LockTab(TAB_TYPE.TAB_QUEST);
        }
        if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_GACHA, curLevel))
        {
            UnlockTab(TAB_TYPE.TAB_GACHA);
        }
        else
        {
            LockTab(TAB_TYPE.TAB_GACHA);
        }
    }

    private void NotiHasFreeSupplyBox(object obj)
    {
        // The payload is unboxed to bool, so posting this event with a null or non-bool object
        // throws.
        img_noti_gacha.gameObject.SetActive((bool) obj);
    }

    private void NotiFinishQuest(object obj)
    {
        // A null payload hides the quest badge. Otherwise the payload decides the badge.
        bool isAllQuestFinish = false;
        if (obj == null)
        {
            isAllQuestFinish = false;
        }
        else
        {
            isAllQuestFinish = (bool)obj;
        }
        img_noti_quest.gameObject.SetActive(isAllQuestFinish);
            // The two sub-tab badges, child 1 of the quest header's first and second children,
            // follow the CheckLiveTime flags, not the event payload.
            if (CheckLiveTime.Instance.hasFinishDailyQuest)
            {
                g_tabs_quest.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);

            }
            
            else
            {
                g_tabs_quest.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            }
            if (CheckLiveTime.Instance.hasFinishAchievement)
            {
                g_tabs_quest.transform.GetChild(1).GetChild(1).gameObject.SetActive(true);

        }
        else
            {
                g_tabs_quest.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
            }

    }

    private void NotiCanEvolve(object obj)
    {
        // Ignores the payload; the upgrade badge follows CheckLiveTime.canUnlockOrEvolve each time
        // the event arrives.
        if (CheckLiveTime.Instance.canUnlockOrEvolve)
        {
            img_noti_upgrade.gameObject.SetActive(true);
        }
        else
        {
            img_noti_upgrade.gameObject.SetActive(false);
        }
    }


    private void SetHandlerButton()
    {
        // Tab clicks arrive through ButtonPressed's button-up callback, not Button.onClick. A tab
        // without ButtonPressed throws here.
        for (int i = 0; i < listTabs.Count; i++)
        {
            ButtonPressed button = listTabs[i].GetComponent<ButtonPressed>();
            button.SetEventButtonUp(SwitchTab_OnClick);
        }
    }

    protected virtual void ShowFirstTab()
    {
        // Opens the saved tab and seeds both analytics fields with it, so the first real tab
        // change records a move away from this tab.
        SwitchTab(UIPlayerInfor.Instance.curTab);
        AnalyticDataCollector.Instance.lastTab = UIPlayerInfor.Instance.curTab;
        AnalyticDataCollector.Instance.nextTab = UIPlayerInfor.Instance.curTab;

    }

    public void QuickOpenGacha()
    {
        SwitchTab(TAB_TYPE.TAB_GACHA);
    }

    /// <summary>
    /// Shared by clicks, SwitchTab and the free-gacha switch. The header is reset first, and only
    /// the quest and shop cases set their own header afterwards. The tab that was current before
    /// this change goes to lastTab. A tab type with no case here only gets the header reset, the
    /// restyle and the click sound.
    /// </summary>
    protected virtual void SwitchTab_OnClick(Button pSender)
    {
        SetHeaderDefault();
        ShowTabSelected(pSender);
        ButtonPressed btn = pSender.GetComponent<ButtonPressed>();

        AnalyticDataCollector.Instance.lastTab = AnalyticDataCollector.Instance.nextTab;
        AnalyticDataCollector.Instance.nextTab = btn.tabType;
        switch (btn.tabType)
        {
            case TAB_TYPE.TAB_GACHA:
                    // Each case advances the tutorial focus controllers tied to that tab before
                    // opening its layer, so a tutorial step waiting on this tab can move on. The
                    // shop case has none.
                    gachaTutFocusController.ChangeTutorialStep();
                    LayerManager.CreateLayer<LootBoxController>().Show(LAYER_TYPE.BELOW_NAVIGATOR);
                    UIPlayerInfor.Instance.curTab = TAB_TYPE.TAB_GACHA;
                break;
            case TAB_TYPE.TAB_PLAY:
                    playTutFocusController.ChangeTutorialStep();
                    if (BuffControl != null)
                    {
                        BuffControl.SetActive(true);
                    }
                    LayerManager.CreateLayer<UIHomeController>().Show(LAYER_TYPE.BELOW_NAVIGATOR);
                    UIPlayerInfor.Instance.curTab = TAB_TYPE.TAB_PLAY;
                break;
            case TAB_TYPE.TAB_QUEST:
                    questTutFocusController.ChangeTutorialStep();
                    achievementTutFocusController.ChangeTutorialStep();
                    SetHeaderForQuest();
                    LayerManager.CreateLayer<IQuestMNG>().Show(LAYER_TYPE.BELOW_NAVIGATOR);
                    UIPlayerInfor.Instance.curTab = TAB_TYPE.TAB_QUEST;
                break;
            case TAB_TYPE.TAB_SHOP:
                    // The shop layer reads ShopCrystalSupplyController.mTypeTabShop when it opens.
                    // AddGold_OnClick and AddRuby_OnClick set it before switching here.
                    SetHeaderShop();
                    LayerManager.CreateLayer<ShopCrystalSupplyController>().Show(LAYER_TYPE.BELOW_NAVIGATOR);
                    UIPlayerInfor.Instance.curTab = TAB_TYPE.TAB_SHOP;
                break;
            case TAB_TYPE.TAB_UPGRADE:
                    updateTutFocusController.ChangeTutorialStep();
                    evolveShipTutFocusController.ChangeTutorialStep();
                    pilotTrainingTutFocusController.ChangeTutorialStep();
                    unlockTutFocusController.ChangeTutorialStep();
                    unlockDroneTutFocusController.ChangeTutorialStep();

                    LayerManager.CreateLayer<UIUpgradeController>().Show(LAYER_TYPE.BELOW_NAVIGATOR);
                    UIPlayerInfor.Instance.curTab = TAB_TYPE.TAB_UPGRADE;
                break;
        }
        OutGameSound.Instance.PlaySoundClickButton();
    }

    public void ShowPackFromHomeOnClick()
    {
        SwitchTab_OnClick(btnTabShop);
    }
    /// <summary>
    /// Matches by index: listTabs[i] and child i of listTab2Tut are resized together. With 5 tabs
    /// and the third selected, child 2 becomes 149 wide and the rest 110. listTab2Tut must have at
    /// least as many children as listTabs.
    /// </summary>
    private void ShowTabSelected(Button btn)
    {
        for (int i = 0; i < listTabs.Count; i++)
        {
            Button button = listTabs[i];
            if (button.Equals(btn))
            {
                SetTabActive(button.gameObject);
                var size = listTab2Tut.transform.GetChild(i).GetComponent<RectTransform>().sizeDelta;
                listTab2Tut.transform.GetChild(i).GetComponent<RectTransform>().sizeDelta = new Vector2(WIDTH_TAB_LARGE, size.y);
            }
            else
            {
                SetTabInActive(button.gameObject);
                var size = listTab2Tut.transform.GetChild(i).GetComponent<RectTransform>().sizeDelta;
                listTab2Tut.transform.GetChild(i).GetComponent<RectTransform>().sizeDelta = new Vector2(WIDTH_TAB_SMALL, size.y);
            }
        }
    }

    public void ShowPlayerInfor_OnClick()
    {
        OutGameSound.Instance.PlaySoundClickButton();
        LayerManager.CreateLayer<PopupUserInfor>().Show(LAYER_TYPE.POPUP);
        EventDispatcher.Instance.PostEvent(EventID.NOTI_HIDE_TOOL_TIP);

    }

    /// <summary>
    /// HideLeaderboard(false) closes the leaderboard but leaves the header alone. If the shop is
    /// still locked, nothing else happens. Otherwise the shop opens on sub-tab 1, either by
    /// presetting it before the switch or by switching the live shop instance when it is already
    /// showing.
    /// </summary>
    public void AddGold_OnClick()
    {
        HideLeaderboard(false);
        if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_SHOP, GameData.Instance.dataKeeper.GetCurrentLevelUnlockProgression()))
        {
            if (UIPlayerInfor.Instance.curTab != TAB_TYPE.TAB_SHOP)
            {
                ShopCrystalSupplyController.mTypeTabShop = 1;
                SwitchTab(TAB_TYPE.TAB_SHOP);
            }
            else
            {
                ShopCrystalSupplyController.GetInstance().SetActiveTab(1);
            }
        }
    }

    public void AddRuby_OnClick()
    {
        HideLeaderboard(false);
        if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_SHOP, GameData.Instance.dataKeeper.GetCurrentLevelUnlockProgression()))
        {
            if (UIPlayerInfor.Instance.curTab != TAB_TYPE.TAB_SHOP)
            {
                // Ruby uses shop sub-tab 0, where gold uses 1.
                ShopCrystalSupplyController.mTypeTabShop = 0;
                SwitchTab(TAB_TYPE.TAB_SHOP);
            }
            else
            {
                ShopCrystalSupplyController.GetInstance().SetActiveTab(0);
            }
        }

    }

    /// <summary>
    /// Stops at the first tab whose tabType matches; if none matches, nothing happens. The extra
    /// ShowTabSelected repeats the restyle that SwitchTab_OnClick already did.
    /// </summary>
    public void SwitchTab(TAB_TYPE type)
    {
        for (int i = 0; i < listTabs.Count; i++)
        {
            Button button = listTabs[i];
            ButtonPressed btn = listTabs[i].GetComponent<ButtonPressed>();

            if (btn.tabType == type)
            {
                SwitchTab_OnClick(button);
                ShowTabSelected(button);
                break;
            }
        }
    }
    private void SetTabActive(GameObject objTab)
    {
        // The tab needs its icon as child 0 and a highlight as child 1. The icon is lifted to y =
        // 25 at full opacity, the highlight is shown and the tab widens to 149.
        Vector2 pos = objTab.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition;
        Vector2 size = objTab.GetComponent<RectTransform>().sizeDelta;
        objTab.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
        objTab.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x, 25f);
        objTab.transform.GetChild(1).gameObject.SetActive(true);
        objTab.GetComponent<RectTransform>().sizeDelta = new Vector2(WIDTH_TAB_LARGE, size.y);
        // Making the selected tab non-interactable means clicking the current tab again does not
        // reopen its layer.
        objTab.GetComponent<Button>().interactable = false;
        ButtonPressed btn = objTab.GetComponent<ButtonPressed>();
        objTab.GetComponent<Image>().sprite = spTabActive;
        switch (btn.tabType)
        {
            case TAB_TYPE.TAB_SHOP:
                objTab.transform.GetChild(0).GetComponent<Image>().sprite = spIconTabShopActive;
                break;
            case TAB_TYPE.TAB_UPGRADE:
                objTab.transform.GetChild(0).GetComponent<Image>().sprite = spIconTabUpgradeActive;
                break;
            case TAB_TYPE.TAB_PLAY:
                objTab.transform.GetChild(0).GetComponent<Image>().sprite = spIconTabPlayActive;
                break;
            case TAB_TYPE.TAB_QUEST:
                objTab.transform.GetChild(0).GetComponent<Image>().sprite = spIconTabQuestActive;
                break;
            case TAB_TYPE.TAB_GACHA:
                objTab.transform.GetChild(0).GetComponent<Image>().sprite = spIconTabGachaActive;
                break;
        }
        // Resizes the icon to its new sprite, since the active and inactive icons can differ in
        // size.
        objTab.transform.GetChild(0).GetComponent<Image>().SetNativeSize();
    }

    private void SetTabInActive(GameObject objTab)
    {
        Vector2 pos = objTab.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition;
        Vector2 size = objTab.GetComponent<RectTransform>().sizeDelta;
        // A locked tab (notActive) keeps its icon at 0.3 alpha when deselected, so restyling does
        // not undo the locked look set by LockTab.
        if (objTab.GetComponent<ButtonPressed>().notActive)
        {
            objTab.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
        }
        else
        {
            objTab.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        // The icon drops back to (0, 0) and the highlight is hidden, which reverses SetTabActive's
        // offset and child-1 toggle.
        objTab.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0f);
        objTab.transform.GetChild(1).gameObject.SetActive(false);
        objTab.GetComponent<RectTransform>().sizeDelta = new Vector2(WIDTH_TAB_SMALL, size.y);
        objTab.GetComponent<Button>().interactable = true;
        ButtonPressed btn = objTab.GetComponent<ButtonPressed>();
        objTab.GetComponent<Image>().sprite = spTabInActive;
        switch (btn.tabType)
        {
            case TAB_TYPE.TAB_SHOP:
                objTab.transform.GetChild(0).GetComponent<Image>().sprite = spIconTabShopInActive;
                break;
            case TAB_TYPE.TAB_UPGRADE:
                objTab.transform.GetChild(0).GetComponent<Image>().sprite = spIconTabUpgradeInActive;
                break;
            case TAB_TYPE.TAB_PLAY:
                objTab.transform.GetChild(0).GetComponent<Image>().sprite = spIconTabPlayInActive;
                break;
            case TAB_TYPE.TAB_QUEST:
                objTab.transform.GetChild(0).GetComponent<Image>().sprite = spIconTabQuestInActive;
                break;
            case TAB_TYPE.TAB_GACHA:
                objTab.transform.GetChild(0).GetComponent<Image>().sprite = spIconTabGachaInActive;
                break;
        }
        objTab.transform.GetChild(0).GetComponent<Image>().SetNativeSize();
    }



    /// <summary>
    /// For a rise, a count animation starts only if none is running for that currency. A rise that
    /// arrives mid-animation is picked up because the coroutine ends by reading the data keeper
    /// again. A drop or no change updates the cache and the label at once. Example: gold 1000 to
    /// 1200 animates, while 1000 to 900 jumps straight to 900.
    /// </summary>
    public void UpdateUI(object obj)
    {
        float deltaGold = GameData.Instance.dataKeeper.Gold - curGold;
        float deltaCrystal = GameData.Instance.dataKeeper.Crystal - curCrystal;

        if (deltaGold > 0)
        {
            if (!isUpdateGold)
            {
                isUpdateGold = true;
                StartCoroutine(StartEffCountChangeMoney(deltaGold, true));
            }
        }
        else
        {
            curGold = GameData.Instance.dataKeeper.Gold;
            this.lb_gold.text = Static.FormatNumberAddChar(GameData.Instance.dataKeeper.Gold, ",", 999999999);
        }
        if (deltaCrystal > 0)
        {
            if (!isUpdateCrystal)
            {
                isUpdateCrystal = true;
                StartCoroutine(StartEffCountChangeMoney(deltaCrystal, false));
            }
        }
        else
        {
            curCrystal = GameData.Instance.dataKeeper.Crystal;
            this.lb_ruby.text = Static.FormatNumberAddChar(GameData.Instance.dataKeeper.Crystal, ",", 999999);
        }
    }

    /// <summary>
    /// The delta is split into 5 steps, one every 0.05 s, each clamped to the target. Example: +100
    /// gold gives steps of 20, so the label reads 1020, 1040, ... 1100 over about 0.25 s. When a
    /// step is below 5 (a rise under 25), the loop is skipped and only the final resync below runs.
    /// </summary>
    private IEnumerator StartEffCountChangeMoney(float deltaMoney, bool isGold)
    {
        if (isGold)
        {
            effectGold1.SetActive(true);
            effectGold1.transform.GetChild(0).GetComponent<Animation>().Play();
            effectGold2.GetComponent<Animation>().Play();
        }
        else
        {
            effectCrystal1.SetActive(true);
            effectCrystal1.transform.GetChild(0).GetComponent<Animation>().Play();
            effectCrystal2.GetComponent<Animation>().Play();
        }

        // numCount is both the step divisor and the loop counter, so changing it changes step size
        // and step count together.
        float numCount = 5;
        float targetMoney = isGold ? GameData.Instance.dataKeeper.Gold : GameData.Instance.dataKeeper.Crystal;
        float curMoney = isGold ? curGold : curCrystal;

        float delta = deltaMoney / numCount;
        float timeEff = 0.05f;
        if (delta >= numCount)
        {
            do
            {
                curMoney += delta;
                if (curMoney < 0)
                {
                    curMoney = 0;
                }
                else if (delta > 0 && curMoney > targetMoney)
                {
                    curMoney = targetMoney;
                }
                if (isGold)
                {
                    lb_gold.text = Static.FormatNumberAddChar((int)curMoney, ",", 999999999);
                    // Each step pulses the label to 1.1x scale and back with a DOTween scale
                    // tween. The gold and crystal return tweens use slightly different durations.
                    lb_gold.transform.DOScale(new Vector3(1.1f, 1.1f, 1), timeEff / 2).OnComplete(() =>
                    {
                        lb_gold.transform.DOScale(new Vector3(1, 1, 1), timeEff / 1.5f);
                    });
                }
                else
                {
                    lb_ruby.text = Static.FormatNumberAddChar((int)curMoney, ",", 999999);
                    lb_ruby.transform.DOScale(new Vector3(1.1f, 1.1f, 1), timeEff / 2).OnComplete(() =>
                    {
                        lb_ruby.transform.DOScale(new Vector3(1, 1, 1), timeEff / 2);
                    });
                }
                yield return new WaitForSeconds(timeEff);
                numCount--;
            } while (numCount > 0);
        }

        // Clears the guard so the next increase can animate. Then both cached values and both
        // labels are rewritten from the data keeper, not only the currency that was animated.
        if (isGold)
        {
            isUpdateGold = false;
        }
        else
        {
            isUpdateCrystal = false;
        }
        curGold = GameData.Instance.dataKeeper.Gold;
        curCrystal = GameData.Instance.dataKeeper.Crystal;
        lb_gold.text = Static.FormatNumberAddChar(GameData.Instance.dataKeeper.Gold, ",", 999999999);
        lb_ruby.text = Static.FormatNumberAddChar(GameData.Instance.dataKeeper.Crystal, ",", 999999);

    }


    public void Setting_OnClick()
    {
        UISettingController.GetInstance().Show(LAYER_TYPE.POPUP);
        OutGameSound.Instance.PlaySoundClickButton();
        EventDispatcher.Instance.PostEvent(EventID.NOTI_HIDE_TOOL_TIP);

    }

    private void SetHeaderForQuest()
    {
        // Quest and shop share one header image. Switching views only toggles its alpha, keeping
        // its RGB, and activates the matching sub-header while deactivating the other two.
        if (imgHeader == null || g_tabs_quest == null)
        {
            return;
        }
        imgHeader.color = new Color(imgHeader.color.r, imgHeader.color.g, imgHeader.color.b, 1);
        g_tabs_quest.SetActive(true);
        g_tab_level_map.SetActive(false);
        g_tab_shop.SetActive(false);
    }


    /// <summary>
    /// Makes the header opaque and swaps the avatar for the leaderboard object. The level-map and
    /// quest headers are left as they are.
    /// </summary>
    public void ShowHeaderLeaderboard()
    {
        imgHeader.color = new Color(imgHeader.color.r, imgHeader.color.g, imgHeader.color.b, 1);
        img_ava.gameObject.SetActive(false);
        goLeaderboard.SetActive(true);
    }
    /// <summary>
    /// With the default true, the screen returns to the home layer with a transparent header,
    /// avatar shown and no back button. With false, only the leaderboard object and the board
    /// itself are closed.
    /// </summary>
    public void HideLeaderboard(bool hideImgHeader = true)
    {
        goLeaderboard.SetActive(false);
        if (hideImgHeader)
        {
            LayerManager.CreateLayer<UIHomeController>().Show(LAYER_TYPE.BELOW_NAVIGATOR);
            imgHeader.color = new Color(imgHeader.color.r, imgHeader.color.g, imgHeader.color.b, 0);
            g_tabs_quest.SetActive(false);
            g_tab_level_map.SetActive(false);
            g_tab_shop.SetActive(false);
            if (BuffControl != null)
            {
                BuffControl.SetActive(false);
            }
            img_ava.gameObject.SetActive(true);
            btnBack.transform.parent.gameObject.SetActive(false);
        }
        CreateInstance<CreateLeaderboard>.Instance.CloseBoard();
    }
    /// <summary>
    /// Level-map view: opaque header with the level-map sub-header, back button shown, avatar and
    /// BuffControl hidden. BackMenu_OnClick reverses each of these.
    /// </summary>
    private void SetHeaderForLevelMap()
    {

        if (imgHeader == null || g_tabs_quest == null)
        {
            return;
        }
        imgHeader.color = new Color(imgHeader.color.r, imgHeader.color.g, imgHeader.color.b, 1);
        g_tabs_quest.SetActive(false);
        g_tab_level_map.SetActive(true);
        g_tab_shop.SetActive(false);
        btnBack.transform.parent.gameObject.SetActive(true);
        img_ava.gameObject.SetActive(false);
        BuffControl.SetActive(false);
    }
    // shop
    private void SetHeaderShop()
    {
        if (imgHeader == null || g_tabs_quest == null)
        {
            return;
        }
        imgHeader.color = new Color(imgHeader.color.r, imgHeader.color.g, imgHeader.color.b, 1);
        g_tabs_quest.SetActive(false);
        g_tab_level_map.SetActive(false);
        g_tab_shop.SetActive(true);
    }

    /// <summary>
    /// The default header is fully transparent and shows the avatar, not the back button.
    /// SwitchTab_OnClick calls this before every tab change.
    /// </summary>
    public void SetHeaderDefault()
    {
        if (imgHeader == null || g_tabs_quest == null)
        {
            return;
        }
        imgHeader.color = new Color(imgHeader.color.r, imgHeader.color.g, imgHeader.color.b, 0);
        g_tabs_quest.SetActive(false);
        g_tab_level_map.SetActive(false);
        g_tab_shop.SetActive(false);
        if (BuffControl != null)
        {
            BuffControl.SetActive(false);
        }
        img_ava.gameObject.SetActive(true);
        btnBack.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Locking sets notActive, shows the lock overlay in child 3, dims the icon to 0.3 alpha and
    /// disables the Button component. Presses then reach ShowToolTipLockTab through the
    /// disabled-press callback instead of switching tabs.
    /// </summary>
    public void LockTab(TAB_TYPE tab)
    {

        foreach (var button in listTabs)
        {
            ButtonPressed btn = button.GetComponent<ButtonPressed>();
            if (btn.tabType == tab)
            {
                btn.notActive = true;
                btn.transform.GetChild(3).gameObject.SetActive(true);
                btn.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
                btn.GetComponent<Button>().enabled = false;
                btn.SetEventButtonDisable(ShowToolTipLockTab);
            }
        }
    }

    /// <summary>
    /// Reverses LockTab for the matching tab. It checks for null entries and for a fourth child
    /// before hiding the overlay.
    /// </summary>
    public void UnlockTab(TAB_TYPE tab)
    {
        foreach (var button in listTabs)
        {
            if (button != null)
            {
                ButtonPressed btn = button.GetComponent<ButtonPressed>();
                if (btn != null)
                {
                    if (btn.tabType == tab)
                    {
                        btn.notActive = false;
                        btn.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
                        btn.GetComponent<Button>().enabled = true;
                        if (btn.transform.childCount >= 4)
                        {
                            btn.transform.GetChild(3).gameObject.SetActive(false);
                        }
                    }
                }

            }

        }
    }
    /// <summary>
    /// Returns the tab's world position. When no tab has that type, it returns Vector3.zero.
    /// </summary>
    private Vector3 GetPosTab(TAB_TYPE tab)
    {
        foreach (var button in listTabs)
        {
            ButtonPressed btn = button.GetComponent<ButtonPressed>();
            if (btn.tabType == tab)
            {
                return btn.transform.position;
            }
        }
        return Vector3.zero;
    }

    /// <summary>
    /// The tooltip hides itself after 2 s or on a touch outside it. It is placed 2 world units
    /// above the locked tab. Only the shop, upgrade and gacha cases set tooltip text.
    /// </summary>
    private void ShowToolTipLockTab(TAB_TYPE type)
    {
        if (toolTip == null)
        {
            toolTip = Instantiate(prefabToolTip, transform);
        }
        else
        {
            toolTip.SetActive(true);
        }
        Tooltip tooltip = toolTip.GetComponent<Tooltip>();
        tooltip.SetHideSelf();
        tooltip.SetHideTouchOut();
        tooltip.SetDelayHide(2f);
        Vector3 posTab = GetPosTab(type);
        tooltip.Show(new Vector3(posTab.x, posTab.y + 2, 0));
        switch (type)
        {
            case TAB_TYPE.TAB_SHOP:
                tooltip.SetContent(GetToolTipContentProgression(UNLOCK_PROGRESS.UNLOCK_SHOP, tooltip.TextContent));
                break;
            case TAB_TYPE.TAB_UPGRADE:
                tooltip.SetContent(GetToolTipContentProgression(UNLOCK_PROGRESS.UNLOCK_UPGRADESHIP, tooltip.TextContent));
                break;
            case TAB_TYPE.TAB_GACHA:
                tooltip.SetContent(GetToolTipContentProgression(UNLOCK_PROGRESS.UNLOCK_GACHA, tooltip.TextContent));
                break;
        }
    }

    private void ShowToolTipLockEndless(int id)
    {
        // Tapping the endless entry once it is unlocked shows no tooltip.
        if (CheckLiveTime.Instance.IsUnlockProgression(UNLOCK_PROGRESS.UNLOCK_ENDLESS) == true)
        {
            return;
        }

        if (toolTip == null)
        {
            toolTip = Instantiate(prefabToolTip, transform);
        }
        else
        {
            toolTip.SetActive(true);
        }
        Tooltip tooltip = toolTip.GetComponent<Tooltip>();
        tooltip.SetHideSelf();
        tooltip.SetHideTouchOut();
        tooltip.SetDelayHide(2f);
        tooltip.SetContent(GetToolTipContentProgression(UNLOCK_PROGRESS.UNLOCK_ENDLESS, tooltip.TextContent));
        // Placed 1.5 units below child 1 of the level-map header. ShowToolTipLockHardMode uses the
        // same anchor.
        Vector3 posTab = g_tab_level_map.transform.GetChild(1).position;
        tooltip.Show(new Vector3(posTab.x, posTab.y - 1.5f, 0));
    }
    private void ShowToolTipLockHardMode(int id)
    {
        if (CheckLiveTime.Instance.IsUnlockProgression(UNLOCK_PROGRESS.UNLOCK_CAMPAIGN_HARD) == true)
        {
            return;
        }

        if (toolTip == null)
        {
            toolTip = Instantiate(prefabToolTip, transform);
        }
        else
        {
            toolTip.SetActive(true);
        }
        Tooltip tooltip = toolTip.GetComponent<Tooltip>();
        tooltip.SetHideSelf();
        tooltip.SetHideTouchOut();
        tooltip.SetDelayHide(2f);
        tooltip.SetContent(GetToolTipContentProgression(UNLOCK_PROGRESS.UNLOCK_CAMPAIGN_HARD, tooltip.TextContent));
        Vector3 posTab = g_tab_level_map.transform.GetChild(1).position;
        tooltip.Show(new Vector3(posTab.x, posTab.y - 1.5f, 0));
    }

    public void SetViewLevelMap()
    {
        SetHeaderForLevelMap();
    }

    /// <summary>
    /// Leaves the level-map view for the home screen. The play mode is reset to HOME, and both
    /// analytics collectors record leaving the map.
    /// </summary>
    public void BackMenu_OnClick()
    {
        btnBack.transform.parent.gameObject.SetActive(false);
        img_ava.gameObject.SetActive(true);
        SetHeaderDefault();
        BuffControl.SetActive(true);
        UIPlayerInfor.Instance.CurModePlay = MODE_PLAY.HOME;
        LayerManager.CreateLayer<UIHomeController>().Show(LAYER_TYPE.BELOW_NAVIGATOR);
        AnalyticDataCollector.Instance.ExitMap();
        AnalyticsManager.Instance.ExitMap();
        EventDispatcher.Instance.PostEvent(EventID.NOTI_HIDE_TOOL_TIP);
    }

    /// <summary>
    /// Highlights the play tab without calling SwitchTab_OnClick, so no tutorial step, analytics
    /// change or home layer runs. TabPlayMode opens instead. The highlight is skipped only when
    /// curTab still holds the enum's default value and isFromInGame is false.
    /// </summary>
    public void SwitchToPlay(MODE_PLAY mode, bool isFromInGame = false)
    {
        if (UIPlayerInfor.Instance.curTab != default(TAB_TYPE) || isFromInGame)
        {
            for (int i = 0; i < listTabs.Count; i++)
            {
                Button button = listTabs[i];
                ButtonPressed btn = listTabs[i].GetComponent<ButtonPressed>();
                if (btn.tabType.Equals(TAB_TYPE.TAB_PLAY))
                {
                    UIPlayerInfor.Instance.curTab = TAB_TYPE.TAB_PLAY;
                    ShowTabSelected(button);
                    break;
                }
            }
        }
        SetViewLevelMap();
        UIPlayerInfor.Instance.CurModePlay = mode;
        LayerManager.CreateLayer<TabPlayMode>().Show(LAYER_TYPE.BELOW_NAVIGATOR);
        EventDispatcher.Instance.PostEvent(EventID.NOTI_HIDE_TOOL_TIP);

    }

    /// <summary>
    /// Fills the localized "txt_tut_unlock_at" template, looked up with the given Text. Argument 0
    /// is the feature's localized name and argument 1 is its configured unlock level. Any other
    /// progression value returns an empty string.
    /// </summary>
    public static string GetToolTipContentProgression(UNLOCK_PROGRESS unlock_pro, Text text)
    {
        string tooltipContent = string.Empty;
        switch (unlock_pro)
        {
            case UNLOCK_PROGRESS.UNLOCK_SHOP:
                {
                    tooltipContent = string.Format(UILocalization.Instance.GetLocalizedValue("txt_tut_unlock_at", text), UILocalization.Instance.GetLocalizedValue("txt_tab_shop"), UIConfig.Instance.GetUnlockConfig().GetLevelUnlockProgress(UNLOCK_PROGRESS.UNLOCK_SHOP));
                    break;
                };
            case UNLOCK_PROGRESS.UNLOCK_UPGRADESHIP:
                {
                    tooltipContent = string.Format(UILocalization.Instance.GetLocalizedValue("txt_tut_unlock_at", text), UILocalization.Instance.GetLocalizedValue("txt_tab_upgrade"), UIConfig.Instance.GetUnlockConfig().GetLevelUnlockProgress(UNLOCK_PROGRESS.UNLOCK_UPGRADESHIP));
                    break;
                };
            case UNLOCK_PROGRESS.UNLOCK_GACHA:
                {
                    tooltipContent = string.Format(UILocalization.Instance.GetLocalizedValue("txt_tut_unlock_at", text), UILocalization.Instance.GetLocalizedValue("txt_tab_gacha"), UIConfig.Instance.GetUnlockConfig().GetLevelUnlockProgress(UNLOCK_PROGRESS.UNLOCK_GACHA));
                    break;
                }
            case UNLOCK_PROGRESS.UNLOCK_ENDLESS:
                {
                    tooltipContent = string.Format(UILocalization.Instance.GetLocalizedValue("txt_tut_unlock_at", text), UILocalization.Instance.GetLocalizedValue("lb_title_endless"),UIConfig.Instance.GetUnlockConfig().GetLevelUnlockProgress(UNLOCK_PROGRESS.UNLOCK_ENDLESS));
                    break;
                }
            case UNLOCK_PROGRESS.UNLOCK_CAMPAIGN_HARD:
                {
                    tooltipContent = string.Format(UILocalization.Instance.GetLocalizedValue("txt_tut_unlock_at", text), UILocalization.Instance.GetLocalizedValue("lb_title_hard"), UIConfig.Instance.GetUnlockConfig().GetLevelUnlockProgress(UNLOCK_PROGRESS.UNLOCK_CAMPAIGN_HARD));
                    break;
                }
        }
        return tooltipContent;
    }
}
