/*
 * Runs the home screen: it wires its buttons to navigation, popups and the leaderboard, and keeps
 * the promoted pack button, the supply offer button, the endless lock and the FB login button in
 * step with shared static state. Start clones the tooltip under this object and registers
 * listeners for language change, FB login and FB logout, and OnDestroy removes them using the same
 * stored delegates. Each frame Update handles Escape, refreshes the pack and supply buttons
 * through SetPackInHome, and shows the leaderboard button only when both leaderboard lists have
 * entries. OnEnable and OnDisable report entering and leaving home to the analytics singletons.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using DG.Tweening;

public class UIHomeController : SingletonLayer<UIHomeController>
{
	[SerializeField]
	Button btnPlay;
	
	[SerializeField]
	Button btnEndless;
	
	[SerializeField]
	Button btnCoop;
	
	[SerializeField]
	Button btnOffer;

	[SerializeField]
	Image img_cur_ship;

	[SerializeField]
	Tooltip toolTip;

	/// <summary>
	/// Reset to false in OnEnable and read in OnDisable; while it is true, leaving home sends no
	/// exit analytics.
	/// </summary>
	bool gotoLevelMap;

	[SerializeField]
	Transform imgPack;
	[SerializeField]
	Text textPack;

	[SerializeField]
	GameObject buttonPack;
	[SerializeField]
	GameObject buttonComingsoon;
	[SerializeField]
	GameObject buttonSupply;
	/// <summary>
	/// Supply item currently drawn on buttonSupply. SetPackInHome compares
	/// Static.itemNameSupplyInHome against it, so the sprite, sale text and analytics call run once
	/// per change and not every frame; NONE_ITEM forces a redraw.
	/// </summary>
	ITEM_NAME itSupplyInHome;
	[SerializeField]
	Image imgSupplyShopInHome;
	[SerializeField]
	Image img_lock_endless;
	[SerializeField]
	GameObject imgStarterPack;
	[SerializeField]
	GameObject imgTradingLicense;
	[SerializeField]
	GameObject imgReinforcement;
	[SerializeField]
	GameObject imgBravePack;
	[SerializeField]
	GameObject imgEnhancement;
	[SerializeField]
	GameObject imgSurvivalPack;
	[SerializeField]
	GameObject imgEvelveEpic;
	[SerializeField]
	GameObject imgEvelveRare;
	[SerializeField] GameObject btLoginFB;

	[SerializeField] TutFocusController endlessTutFocusController;
	[SerializeField] TutFocusController campaignTutFocusController;
	[SerializeField] TutFocusController campaignHardTutFocusController;
	[SerializeField] GameObject btLeaderboard;
	/// <summary>
	/// The delegates are kept so that OnDestroy can hand the same instances to RemoveListener; a
	/// new lambda there would not match the registered one.
	/// </summary>
	Action<object> onChangeLang, onLoginFB, onLogoutFB;

	void Start () 
	{
		// Replaces the serialized reference with a clone parented under this transform, so every
		// later SetContent or Show call acts on the clone.
		toolTip = UnityEngine.Object.Instantiate(toolTip.gameObject , transform).GetComponent<Tooltip>();
		EventDispatcher.Instance.RegisterListener(EventID.CHANGE_LANG, onChangeLang = (pr)=>{
			SetPackInHome();
		});
		toolTip.gameObject.SetActive(false);
		OutGameSound.Instance.PlaySoundTrackHome();
		Static.packInHomeclicked = false;
		// Clearing the cache makes the first SetPackInHome redraw the supply button.
		itSupplyInHome = ITEM_NAME.NONE_ITEM;
		SupplyKeeper.Instance.LoadContent();

		CheckButtonLoginFB();

		EventDispatcher.Instance.RegisterListener(EventID.LOGIN_FB_SUCCESS, onLoginFB = (obj) =>
		{
			btLoginFB.SetActive(false);
		});

		// Logout re-runs the full check, while login only hides the button.
		EventDispatcher.Instance.RegisterListener(EventID.LOGOUT_FB_SUCCESS, onLogoutFB = (obj) =>
        {
            CheckButtonLoginFB();
        });
    }

	void OnDestroy()
	{
		EventDispatcher.Instance.RemoveListener(EventID.CHANGE_LANG, onChangeLang);
		EventDispatcher.Instance.RemoveListener(EventID.LOGIN_FB_SUCCESS, onLoginFB);
		EventDispatcher.Instance.RemoveListener(EventID.LOGOUT_FB_SUCCESS, onLogoutFB);
	}

    private void CheckButtonLoginFB() {
		// The login button is hidden only when a non-empty leaderboard FB id is stored and
		// SyncDataManager reports an earlier sync; if either is missing, the button is shown.
		if (PlayerPrefs.GetString("fbid_leaderboard", string.Empty).Equals(string.Empty) == false
			&& SyncDataManager.Instance.HaveUEverSyncFBBefore)
        {
            btLoginFB.SetActive(false);
        }
        else
        {
            btLoginFB.SetActive(true);
        }
    }

    public override void Update ()
    {
        base.Update();
		if(Input.GetKeyDown(KeyCode.Escape))
        {
			// kiem tra co mo dialogy hay khong
			var noDialogShown = true;
			// Scans this object's siblings. Any active sibling other than this one whose name
			// contains "(Clone)", which Unity appends to instantiated objects, counts as an open
			// dialog and suppresses the Escape handling.
			foreach(Transform childTran in transform.parent)
            {
				if (childTran.gameObject.activeSelf == true
					&& childTran != transform
					&& childTran.gameObject.name.Contains("(Clone)"))
                {
					noDialogShown = false;
					break;
				}				
            }
			
			// The lookup by name also stops repeated Escape presses from stacking quit popups.
			if(noDialogShown == true
				&& GameObject.Find("PopupQuitConfirm(Clone)") == null)
            {
				// Neu la leaderboard
				if(CreateInstance<CreateLeaderboard>.Instance.IsActive() == true)
                {
					UINavigatorController.instance.HideLeaderboard(true);
				}
                else
                {
					LayerManager.CreateLayer<QuitPopup>().Show(LAYER_TYPE.POPUP);
				}
				
			}
        }
        // Runs every frame. The pack part is reapplied each time, and the supply part does real
        // work only when the item changes.
        SetPackInHome();

		// Both the global and the country lists must hold entries before the button appears.
		if (LeaderboardStatic.__LIST_LEADERBOARD_GLOBAL__.Count > 0
            && LeaderboardStatic.__LIST_LEADERBOARD_COUNTRY__.Count > 0)
        {
			btLeaderboard.SetActive(true);
		}
        else
        {
			btLeaderboard.SetActive(false);
		}
	}

	private void OnEnable() {
		AnalyticDataCollector.Instance.EnterHome();
        AnalyticsManager.Instance.EnterHome();
		
		// Shows the preview sprite of the currently selected ship each time home is enabled.
		img_cur_ship.sprite = UIConfig.Instance.GetUpgradeConfig().GetSpritePreShow(GameData.Instance.dataKeeper.CurrentSelectedShipId);
		UIPlayerInfor.Instance.CurModePlay = MODE_PLAY.HOME;

        // Re-checked on every enable, so an unlock earned elsewhere takes effect when the player
        // returns.
        CheckCanSwitchEndless();
        gotoLevelMap = false;

		// Forces the supply button to redraw after returning, even when the item has not changed.
		itSupplyInHome = ITEM_NAME.NONE_ITEM;
		SetPackInHome();
	}

    protected override void OnDisable()
    {
        base.OnDisable();
		if (!gotoLevelMap)
		{
			AnalyticDataCollector.Instance.ExitHome();
            AnalyticsManager.Instance.ExitHome(AnalyticDataCollector.Instance.GetTabDirectpoint(AnalyticDataCollector.Instance.nextTab));
		}

	}

    public void OnClickUIHome(Button pSender)
    {
        
        // Only btnPlay is handled, and other senders do nothing. It switches to campaign and then
        // advances both campaign tutorial focus steps.
        if(pSender == btnPlay)
        {
            UINavigatorController.instance.SwitchToPlay(MODE_PLAY.CAMPAIGN, false);
            campaignTutFocusController.ChangeTutorialStep();
			campaignHardTutFocusController.ChangeTutorialStep();
        }
    }

	
	public void SaveFbOnClick(Button pSender)
    {
		OutGameSound.Instance.PlaySoundClickButton();
		LayerManager.CreateLayer<PopupConfirmSaveFb>().Show(LAYER_TYPE.POPUP);
    }

    public void LeaderBoardOnClick()
    {
		Static.canRequestLeaderBoard = true;
		CreateInstance<CreateLeaderboard>.Instance.Init();
		UINavigatorController.instance.ShowHeaderLeaderboard();
		OutGameSound.Instance.PlaySoundClickButton();
	}

	public void ShowAnnounce_OnClick()
    {
		LayerManager.CreateLayer<PopupAnnounce>().Show(LAYER_TYPE.POPUP);
		// Closes any open tooltip behind the new popup.
		EventDispatcher.Instance.PostEvent(EventID.NOTI_HIDE_TOOL_TIP, null);
		OutGameSound.Instance.PlaySoundClickButton();
	}

    public void ShowSupplyShop()
    {
		OutGameSound.Instance.PlaySoundClickButton();
		// ShowSupplyShop and ShowPackOnClick call the same navigator method and differ only in
		// which Static flag they set first.
		Static.supplyShopInHomeclicked = true;
		UINavigatorController.instance.ShowPackFromHomeOnClick();
		AnalyticsManager.Instance.SupplyShopShowButtonOfferClick();
	}

    void CheckCanSwitchEndless()
    {
        // While endless is locked, the button is not interactable, the lock image is shown, and
        // BuffTooltip's delegate shows the unlock hint instead.
        if (CheckLiveTime.Instance.IsUnlockProgression(UNLOCK_PROGRESS.UNLOCK_ENDLESS) == false)
        {
            btnEndless.interactable = false;
            // add show tooltip
            btnEndless.GetComponent<BuffTooltip>().SetDelegateEvent((int index) =>
            {
                
                var buttonEndlessPosition = btnEndless.transform.position;
                
                toolTip.SetContent(UINavigatorController.GetToolTipContentProgression(UNLOCK_PROGRESS.UNLOCK_ENDLESS, toolTip.TextContent));
                toolTip.SetHideSelf();
                toolTip.SetHideTouchOut();
                toolTip.SetDelayHide(2f);
                // Placed 2 units above the button, so a button at (3, -1) puts the tooltip at (3,
                // 1, 0); it hides after 2 seconds or on a touch outside.
                toolTip.Show(new Vector3(buttonEndlessPosition.x, buttonEndlessPosition.y + 2f, 0));
            }, null, 0);
            img_lock_endless.gameObject.SetActive(true);
        }
        else
        {
            btnEndless.interactable = true;
            // Removes the hint delegate so the unlocked button no longer shows the tooltip.
            btnEndless.GetComponent<BuffTooltip>().RemoveDelegate();
            img_lock_endless.gameObject.SetActive(false);
        }
    }

    public void Endless_OnClick()
    {
        UINavigatorController.instance.SwitchToPlay(MODE_PLAY.ENDLESS, false);
		endlessTutFocusController.ChangeTutorialStep();
    }

	public void ShowPackOnClick()
    {
		Static.packInHomeclicked = true;
		UINavigatorController.instance.ShowPackFromHomeOnClick();
	}

    void SetPackInHome()
    {
        // While the shop is locked, this returns before the supply section, so the supply button
        // is left untouched.
        if (CheckLiveTime.Instance.IsUnlockProgression(UNLOCK_PROGRESS.UNLOCK_SHOP) == false)
        {
			buttonPack.SetActive(false);
			buttonComingsoon.SetActive(true);
			return;
        }
        else
        {
			// Each case hides all pack images, shows one, sets its localized label and shows the
			// pack button. Both evolve cases share one label but use different images.
			switch (Static.typePackInHome)
			{
				case TypeCrystalsPacks.StarterPack:
					HideAllImgPack();
					imgStarterPack.SetActive(true);
					textPack.text = UILocalization.Instance.GetLocalizedValue("txt_shop_starter_smallpack", textPack);
					buttonPack.SetActive(true);
					buttonComingsoon.SetActive(false);
					break;
				case TypeCrystalsPacks.SubscriptionPack:
					HideAllImgPack();
					imgTradingLicense.SetActive(true);
					textPack.text = UILocalization.Instance.GetLocalizedValue("txt_shop_trading_license_smallpack", textPack);
					buttonPack.SetActive(true);
					buttonComingsoon.SetActive(false);
					break;
				case TypeCrystalsPacks.ReinforcementPack:
					HideAllImgPack();
					imgReinforcement.SetActive(true);
					textPack.text = UILocalization.Instance.GetLocalizedValue("txt_shop_reinforcement_smallpack", textPack);
					buttonPack.SetActive(true);
					buttonComingsoon.SetActive(false);
					break;
				case TypeCrystalsPacks.BravePack:
					HideAllImgPack();
					imgBravePack.SetActive(true);
					textPack.text = UILocalization.Instance.GetLocalizedValue("txt_shop_brave_smallpack", textPack);
					buttonPack.SetActive(true);
					buttonComingsoon.SetActive(false);
					break;
				case TypeCrystalsPacks.EnhancementPack:
					HideAllImgPack();
					imgEnhancement.SetActive(true);
					textPack.text = UILocalization.Instance.GetLocalizedValue("txt_shop_enhancement_smallpack", textPack);
					buttonPack.SetActive(true);
					buttonComingsoon.SetActive(false);
					break;
				case TypeCrystalsPacks.SurvivalKit:
					HideAllImgPack();
					imgSurvivalPack.SetActive(true);
					textPack.text = UILocalization.Instance.GetLocalizedValue("txt_shop_survival_kit_smallpack", textPack);
					buttonPack.SetActive(true);
					buttonComingsoon.SetActive(false);
					break;
				case TypeCrystalsPacks.EvolvePackEpicShip:
					HideAllImgPack();
					imgEvelveEpic.SetActive(true);
					textPack.text = UILocalization.Instance.GetLocalizedValue("txt_shop_evolve_smallpack", textPack);
					buttonPack.SetActive(true);
					buttonComingsoon.SetActive(false);
					break;
				case TypeCrystalsPacks.EvolvePackRareShip:
					HideAllImgPack();
					imgEvelveRare.SetActive(true);
					textPack.text = UILocalization.Instance.GetLocalizedValue("txt_shop_evolve_smallpack", textPack);
					buttonPack.SetActive(true);
					buttonComingsoon.SetActive(false);
					break;
				// An unknown pack type hides both the pack and the coming-soon buttons, and the
				// supply section still runs.
				default:
					buttonPack.SetActive(false);
					buttonComingsoon.SetActive(false);
					break;
			}
		}

		// With no supply item, the button is hidden and the cache is reset, so a later item is
		// drawn fresh.
		if (Static.itemNameSupplyInHome == ITEM_NAME.NONE_ITEM)
		{
			itSupplyInHome = ITEM_NAME.NONE_ITEM;
			buttonSupply.SetActive(false);
			return;
		}

		
		if (Static.itemNameSupplyInHome != itSupplyInHome)
		{
			// Slot 5 swaps which of the button's first two children is visible, and it also needs
			// AdsManager to report network. Without network the button is hidden and the method
			// returns before caching, so the check repeats each frame until network returns.
			if(SupplyKeeper.Instance.indexItemSupplySlect == 5)
            {
				buttonSupply.transform.GetChild(0).gameObject.SetActive(false);
				buttonSupply.transform.GetChild(1).gameObject.SetActive(true);
				// kiem tra AD
                if (AdsManager.Instance.IsNetworkAvailable == false)
                {
					buttonSupply.SetActive(false);
					return;
                }
            }
            else
            {
				buttonSupply.transform.GetChild(0).gameObject.SetActive(true);
				buttonSupply.transform.GetChild(1).gameObject.SetActive(false);
			}
            
			AnalyticsManager.Instance.SupplyShopShowButtonOffer();
			itSupplyInHome = Static.itemNameSupplyInHome;
			imgSupplyShopInHome.sprite = UIConfig.Instance.GetItemConfig().GetSpriteItemWithName(Static.itemNameSupplyInHome);
			// A sale of 20 shows "-20%"; zero or less clears the label.
			if (Static.itemNameSupplyInHomeSale > 0)
			{
				imgSupplyShopInHome.transform.GetChild(0).GetComponent<Text>().text = "-" + Static.itemNameSupplyInHomeSale + "%";
			}
			else
			{
				imgSupplyShopInHome.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
			}
			
			buttonSupply.SetActive(true);
		}

	}

	/// <summary>
	/// Hides all eight pack images so that the caller can show exactly one.
	/// </summary>
	private void HideAllImgPack()
    {
		imgStarterPack.SetActive(false);
		imgTradingLicense.SetActive(false);
		imgReinforcement.SetActive(false);
		imgBravePack.SetActive(false);
		imgEnhancement.SetActive(false);
		imgSurvivalPack.SetActive(false);
		imgEvelveEpic.SetActive(false);
		imgEvelveRare.SetActive(false);
	}

	public void ShowUserInfor()
    {
		OutGameSound.Instance.PlaySoundClickButton();
		LayerManager.CreateLayer<PopupUserInfor>().Show(LAYER_TYPE.POPUP);
		EventDispatcher.Instance.PostEvent(EventID.NOTI_HIDE_TOOL_TIP, null);
	}
}
