/*
 * Drives the home menu through its UI handlers. Home yields a fresh, booted player on the menu.
 * Tests press tabs and buttons by calling their click handlers, advance frames with Engine, and
 * use Live to find open screens and Field to read private UI fields. Saved progress is changed
 * through GameData's dataKeeper, and the menu is then rebuilt with Menu so the new values are
 * shown. Scene loads, PlayerPrefs, the event dispatcher's listener table and a full engine restart
 * are checked as well. The static import lets Boot, Menu, Live and Field be called unqualified.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static TestWorld;

public class HomeTests
{
    // A new player's booted game on the main menu.
    static UINavigatorController Home()
    {
        TestWorld.Fresh();
        Boot();
        return Menu();
    }

    static ButtonPressed Tab(UINavigatorController nav, TAB_TYPE type)
    {
        // Finds the tab button by its ButtonPressed tabType in the navigator's private listTabs.
        // First throws if no tab of that type exists.
        return Field<List<Button>>(nav, "listTabs").Select(b => b.GetComponent<ButtonPressed>()).First(b => b.tabType == type);
    }

    [Fact]
    public void LockedTabShowsItsUnlockTooltipUntilItsLevelThenSwitches()
    {
        var nav = Home();
        // unlockAt is the level at which the unlock config opens the upgrade tab. Below it,
        // pressing the tab opens no upgrade screen; instead a single tooltip names that level, and
        // it hides again within 2.1 s.
        int unlockAt = UIConfig.Instance.GetUnlockConfig().GetLevelUnlockProgress(UNLOCK_PROGRESS.UNLOCK_UPGRADESHIP);
        Tab(nav, TAB_TYPE.TAB_UPGRADE).OnPointerUp(null);
        Engine.Step();
        Assert.Null(Live<UIUpgradeController>());
        Tooltip tip = nav.GetComponentsInChildren<Tooltip>().Single();
        Assert.Equal("Upgrade unlocks at level " + unlockAt, tip.TextContent.text);
        Engine.Run(2.1f);
        Assert.False(tip.IsShowing());

        // With the unlocked level raised to unlockAt and the menu rebuilt, the same press opens
        // the upgrade screen and closes home. The play tab then brings home back and is recorded
        // as curTab.
        GameData.Instance.dataKeeper.SetCurrentLevelUnlock(unlockAt);
        nav = Menu();
        Tab(nav, TAB_TYPE.TAB_UPGRADE).OnPointerUp(null);
        Engine.Step();
        Assert.NotNull(Live<UIUpgradeController>());
        Assert.Null(Live<UIHomeController>());
        Tab(nav, TAB_TYPE.TAB_PLAY).OnPointerUp(null);
        Engine.Step();
        Assert.NotNull(Live<UIHomeController>());
        Assert.Equal(TAB_TYPE.TAB_PLAY, UIPlayerInfor.Instance.curTab);
    }

    [Fact]
    public void BadgesAndCountersFollowTheirEvents()
    {
        var nav = Home();
        // A true payload shows the quest and gacha badges. A null payload for HasFinishQuest hides
        // the quest badge again.
        EventDispatcher.Instance.PostEvent(EventID.HasFinishQuest, true);
        EventDispatcher.Instance.PostEvent(EventID.NOTI_FREE_SUPPLY_BOX, true);
        Assert.True(Field<Image>(nav, "img_noti_quest").gameObject.activeSelf);
        Assert.True(Field<Image>(nav, "img_noti_gacha").gameObject.activeSelf);
        EventDispatcher.Instance.PostEvent(EventID.HasFinishQuest, null);
        Assert.False(Field<Image>(nav, "img_noti_quest").gameObject.activeSelf);

        // The labels use "#,0" grouping, so 1000 added to 500 reads "1,500". Raising gold needs a
        // second before the label catches up, while the negative AddGold is asserted with no wait.
        int gold = GameData.Instance.dataKeeper.Gold;
        UIPlayerInfor.Instance.AddGold(1000);
        UIPlayerInfor.Instance.AddCrystal(50);
        Engine.Run(1f);
        Assert.Equal((gold + 1000).ToString("#,0"), Field<Text>(nav, "lb_gold").text);
        Assert.Equal(GameData.Instance.dataKeeper.Crystal.ToString("#,0"), Field<Text>(nav, "lb_ruby").text);
        UIPlayerInfor.Instance.AddGold(-1000);
        Assert.Equal(gold.ToString("#,0"), Field<Text>(nav, "lb_gold").text);
    }

    [Fact]
    public void SessionPopupsComeInTurn()
    {
        TestWorld.Fresh();
        Boot();
        Menu();
        // A fresh session opens the daily gift first, with the custom-offer flag still set. One
        // second after the gift is closed, neither the gift nor a trading license popup is open.
        Assert.NotNull(Live<PopupDailyGift>());
        Assert.True(Static.canShowPopupCustomOfferSessionStart);
        Live<PopupDailyGift>().Close_OnClick();
        Engine.Run(1f);
        Assert.Null(Live<PopupDailyGift>());
        Assert.Null(Live<TradingLicensePopup>());
        // The offer took its turn (it opens only when a pack fits the player).
        Assert.False(Static.canShowPopupCustomOfferSessionStart);
    }

    [Fact]
    public void CampaignLevelsStartThroughTheConfirmAndEndlessOnceUnlocked()
    {
        Home();
        var home = Live<UIHomeController>();
        home.OnClickUIHome(Field<Button>(home, "btnPlay"));
        Engine.Step();
        var map = Live<TabPlayMode>();
        // Level 2 is open after level 1 but needs two stars.
        GameData.Instance.dataKeeper.UpdateLevelProgress(1, true, true, false, false);
        // No confirm popup appears, meaning the map refused the click.
        map.Level_OnClick(2);
        Engine.Step();
        Assert.Null(Live<PopupLevelConfirm>());
        // The map holds 10 levels: with all 10 won, level 11 stays shut.
        for (int i = 1; i <= 10; i++) GameData.Instance.dataKeeper.UpdateLevelProgress(i, true, true, true, true);
        map.Level_OnClick(11);
        Engine.Step();
        Assert.Null(Live<PopupLevelConfirm>());
        // Level 1 opens the confirm popup showing "1", and Play loads SceneIngame with
        // CurrentLevel 1.
        map.Level_OnClick(1);
        Engine.Step();
        var confirm = Live<PopupLevelConfirm>();
        Assert.Equal("1", Field<Text>(confirm, "txtLevel").text);
        confirm.Play_OnClick();
        Engine.Run(1f);
        Assert.Equal("SceneIngame", SceneManager.GetActiveScene().name);
        Assert.Equal(1, UIPlayerInfor.Instance.CurrentLevel);

        // Before their unlock levels, Endless leaves the mode at CAMPAIGN, and neither PlayEndless
        // nor HardCampaign moves the game off SceneHome.
        Menu();
        Live<UIHomeController>().Endless_OnClick();
        Engine.Step();
        Assert.Equal(MODE_PLAY.CAMPAIGN, UIPlayerInfor.Instance.CurModePlay);
        Live<TabPlayMode>().PlayEndless_OnClick();
        Live<TabPlayMode>().HardCampaign_OnClick();
        Engine.Run(1f);
        Assert.Equal("SceneHome", SceneManager.GetActiveScene().name);
        Assert.Equal(MODE_PLAY.CAMPAIGN, UIPlayerInfor.Instance.CurModePlay);

        // Both unlock levels are set. The menu is rebuilt, and the hard campaign's level 1 then
        // loads SceneHardMode through the same confirm popup.
        GameData.Instance.dataKeeper.SetCurrentLevelUnlock(UIConfig.Instance.GetUnlockConfig().GetLevelUnlockProgress(UNLOCK_PROGRESS.UNLOCK_CAMPAIGN_HARD));
        GameData.Instance.dataKeeper.SetCurrentLevelUnlock(UIConfig.Instance.GetUnlockConfig().GetLevelUnlockProgress(UNLOCK_PROGRESS.UNLOCK_ENDLESS));
        Menu();
        Live<UIHomeController>().OnClickUIHome(Field<Button>(Live<UIHomeController>(), "btnPlay"));
        Engine.Step();
        Live<TabPlayMode>().HardCampaign_OnClick();
        Live<TabPlayMode>().Level_OnClick(1);
        Engine.Step();
        Live<PopupLevelConfirm>().Play_OnClick();
        Engine.Run(1f);
        Assert.Equal("SceneHardMode", SceneManager.GetActiveScene().name);

        Menu();
        // Once unlocked, Endless switches the mode to ENDLESS, and PlayEndless loads SceneEndless.
        Live<UIHomeController>().Endless_OnClick();
        Engine.Step();
        Assert.Equal(MODE_PLAY.ENDLESS, UIPlayerInfor.Instance.CurModePlay);
        Live<TabPlayMode>().PlayEndless_OnClick();
        Engine.Run(1f);
        Assert.Equal("SceneEndless", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ShipFromTheCarouselAndDronesAreKept()
    {
        var nav = Home();
        var keeper = GameData.Instance.dataKeeper;
        // Adding exactly the configured piece count lets ship 1 unlock, and Falcon is unlocked so
        // it can be picked as a drone.
        UIPlayerInfor.Instance.AddShipPiece(1, UIConfig.Instance.GetUpgradeConfig().GetShipConfig(1).num_peice_to_unlock);
        Assert.True(UIPlayerInfor.Instance.UnlockShip(1));
        keeper.UnlockDrone(DRONE_NAME.Falcon);

        nav.SwitchTab(TAB_TYPE.TAB_UPGRADE);
        Engine.Run(1f);
        var slider = Live<SliderSelectShip>();
        // A press, a touch moved 70 to the left and a release on the slider move the selection
        // from ship 0 to ship 1.
        slider.OnPointerDown(null);
        Input.SetTouches(new Touch { phase = TouchPhase.Began });
        Engine.Step();
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(-70, 0) });
        Engine.Step();
        Input.SetTouches(new Touch { phase = TouchPhase.Ended });
        Engine.Run(1f);
        Assert.Equal(1, keeper.CurrentSelectedShipId);

        // In the picker, Falcon goes to the first slot and Hornet, never unlocked here, to the
        // second. Picking ship 2 and then ship 0 leaves ship 0, whose preview sprite the confirm
        // popup shows.
        var confirm = LayerManager.CreateLayer<PopupLevelConfirm>();
        confirm.Show(LAYER_TYPE.POPUP);
        confirm.SelectShipDrone_OnClick();
        Engine.Step();
        var choice = Live<SelectShipDroneController>();
        choice.Drone1OnClick((int)DRONE_NAME.Falcon);
        choice.Drone2OnClick((int)DRONE_NAME.Hornet);
        choice.ShipOnClick(2);
        choice.ShipOnClick(0);
        Assert.Equal("Falcon", Field<Text>(choice, "txtDrone1").text);
        Assert.Equal(UIConfig.Instance.GetUpgradeConfig().GetSpritePreShow(0), Field<Image>(confirm, "imgShip").sprite);

        // Losing focus, resetting and booting again shows only what was saved: ship 0, Falcon in
        // the first slot, and the second slot Empty.
        Engine.SendApplicationFocus(false);
        Engine.Reset();
        Boot();
        Assert.Equal(0, GameData.Instance.dataKeeper.CurrentSelectedShipId);
        Assert.Equal(DRONE_NAME.Falcon, GameData.Instance.dataKeeper.SelectedDrone(0));
        Assert.Equal(DRONE_NAME.Empty, GameData.Instance.dataKeeper.SelectedDrone(1));

        // A saved choice other than the first ship stays chosen when the carousel opens.
        GameData.Instance.dataKeeper.SetCurrentSelectedShipId(1);
        Menu().SwitchTab(TAB_TYPE.TAB_UPGRADE);
        Engine.Run(1f);
        Assert.Equal(1, GameData.Instance.dataKeeper.CurrentSelectedShipId);
    }

    [Fact]
    public void HomeAndCarouselLeaveNoListenersOnceGone()
    {
        var nav = Home();
        // Switching tabs back and forth twice replaces the home and carousel screens. The
        // dispatcher's private listener table must still hold the live home controller.
        for (int i = 0; i < 2; i++)
        {
            nav.SwitchTab(TAB_TYPE.TAB_UPGRADE);
            Engine.Step();
            nav.SwitchTab(TAB_TYPE.TAB_PLAY);
            Engine.Step();
        }
        var listeners = Field<Dictionary<EventID, System.Action<object>>>(EventDispatcher.Instance, "listeners");
        var targets = listeners.Values.Where(a => a != null).SelectMany(a => a.GetInvocationList()).Select(d => d.Target).ToList();
        Assert.Contains(Live<UIHomeController>(), targets);
        // The cast to UnityEngine.Object makes == null true for destroyed objects, so this fails
        // if a gone home or carousel screen left a listener behind.
        Assert.DoesNotContain(targets, t => (t is UIHomeController || t is SliderSelectShip) && (UnityEngine.Object)t == null);
    }

    [Fact]
    public void SettingsAreKeptAndTheLanguageChangesTheTexts()
    {
        var nav = Home();
        nav.Setting_OnClick();
        Engine.Step();
        var settings = Live<UISettingController>();
        // Sound, music and control style are each toggled once. After the panel closes,
        // PlayerPrefs must hold 0 for each; 1 is only the value read back if a key were unset.
        settings.SoundOnClick();
        settings.MusicOnclick();
        settings.ControlOnclick();
        settings.ButtonCloseOnclick();
        Engine.Step();
        Assert.Null(Live<UISettingController>());
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("MusicOn", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("ControlStyle", 1));

        nav.Setting_OnClick();
        Engine.Step();
        settings = Live<UISettingController>();
        Assert.True(Field<GameObject>(settings, "btSound").transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal("Sound On", Field<Text>(settings, "txtSoundOn").text);
        settings.ChangeLaguage_OnClick();
        Engine.Step();
        var language = Live<PopupSettingLaguage>();
        // Pressing option 1 twice must still leave its toggle on. After Done, the reopened panel
        // shows its sound label in that language.
        language.ChangeStatus_OnClick(1);
        language.ChangeStatus_OnClick(1);
        Assert.True(Field<List<Toggle>>(language, "listToggle")[1].isOn);
        language.Done_OnClick();
        nav.Setting_OnClick();
        Engine.Step();
        Assert.Equal("Âm thanh Bật", Field<Text>(Live<UISettingController>(), "txtSoundOn").text);

        Live<UISettingController>().CreditsOnClick();
        Engine.Step();
        // The credits and customer support popups are found by the names their spawned clones get.
        Assert.NotNull(GameObject.Find("popup_credits(Clone)"));
        nav.Setting_OnClick();
        Engine.Step();
        Live<UISettingController>().CustomerSupport();
        Engine.Step();
        Assert.NotNull(GameObject.Find("popup_customer_support(Clone)"));
    }

    [Fact]
    public void ProfileShowsProgressAndKeepsTheEditedName()
    {
        var nav = Home();
        // Level 1 is marked with the flags given, endless wave 7 is saved and gun 0 is upgraded
        // once. The profile then shows 2 stars, max level 1, wave 7, "Lv 1" and a single Pip under
        // trainingGunUpgrade, and the pilot card repeats the stars and wave.
        GameData.Instance.dataKeeper.UpdateLevelProgress(1, true, true, true, false);
        GameData.Instance.dataKeeper.SaveHighestEndlessPassedWave(7);
        GameData.Instance.dataKeeper.GunUpgradeLevelUp(0);

        nav.ShowPlayerInfor_OnClick();
        Engine.Step();
        var profile = Live<PopupUserInfor>();
        Assert.Equal("2", Field<Text>(profile, "lb_campaign_stars").text);
        Assert.Equal("1", Field<Text>(profile, "lb_campaign_max_level").text);
        Assert.Equal("7", Field<Text>(profile, "lb_endless_highest_wave").text);
        Assert.Equal("Lv 1", profile.GetComponentsInChildren<Text>().First(t => t.text.StartsWith("Lv")).text);
        var pip = Assert.Single(profile.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("Pip"));
        Assert.Equal(Field<Transform>(profile, "trainingGunUpgrade"), pip.parent.parent);
        var pilot = Live<UpdateInfoPilot>();
        Assert.Equal("2", Field<Text>(pilot, "stars").text);
        Assert.Equal("7", Field<Text>(pilot, "endless").text);

        // A fresh player is named "Pilot". Ending an edit with "Ace" saves it and updates the
        // pilot card, while ending with empty text puts "Ace" back and keeps the saved name.
        var input = Field<InputField>(profile.GetComponent<EditTextPlayerNameController>(), "nameInputField");
        Assert.Equal("Pilot", input.text);
        input.text = "Ace";
        input.onEndEdit.Invoke(input.text);
        Assert.Equal("Ace", GameData.Instance.dataKeeper.GetPlayerFbName());
        Assert.Equal("Ace", Field<Text>(pilot, "pilotName").text);
        profile.Close_OnClick();
        Engine.Step();
        nav.ShowPlayerInfor_OnClick();
        Engine.Step();
        input = Field<InputField>(Live<EditTextPlayerNameController>(), "nameInputField");
        input.text = "";
        input.onEndEdit.Invoke(input.text);
        Assert.Equal("Ace", input.text);
        Assert.Equal("Ace", GameData.Instance.dataKeeper.GetPlayerFbName());
    }

    [Fact]
    public void BackOnHomeAsksToQuitAndTheAnnouncementCloses()
    {
        Home();
        // Not while another dialog (the daily gift) is open.
        Input.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.Null(Live<QuitPopup>());
        Transform days = Field<Transform>(Live<PopupDailyGift>(), "listDay");
        // Child 14 of listDay must show the sumReward of gift config 14 in its second child's
        // text.
        Assert.Equal(UIConfig.Instance.GetDailyGiftConfig().GetGiftConfig(14).sumReward.ToString(), days.GetChild(14).GetChild(1).GetComponent<Text>().text);
        Live<PopupDailyGift>().Close_OnClick();
        // Then the session's offer comes in turn.
        Engine.Run(0.1f);
        Live<PopupCustomOfferController>().Close_OnClick();
        Engine.Step();
        // With both popups closed, Escape opens the quit popup, and No closes it.
        Input.PressKey(KeyCode.Escape);
        Engine.Step();
        Live<QuitPopup>().No();
        Engine.Step();
        Assert.Null(Live<QuitPopup>());

        // The announcement opened from home is gone one frame after its close button.
        Live<UIHomeController>().ShowAnnounce_OnClick();
        Engine.Step();
        Live<PopupAnnounce>().Close_OnClick();
        Engine.Step();
        Assert.Null(Live<PopupAnnounce>());
    }
}
