/*
 * Drives the game's online features end to end against a local game server that starts once for
 * the whole class: account binding and logout, restoring a server save on a second device, gift
 * codes, the leaderboard and rewarded ads. Each test starts from TestWorld.Fresh, boots to the
 * main menu and works the UI through live controllers. It steps the engine so that coroutines and
 * server replies land before anything is asserted. Login, the test user and a forced ad error are
 * global, so Dispose resets them after every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static TestWorld;

public class OnlineTests : IDisposable
{
    // The game server stand-in on a free port of this machine, found by the game through GAME_SERVER_URL.
    static OnlineTests()
    {
        // Binding to port 0 lets the OS choose an unused port. The probe is stopped again so the
        // port is free for the server, and the variable is set before Server.Start runs.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
        GameServer.Server.Start();
    }

    public void Dispose()
    {
        // Without these resets the next test would boot already logged in, or with every rewarded
        // ad failing to show.
        FB.LogOut();
        FB.SetTestUser(null, null);
        GoogleMobileAds.Api.RewardedAd.SetTestShowError(null);
    }

    // A booted game on the main menu, with the canvas that popups go under.
    static UINavigatorController Boot()
    {
        // This call is qualified because an unqualified Boot here would call this method itself.
        TestWorld.Boot();
        return Menu();
    }

    // Another phone on the same server: this data folder less its PlayerPrefs.
    static UINavigatorController NewDevice(string dir)
    {
        // Logging out first keeps the old session from carrying over. Deleting only
        // playerprefs.json drops the locally kept values, such as gold, and leaves the rest of the
        // folder, so a later login is the only way the save can come back.
        FB.LogOut();
        File.Delete(System.IO.Path.Combine(dir, "playerprefs.json"));
        Engine.Reset();
        return Boot();
    }

    static void Login(string id, string name, params string[] friends)
    {
        // With a null id and name the login yields no account. Otherwise the friend ids become the
        // account's friend list.
        FB.SetTestUser(id, name, friends);
        Live<UIHomeController>().SaveFbOnClick(null);
        // One step lets the confirm popup open before its button is pressed. The half second
        // afterwards gives the server round trip time to finish.
        Engine.Step();
        Live<PopupConfirmSaveFb>().BindButton();
        Engine.Run(0.5f);
    }

    [Fact]
    public void LoginFromHomeBindsTheAccountAndLogoutClearsIt()
    {
        TestWorld.Fresh();
        Boot();
        GameObject loginButton = Field<GameObject>(Live<UIHomeController>(), "btLoginFB");
        // A failed login binds nothing: the leaderboard id stays empty and the login button stays
        // visible.
        Login(null, null);
        Assert.Equal(string.Empty, PlayerPrefs.GetString("fbid_leaderboard", string.Empty));
        Assert.True(loginButton.activeSelf);

        Login("1001", "Ann Pilot", "1002", "1003");
        Assert.Equal("1001", PlayerPrefs.GetString("fbid_leaderboard"));
        // The friend ids come back in the order they were passed.
        Assert.Equal(new[] { "1002", "1003" }, GameData.Instance.dataKeeper.GetListFriendsFB());
        Assert.Equal("Ann Pilot", PlayerPrefs.GetString("fbname"));
        Assert.Equal("Ann Pilot", GameData.Instance.dataKeeper.GetPlayerFbName());
        Assert.True(SyncDataManager.Instance.HaveUEverSyncFBBefore);
        Assert.False(loginButton.activeSelf);
        Assert.Equal("Ann Pilot", Assert.Single(LeaderboardStatic.__LIST_LEADERBOARD_GLOBAL__).name);
        Assert.Equal("1001", FBManager.Instance.myFacebookId);

        // Logout clears the stored id and shows the button again, and GetUserName then reports
        // null.
        FBManager.Instance.Logout();
        Assert.False(FB.IsLoggedIn);
        Assert.Equal(string.Empty, PlayerPrefs.GetString("fbid_leaderboard"));
        Assert.True(loginButton.activeSelf);
        string name = null;
        FBManager.Instance.GetUserName(n => name = n);
        Assert.Null(name);

        // A new login after logout replaces the id, so nothing of 1001 is left behind.
        Login("1004", "Cy");
        Assert.Equal("1004", FBManager.Instance.myFacebookId);
        FBManager.Instance.GetUserName(n => name = n);
        Assert.Equal("Cy", name);
    }

    [Fact]
    public void ANewDeviceOffersTheServerCopyAfterLoginAndRestoresIt()
    {
        string dir = TestWorld.Fresh();
        Boot();
        // The extra gold is made before login, so it is part of the copy uploaded for account
        // 2002.
        UIPlayerInfor.Instance.AddGold(5000);
        int gold = GameData.Instance.dataKeeper.Gold;
        Login("2002", "Bo");

        NewDevice(dir);
        // The new device starts without that gold, which shows the local save really was dropped.
        Assert.NotEqual(gold, GameData.Instance.dataKeeper.Gold);
        Login("2002", "Bo");
        // Logging in with the same id asks whether to take the server copy, and names its gold in
        // the question.
        Assert.Contains(gold + " gold", QuestionPopup.Instance.message.text);
        QuestionPopup.Instance.OnYesClick();
        Engine.Run(1f);
        Assert.Equal(gold, GameData.Instance.dataKeeper.Gold);
        Assert.NotNull(Live<UIHomeController>());
        Engine.Reset();
        Boot();
        // After a restart the restored gold is still there, so the restore was written to the
        // local save.
        Assert.Equal(gold, GameData.Instance.dataKeeper.Gold);
    }

    static string Redeem(UINavigatorController nav, string code)
    {
        // The path is settings, then the gift code popup, whose child 0 is the input and child 1
        // the submit button. The function returns the toast text, or null when no toast appears,
        // which is what an accepted code does.
        nav.Setting_OnClick();
        Engine.Step();
        Live<UISettingController>().GiftCodeOnClick();
        Transform popup = CreateInstance<CreateGiftCode>.Instance.m_Transf;
        popup.GetChild(0).GetComponent<InputField>().text = code;
        popup.GetChild(1).GetComponent<Button>().onClick.Invoke();
        Engine.Run(0.5f);
        var toast = Live<ToastMessageController>();
        return toast == null ? null : Field<Text>(toast, "content").text;
    }

    [Fact]
    public void AGiftCodeIsRedeemedOnceAndUnknownOrUsedCodesAreRefused()
    {
        TestWorld.Fresh();
        UINavigatorController nav = Boot();
        DataKeeper data = GameData.Instance.dataKeeper;
        int gold = data.Gold, crystal = data.Crystal;

        Assert.Null(Redeem(nav, "WELCOME"));
        // WELCOME grants 1000 gold and 20 crystal.
        Assert.Equal(gold + 1000, data.Gold);
        Assert.Equal(crystal + 20, data.Crystal);
        var shown = Field<GameObject>(Live<PopupReceivedGiftCodeController>(), "contentView").GetComponentsInChildren<Text>().Select(t => t.text);
        // The received popup lists crystal before gold, with a thousands separator: "x1,000".
        Assert.Equal(new[] { "x20", "x1,000" }, shown);

        Assert.Equal("This gift code has already been used", Redeem(nav, "WELCOME"));
        Assert.Equal("Invalid gift code", Redeem(nav, "NOSUCHCODE"));
        // Refused codes leave both balances as they were.
        Assert.Equal(gold + 1000, data.Gold);
        Assert.Equal(crystal + 20, data.Crystal);
    }

    [Fact]
    public void TheLeaderboardShowsTheServersEntriesAndOpensAPilotsProfile()
    {
        string dir = TestWorld.Fresh();
        Boot();
        DataKeeper data = GameData.Instance.dataKeeper;
        // The first device becomes "Rival". It clears level 1 with every flag set, upgrades ship 0
        // twice and its gun once, then opens the board before the device is switched.
        data.SetPlayerFbName("Rival");
        data.UpdateLevelProgress(1, true, true, true, true);
        data.UpgradeShip(0);
        data.UpgradeShip(0);
        data.GunUpgradeLevelUp(0);
        Live<UIHomeController>().LeaderBoardOnClick();
        Engine.Step();
        string rivalStars = data.TotalStar.ToString(), rivalLevel = data.GetLevelMaxCurrent(false).ToString();

        NewDevice(dir);
        Assert.True(Field<GameObject>(Live<UIHomeController>(), "btLeaderboard").activeSelf);
        Live<UIHomeController>().LeaderBoardOnClick();
        Engine.Step();
        Transform global = CreateInstance<CreateLeaderboard>.Instance.m_Transf.GetChild(0);
        // The board holds two rows: Rival's, and the unnamed second device's, whose name starts
        // with "Pilot".
        Assert.Equal(2, global.childCount);
        Transform first = global.GetChild(0);
        // Each row's first three texts are its rank, name and total stars.
        Assert.Equal(new[] { "1", "Rival", rivalStars }, Enumerable.Range(0, 3).Select(i => first.GetChild(i).GetComponent<Text>().text));
        Assert.StartsWith("Pilot", global.GetChild(1).GetChild(1).GetComponent<Text>().text);

        // The rank-1 row is found by its child name "1", and its button opens that pilot's
        // profile.
        global.Find("1").GetComponent<Button>().onClick.Invoke();
        Engine.Step();
        var profile = Live<UserInfoOtherController>();
        Assert.Equal("Rival", Field<Text>(profile, "lb_user_name").text);
        Assert.Equal(rivalLevel, Field<Text>(profile, "lb_campaign_max_level").text);
        // Two UpgradeShip calls on ship 0 show as "Lv 3" on the profile's first ship card.
        Assert.Equal("Lv 3", Field<Transform>(profile, "listShips").GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void ARewardedAdFallsBackToTheGamesOwnScreenAndRewardsOnlyAfterItsCountdown()
    {
        TestWorld.Fresh();
        Boot();
        // A null value means the callback has not run yet, so the test can tell no answer apart
        // from a refusal.
        bool? rewarded = null;
        AdsManager.Instance.ShowRewardVideoAds(r => rewarded = r);
        // With no ad to play, the game shows its own ad screen within 5 s.
        Engine.Run(5f);
        var screen = Live<AdsSceneController>();
        Assert.NotNull(screen);
        // Closing before the countdown ends only asks for confirmation. Confirming in
        // DialogCloseVideo ends the ad unrewarded and removes the screen.
        screen.CloseAds();
        Assert.Null(rewarded);
        screen.DialogCloseVideo();
        Assert.False(rewarded);
        Assert.Null(Live<AdsSceneController>());

        rewarded = null;
        AdsManager.Instance.ShowRewardVideoAds(r => rewarded = r);
        // Once 31 s have passed the countdown is over, and closing the screen rewards the player.
        Engine.Run(31f);
        Assert.Null(rewarded);
        Live<AdsSceneController>().CloseAds();
        Assert.True(rewarded);
    }

    [Fact]
    public void ALoadedAdThatFailsToShowEndsUnrewardedAndIsDropped()
    {
        TestWorld.Fresh();
        // Every loaded ad now fails when it is shown.
        GoogleMobileAds.Api.RewardedAd.SetTestShowError("show failed");
        Boot();
        for (int i = 0; i < 2; i++)
        {
            bool? rewarded = null;
            AdsManager.Instance.ShowRewardVideoAds(r => rewarded = r);
            // One step is enough for the failure to report false and clear ShowingAds. The second
            // pass checks that the manager can take a new request, and neither pass opens the
            // game's own ad screen.
            Engine.Step();
            Assert.False(rewarded);
            Assert.False(AdsManager.Instance.ShowingAds);
        }
        Assert.Null(Live<AdsSceneController>());
    }
}
