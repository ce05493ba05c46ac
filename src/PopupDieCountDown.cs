/*
 * Runs the revive popup shown when the player's ship dies. It freezes game time, counts down five
 * unscaled seconds outside hard mode, and offers a crystal or free revive, a rewarded-ad revive,
 * surrender, or buying a crystal pack. ShowPopupDieCountDown works out the price from the revive
 * count, level and stored free revives, and then SetButton gates the buttons. The purchase
 * callbacks call it again to refresh the price. In hard mode the dead ship is blocked in a ship
 * grid built once after Init, the strongest remaining ship is auto-selected, and revives end when
 * no playable ship is left.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using DG.Tweening;

public class PopupDieCountDown : MonoBehaviour
{
	private const string __PRODUCT_ID__ = "crystal_small_2";
	/// <summary>
	/// Crystals granted on a successful purchase and shown on the buy button. OnPurchaseSuccess
	/// adds exactly this amount.
	/// </summary>
	private const int __SUM_CRYSTAL__ = 10;

	[SerializeField] private Text lb_countDown;
	[SerializeField] private Text lb_price_revive;
	[SerializeField] private Text lbl_revive_ask;
	[SerializeField] private Text txt_crystal;
	[SerializeField] private Text txt_revive;
	[SerializeField] private Text numberCrystalIap;
	[SerializeField] private Text priceIap;
	[SerializeField] private Button btn_Revive;
	[SerializeField] private Button btn_Surrender;
	[SerializeField] private Button btn_ReviveAds;
	[SerializeField] private PopupMenuInGame popupMenu;

	[SerializeField] private GameObject btBuyIap;
	[SerializeField] private GameObject highLight;

	/// <summary>
	/// Seconds left before the popup closes into the lose flow. It is reset to 5 on a normal show
	/// and 10 after a purchase.
	/// </summary>
	private float timeCountDown = 5f;
	/// <summary>
	/// Gate for the countdown in Update. The revive, ad, surrender and buy actions clear it so the
	/// timer cannot fire a lose screen during them.
	/// </summary>
	private bool canCountDown = false;
	/// <summary>
	/// Crystals charged by CrystalRevive. It is zero for early-level revives and for revives paid
	/// with a stored free revive.
	/// </summary>
	private float priceRevive = 1f;
	/// <summary>
	/// Full price before any waiver: 1 on the first revive and 2 to the power numRevive afterwards.
	/// </summary>
	private float realRevivePrice = 1f;
	/// <summary>
	/// Revives used since Init. It drives the price, the count in the ask label and the hard-mode
	/// ship pool reset.
	/// </summary>
	private int numRevive = 0;
	/// <summary>
	/// True when the shown revive will spend one stored free revive instead of crystals.
	/// </summary>
	private bool useFreeRevive = false;

    //For hard mode
    [SerializeField] private RectTransform mainDialog = null;
    [SerializeField] private RectTransform chooseShipDialog = null;
    [SerializeField] private Transform shipSelectContainerUninteractivable = null;
    [SerializeField] private GameObject shipSelectorPrefab = null;
    private UnityEngine.Events.UnityAction ReviveAction = null;
    /// <summary>
    /// Dialog sizes, chosen by mode and by whether the ship grid needs one row or two.
    /// </summary>
    private Vector2 normalSize = new Vector2(591f, 363.52f);
    private Vector2 hardModeOneRowSize = new Vector2(591f, 492f);
    private Vector2 hardModeTwoRowSize = new Vector2(591f, 610f);
    private Vector2 chooseShipTwoRowSize = new Vector2(591f, 415f);
    private Vector2 chooseShipOneRowSize = new Vector2(591f, 298f);
    /// <summary>
    /// Ship picked for the next revive. A value of -1 means none, and SetButton then disables both
    /// revive buttons.
    /// </summary>
    private int reviveSelectedShipId = -1;

    /// <summary>
    /// Hard-mode ships not yet blocked. It is set to the owned ship count on the first death and
    /// drops by one each time a dead ship is blocked.
    /// </summary>
    private int playableShipCount = 1;
    /// <summary>
    /// Ids of revivable ships other than the one flying when the grid was built, sorted by
    /// descending power. Index 0 is auto-selected, and RemovePowerSortId drops a ship once it has
    /// been used to revive.
    /// </summary>
    [SerializeField] private System.Collections.Generic.List<int> shipPowerSortIds = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Must run before the popup is shown for a new run. It registers the purchase callbacks, fills
    /// the pack labels, destroys the ship selectors so SetPopupSelectShip rebuilds them, and resets
    /// the revive state.
    /// </summary>
    public void Init()
    {
		lb_countDown.color = new Color(0.93f, 0.87f, 0.35f, 1f);
        Purchaser.Instance.SetPurchaseListener(new PurchaseListener(OnInitPurchaseSuccess, OnInitPurchseFailed, OnPurchaseSuccess, OnPurchaseFailed));
        numberCrystalIap.text = Static.FormatNumberAddChar(__SUM_CRYSTAL__, ",");
        if (Static.__IAP_PRICE_STRING__.ContainsKey(__PRODUCT_ID__))
        {
            // The price label is filled only when a price string is known for this product;
            // otherwise it keeps its current text.
            priceIap.text = Static.__IAP_PRICE_STRING__[__PRODUCT_ID__] + string.Empty;
        }

        // Walks backwards so the child indices stay valid while each one is destroyed. Unity
        // removes destroyed objects at the end of the frame.
        for (int i = shipSelectContainerUninteractivable.childCount - 1; i >= 0; i--)
        {
            Destroy(shipSelectContainerUninteractivable.GetChild(i).gameObject);
        }

        playableShipCount = 1;
        numRevive = 0;
        reviveSelectedShipId = -1;
    }

    private void OnDisable()
    {
        // Any path that closes the popup restores normal time and calls MuteSound(true), undoing
        // the timeScale 0 and MuteSound(false) set on show.
        Time.timeScale = 1f;
        SoundManager.Instance.MuteSound(true);
    }

    private void Update()
    {
        // Hard mode has no timer, so the player must pick a ship or surrender.
        if (canCountDown && !GameController.Instance.isHardMode)
        {
            // Uses unscaled time because timeScale is 0 while the popup is open.
            timeCountDown = timeCountDown - Time.unscaledDeltaTime;
            if (timeCountDown <= 0)
            {
                gameObject.SetActive(false);
                if (GameController.Instance.isTestShip)
                {
                    UINaviInGame.Instance.popupEndTestShip.Quit();
                }
                else if (GameController.Instance.isEndless)
                {
                    UINaviInGame.Instance.ShowPopupLoseEndless(GameController.Instance.isEndless ?
                        ((EndlessController)GameController.Instance).CurrentWaveNumber : GameController.Instance.getCurWave(),
                        new int[] { GameController.Instance.collectedGold });
                }
                else
                {
                    ShowPopupLose();
                }
            }
            else
            {
                // Shows rounded whole seconds: 4.4 seconds left displays [4], and 4.6 displays
                // [5].
                lb_countDown.text = "[" + (int)Mathf.Round(timeCountDown) + "]";
            }
        }
    }

    /// <summary>
    /// Opens or refreshes the popup. increasePrice is true on a fresh death and false on the
    /// refresh after a purchase; in hard mode it also decides whether the current ship is blocked
    /// and the selection cleared. isPurchase stops the timer.
    /// </summary>
    public void ShowPopupDieCountDown(bool increasePrice = true, bool isPurchase = false)
    {
        mainDialog.gameObject.SetActive(true);
        chooseShipDialog.gameObject.SetActive(false);

        gameObject.SetActive(true);

        btn_Revive.interactable = true;
        btn_ReviveAds.interactable = true;
        useFreeRevive = false;

        // A fresh death hides the old highlight. A refresh keeps it over the ship that is still
        // selected.
        if (highLight.activeSelf && increasePrice)
        {
            highLight.SetActive(false);
        }

        bool canRevive = true;

        if (!GameController.Instance.isHardMode)
        {
            mainDialog.sizeDelta = normalSize;
            // Normal mode has no ship choice, so a non-negative id marks the selection as already
            // valid for SetButton.
            reviveSelectedShipId = 0;
        }
        else
        {
            if (numRevive == 0 && increasePrice)
            {
                // The pool is reset to every owned ship only at the first death of a run.
                playableShipCount = GameData.Instance.dataKeeper.GetListShips().Count;
            }

            if (increasePrice)
            {
                reviveSelectedShipId = -1;
            }

            // Builds or updates the ship grid and reports whether any unblocked ship remains.
            canRevive = SetPopupSelectShip(increasePrice);

            lb_countDown.text = string.Empty;
        }

        mainDialog.anchoredPosition = Vector2.zero;
        chooseShipDialog.anchoredPosition = Vector2.zero;
        if (GameController.Instance.isTestShip)
        {
            // Test-ship runs reset the revive count on every show, so the first-revive branch
            // below is always taken.
            numRevive = 0;
            priceRevive = 0;
        }

        if (isPurchase)
        {
            timeCountDown = 10f;
            canCountDown = false;
        }
        else
        {
            timeCountDown = 5f;
            canCountDown = true;
        }

        txt_crystal.text = GameData.Instance.dataKeeper.Crystal.ToString();
        txt_revive.text = GameData.Instance.dataKeeper.FreeRevive.ToString();

        // Freezes gameplay while the player decides. OnDisable restores it.
        Time.timeScale = 0f;
        SoundManager.Instance.MuteSound(false);

        if (canRevive)
        {
            btn_Revive.gameObject.SetActive(true);
            btn_ReviveAds.gameObject.SetActive(true);
            btn_Surrender.gameObject.SetActive(false);

            if (GameController.Instance.isHardMode)
            {
                // Fills the localized question with this revive's ordinal, numRevive + 1, and the
                // number 3.
                lbl_revive_ask.text = string.Format(UILocalization.Instance.GetLocalizedValue("lbl_revive_ask_hard", lbl_revive_ask), numRevive + 1, 3);
            }
            else
            {
                lbl_revive_ask.text = string.Format(UILocalization.Instance.GetLocalizedValue("lbl_revive_ask", lbl_revive_ask), numRevive + 1, 3);
            }
        }

        // No ship is left in hard mode, so only surrender remains. The method returns before any
        // pricing is done.
        if (!canRevive)
        {
            btn_Revive.gameObject.SetActive(false);
            btn_ReviveAds.gameObject.SetActive(false);
            btn_Surrender.gameObject.SetActive(true);

            lbl_revive_ask.text = UILocalization.Instance.GetLocalizedValue("lbl_revive_no_backup", lbl_revive_ask);
            btBuyIap.gameObject.SetActive(false);
            return;
        }

		// First revive: the ad option is offered, and the price may be waived.
		if (numRevive == 0)
        {
            if (!GameController.Instance.isTestShip)
            {
                realRevivePrice = 1f;
            }
            
            if (AdsManager.Instance.IsNetworkAvailable)
            {
                btn_ReviveAds.interactable = true;
                AnalyticsManager.Instance.ShowAdsRevive(UINaviInGame.Instance.GetCurLevel());
                // The ad button shows its first two children when a network is available and its
                // third child when it is not.
                btn_ReviveAds.transform.GetChild(0).gameObject.SetActive(true);
                btn_ReviveAds.transform.GetChild(1).gameObject.SetActive(true);
                btn_ReviveAds.transform.GetChild(2).gameObject.SetActive(false);
            }
            else
            {
                btn_ReviveAds.interactable = false;
                btn_ReviveAds.transform.GetChild(0).gameObject.SetActive(false);
                btn_ReviveAds.transform.GetChild(1).gameObject.SetActive(false);
                btn_ReviveAds.transform.GetChild(2).gameObject.SetActive(true);
            }

            // Campaign levels up to 4 revive for free without spending a stored free revive.
            if (UIPlayerInfor.Instance.CurrentLevel <= 4 && !GameController.Instance.isEndless && !GameController.Instance.isHardMode)
            {
                priceRevive = 0;
                useFreeRevive = false;
            }
            else
            {
                if (GameData.Instance.dataKeeper.FreeRevive > 0)
                {
                    useFreeRevive = true;
                    priceRevive = 0;
                }
                else
                {
                    priceRevive = realRevivePrice;
                    useFreeRevive = false;
                }
            }
        }
        else
        {
            // Later revives double in price: the second revive (numRevive 1) costs 2 and the third
            // costs 4. The ad option is withdrawn and surrender is offered instead.
            realRevivePrice = Mathf.Pow(2, numRevive);            
            btn_ReviveAds.gameObject.SetActive(false);
            btn_Surrender.gameObject.SetActive(true);

            priceRevive = realRevivePrice;
            // Campaign level 2 keeps later revives free as well.
            if (UIPlayerInfor.Instance.CurrentLevel == 2 && !GameController.Instance.isEndless && !GameController.Instance.isHardMode)
            {
                priceRevive = 0;
            }
            else
            {
                if (GameData.Instance.dataKeeper.FreeRevive > 0)
                {
                    useFreeRevive = true;
                    priceRevive = 0;
                }
                else
                {
                    useFreeRevive = false;
                    priceRevive = realRevivePrice;
                }
            }
        }
        // If the price cannot be paid, the revive button is disabled, its price text turns red and
        // the crystal pack is offered.
        if (GameData.Instance.dataKeeper.Crystal < priceRevive)
        {
            btn_Revive.GetComponent<Button>().interactable = false;
            btn_Revive.transform.GetChild(0).GetChild(1).GetComponent<Text>().color = Color.red;
            btBuyIap.gameObject.SetActive(true);
        }
        else
        {
            btn_Revive.GetComponent<Button>().interactable = true;
            btn_Revive.transform.GetChild(0).GetChild(1).GetComponent<Text>().color = Color.white;
            btBuyIap.gameObject.SetActive(false);
        }

        // Exactly one of the revive button's first three children is shown: child 0 when crystals
        // are charged, child 2 when a stored free revive is used, and child 1 for other free
        // revives.
        if (priceRevive > 0)
        {
            lb_price_revive.text = priceRevive.ToString("0");
            btn_Revive.transform.GetChild(0).gameObject.SetActive(true);
            btn_Revive.transform.GetChild(1).gameObject.SetActive(false);
            btn_Revive.transform.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            if (useFreeRevive)
            {
                btn_Revive.transform.GetChild(0).gameObject.SetActive(false);
                btn_Revive.transform.GetChild(1).gameObject.SetActive(false);
                btn_Revive.transform.GetChild(2).gameObject.SetActive(true);
            }
            else
            {
                btn_Revive.transform.GetChild(0).gameObject.SetActive(false);
                btn_Revive.transform.GetChild(1).gameObject.SetActive(true);
                btn_Revive.transform.GetChild(2).gameObject.SetActive(false);
            }
        }

        // Runs last so that, in hard mode with no ship chosen, both revive buttons end up disabled
        // whatever the branches above set.
        SetButton();
    }

    /// <summary>
    /// Normal-mode defeat: closes the popup, records the surrender score, then shows the lose
    /// screen if the in-game UI exists.
    /// </summary>
    void ShowPopupLose()
    {
        gameObject.SetActive(false);
        GameController.Instance.FailScorePlayerSurrender();
        if (UINaviInGame.Instance != null)
        {
            UINaviInGame.Instance.ShowPopupLose();
        }
    }

    private void OnInitPurchaseSuccess()
    {
        UnityEngine.Debug.Log("Init Purchase Succeed !");
    }

    private void OnInitPurchseFailed()
    {
        UnityEngine.Debug.Log("Init Purchase Failed !");
    }

    /// <summary>
    /// Grants the pack, then reopens the popup with isPurchase. This checks the price against the
    /// new balance without restarting the timer or blocking another ship.
    /// </summary>
    private void OnPurchaseSuccess(Product product)
    {
        Static.typePackInHome = TypeCrystalsPacks.None;
        UnityEngine.Debug.Log("Buy success item: " + product.definition.id);
        UIPlayerInfor.Instance.AddTotalPayment(product);
        UIPlayerInfor.Instance.AddReward(ITEM_NAME.CRYSTAL_SMALL_AMOUNT, __SUM_CRYSTAL__);
        AnalyticsManager.Instance.EarnCrystal(Earn_crystal.purchase, __SUM_CRYSTAL__);
        ShowPopupDieCountDown(false, true);
        // Hidden after the refresh, which shows it again if the balance is still too low.
        btBuyIap.gameObject.SetActive(false);
        AnalyticsManager.Instance.InAppPurchase((product.definition.id));
        AnalyticsManager.Instance.InAppSelect(product.definition.id, "success");
        if (OutGameSound.Instance != null)
        {
            OutGameSound.Instance.PlaySoundClaimGem();
        }
    }

    /// <summary>
    /// Any failure, including a cancel, ends the revive chance and takes the same lose route as the
    /// timer.
    /// </summary>
    private void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        UnityEngine.Debug.Log(product.definition.id + " failed: " + reason.ToString());
        if (reason.Equals(PurchaseFailureReason.UserCancelled))
        {
            AnalyticDataCollector.Instance.CancelProduct(product.definition.id);
            AnalyticsManager.Instance.InAppSelect(product.definition.id, "cancel");
        }
        else
        {
            AnalyticsManager.Instance.InAppSelect(product.definition.id, "fail");
        }
        btBuyIap.gameObject.SetActive(false);
        gameObject.SetActive(false);
        if (GameController.Instance.isTestShip)
        {
            UINaviInGame.Instance.popupEndTestShip.Quit();
        }
        else if (GameController.Instance.isEndless)
        {
            UINaviInGame.Instance.ShowPopupLoseEndless(GameController.Instance.isEndless ?
                        ((EndlessController)GameController.Instance).CurrentWaveNumber : GameController.Instance.getCurWave(),
                        new int[] { GameController.Instance.collectedGold });
        }
        else
        {
            ShowPopupLose();
        }
    }

    public void ReviveAds()
    {
        // Stops the timer before the ad plays. The callback either revives the ship or gives up.
        canCountDown = false;        
        AnalyticsManager.Instance.ShowAdsReviveClick(UINaviInGame.Instance.GetCurLevel());

        AdsManager.Instance.ShowRewardVideoAds((result) =>
        {
            if (result)
            {
                ReviveAdsSuccess();
            }
            else
            {
                // A failed ad counts as defeat: the lose route runs, then the popup closes.
                btn_ReviveAds.interactable = false;
                ReviveAdsFail();
                UINaviInGame.Instance.ReviveAds();
                AnalyticsManager.Instance.ShowAdsReviveClickComplete();
                gameObject.SetActive(false);
            }
        }, true);
		InGameSound.Instance.ButtonRevive ();
    }

	/// <summary>
	/// Same revive steps as CrystalRevive, but with no crystal charge, and it is scored as a free
	/// revive.
	/// </summary>
	void ReviveAdsSuccess()
	{
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        GameController.Instance.PlayerShip.Revive();
        EventDispatcher.Instance.PostEvent(EventID.REVIVE_SHIP, false);
        UINaviInGame.Instance.reviveCount--;

        ++numRevive;
        if (!GameController.Instance.isTestShip)
        {
            QuestDataCollection.Instance.UseRevive();
            AnalyticDataCollector.Instance.analIngame.Revive(true, false, 0);
            if (!GameController.Instance.isEndless)
            {
                GameController.Instance.FailScoreRevive(false, 1);
            }
        }
        UINaviInGame.Instance.ReviveAds();
        AnalyticsManager.Instance.ShowAdsReviveClickComplete();
        // Drops the ship now flying from the candidates so the next hard-mode death auto-selects a
        // different one.
        RemovePowerSortId();
        gameObject.SetActive(false);
    }

	void ReviveAdsFail()
	{
        if (GameController.Instance.isTestShip)
        {
            UINaviInGame.Instance.popupEndTestShip.Quit();
        }
        else if (GameController.Instance.isEndless)
        {
            UINaviInGame.Instance.ShowPopupLoseEndless(GameController.Instance.isEndless ?
                        ((EndlessController)GameController.Instance).CurrentWaveNumber : GameController.Instance.getCurWave(),
                        new int[] { GameController.Instance.collectedGold });
        }
        else
        {
            ShowPopupLose();
        }
    }

	public void Revive_OnClick()
    {
        CrystalRevive();
    }

    /// <summary>
    /// Charges the priceRevive set by ShowPopupDieCountDown. A free revive passes 0 to AddCrystal.
    /// </summary>
    void CrystalRevive()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        gameObject.SetActive(false);
        canCountDown = false;
        GameController.Instance.PlayerShip.Revive();
        EventDispatcher.Instance.PostEvent(EventID.REVIVE_SHIP, false);
        UINaviInGame.Instance.reviveCount--;
        UIPlayerInfor.Instance.AddCrystal(-priceRevive);
        ++numRevive;

        if (InGameSound.Instance != null)
        {
            InGameSound.Instance.ButtonRevive();
        }

        if (!GameController.Instance.isTestShip)
        {
            // Analytics receive whether the revive was free and its price. A third revive at 4
            // crystals reports (false, false, 4).
            AnalyticDataCollector.Instance.analIngame.Revive(false, priceRevive == 0, (int)priceRevive);
            QuestDataCollection.Instance.UseRevive();
            // The stored free revive is spent only here, when the revive is confirmed, not when
            // the popup sets the price.
            if (useFreeRevive)
            {
                GameData.Instance.dataKeeper.AddFreeRevive(-1);
                useFreeRevive = false;
            }
            if (!GameController.Instance.isEndless)
            {
                if (priceRevive == 0)
                {
                    GameController.Instance.FailScoreRevive(false, 1);
                }
                else
                {
                    GameController.Instance.FailScoreRevive(true, (int)priceRevive);
                }
            }
        }
        RemovePowerSortId();
    }

    /// <summary>
    /// Ends the run without reviving, through the lose route for the current mode.
    /// </summary>
    public void Surrender_OnClick()
    {
        gameObject.SetActive(false);
        canCountDown = false;
		if (InGameSound.Instance != null) {
			InGameSound.Instance.ButtonClick ();
		}
        if (GameController.Instance.isTestShip)
        {
            UINaviInGame.Instance.popupEndTestShip.Quit();
        }
        else if (GameController.Instance.isEndless)
        {
            UINaviInGame.Instance.ShowPopupLoseEndless(GameController.Instance.isEndless ?
                        ((EndlessController)GameController.Instance).CurrentWaveNumber : GameController.Instance.getCurWave(),
                        new int[] { GameController.Instance.collectedGold });
        }
        else
        {
            ShowPopupLose();
        }
    }

    /// <summary>
    /// Stops and blanks the countdown during the store flow. The result arrives in
    /// OnPurchaseSuccess or OnPurchaseFailed.
    /// </summary>
    public void BuyCrystalOnclick()
    {
        lb_countDown.text = string.Empty;
        canCountDown = false;        
        Purchaser.Instance.BuyProductID(__PRODUCT_ID__);
        AnalyticDataCollector.Instance.SelectProduct(__PRODUCT_ID__);
        if (OutGameSound.Instance != null)
        {
            OutGameSound.Instance.PlaySoundClickButton();
        }
    }

    /// <summary>
    /// Builds the grid the first time after Init, with one selector per owned ship named by its
    /// ship id so Find can look it up later. blockShip disables the current ship's selector and
    /// takes it out of the playable count. Returns whether any playable ship remains.
    /// </summary>
    private bool SetPopupSelectShip(bool blockShip)
    {
        if (shipSelectContainerUninteractivable.childCount == 0)
        {
            shipPowerSortIds = new System.Collections.Generic.List<int>();
            System.Collections.Generic.List<int> powerValues = new System.Collections.Generic.List<int>();

            var listShips = GameData.Instance.dataKeeper.GetListShips();
            for (int i = 0; i < listShips.Count; i++)
            {
                ShipInfo shipInfo = listShips[i];
                GameObject selector = Instantiate(shipSelectorPrefab, shipSelectContainerUninteractivable);
                selector.transform.localScale = Vector3.one;
                selector.name = shipInfo.shipId.ToString();
                selector.transform.GetChild(2).GetComponent<Text>().text = "Lv." + shipInfo.level.ToString("00");
                selector.transform.GetChild(1).gameObject.SetActive(false);
                selector.transform.GetChild(0).GetComponent<Image>().sprite =
                    UIConfig.Instance.GetUpgradeConfig().GetSpriteEvoleShip(shipInfo.shipId, shipInfo.evolve);
                selector.GetComponent<Image>().sprite = UIConfig.Instance.GetUpgradeConfig().GetBackgoundShipRarity(shipInfo.shipId);

                int id = shipInfo.shipId;
                Transform btnTr = selector.transform;
                selector.GetComponent<Button>().onClick.AddListener(() => SelectShip(id, btnTr));

                // The ship flying when the grid is built is left out of the auto-select
                // candidates.
                if (id != GameController.Instance.PlayerShip.CurrentShipIndex)
                {
                    powerValues.Add(shipInfo.power);
                    shipPowerSortIds.Add(id);
                }
            }

            // More than five ships need the two-row layout.
            if (listShips.Count > 5)
            {
                mainDialog.sizeDelta = hardModeTwoRowSize;
                chooseShipDialog.sizeDelta = chooseShipTwoRowSize;
            }
            else
            {
                mainDialog.sizeDelta = hardModeOneRowSize;
                chooseShipDialog.sizeDelta = chooseShipOneRowSize;
            }

            // Exchange sort by descending power that swaps ids in step with powers. Powers [30,
            // 50, 40] with ids [1, 2, 3] become [50, 40, 30] with ids [2, 3, 1].
            for (int i = 0; i < powerValues.Count - 1; i++)
            {
                for (int j = i + 1; j < powerValues.Count; j++)
                {
                    if (powerValues[i] < powerValues[j])
                    {
                        int n = powerValues[i];
                        powerValues[i] = powerValues[j];
                        powerValues[j] = n;

                        n = shipPowerSortIds[i];
                        shipPowerSortIds[i] = shipPowerSortIds[j];
                        shipPowerSortIds[j] = n;
                    }
                }
            }
        }

        int currentShipId = GameController.Instance.PlayerShip.CurrentShipIndex;
        if (blockShip)
        {            
            var curShipSelector = shipSelectContainerUninteractivable.Find(currentShipId.ToString());
            curShipSelector.GetComponent<Button>().enabled = false;
            curShipSelector.GetChild(1).gameObject.SetActive(true);

            // Each fresh hard-mode death uses up one ship. With 3 owned ships, the third death
            // leaves 0 and only surrender is offered.
            playableShipCount--;
        }

        // Auto-select runs only while a candidate remains. Otherwise, on a fresh death,
        // reviveSelectedShipId stays -1 and SetButton keeps the revive buttons off.
        if (shipPowerSortIds.Count > 0)
        {
            StartCoroutine(AutoSelectShip());
        }

        return playableShipCount > 0;
    }

    /// <summary>
    /// Waits for the end of the frame, then selects the first candidate, which also places the
    /// highlight on its selector.
    /// </summary>
    private System.Collections.IEnumerator AutoSelectShip()
    {
        yield return new WaitForEndOfFrame();

        // Index 0 holds the remaining ship with the highest power.
        Transform selector = shipSelectContainerUninteractivable.Find(shipPowerSortIds[0].ToString());
        SelectShip(shipPowerSortIds[0], selector);
    }

    /// <summary>
    /// Switches the player ship at once, before any revive is confirmed, records the choice and
    /// moves the highlight onto that button.
    /// </summary>
    private void SelectShip(int shipId, Transform btnTrans)
    {
        GameController.Instance.PlayerShip.SwitchShip(shipId);
        AnalyticDataCollector.Instance.analIngame.UseShip(numRevive+1, shipId); 
        reviveSelectedShipId = shipId;
        highLight.transform.position = btnTrans.position;
        highLight.SetActive(true);
        SetButton();
    }

    /// <summary>
    /// Only enables buttons once a ship is chosen and never disables them then, so a revive button
    /// disabled by the price check stays disabled.
    /// </summary>
    private void SetButton()
    {
        if (reviveSelectedShipId < 0)
        {
            btn_Revive.interactable = false;
            btn_ReviveAds.interactable = false;
        }
        else
        {
            if (GameData.Instance.dataKeeper.Crystal >= priceRevive)
            {
                btn_Revive.interactable = true;
            }

            if (AdsManager.Instance.IsNetworkAvailable)
            {
                btn_ReviveAds.interactable = true;
            }
        }
    }

    private void RemovePowerSortId()
    {
        // Only hard mode tracks candidates. If the id is not in the list, nothing changes.
        if (GameController.Instance.isHardMode && shipPowerSortIds.Contains(GameController.Instance.PlayerShip.CurrentShipIndex))
        {
            int i = shipPowerSortIds.IndexOf(GameController.Instance.PlayerShip.CurrentShipIndex);
            shipPowerSortIds.RemoveAt(i);
        }
    }
}
