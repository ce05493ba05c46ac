/*
 * Boots the game from its first scene and checks where each kind of player lands. A fresh player
 * goes straight into play, and a returning player reaches the home screen. The test-mode key or
 * the testers variable stops startup in the start scene. Each test first calls TestWorld.Fresh so
 * saved state from earlier tests does not carry over. Later steps call UI controller methods
 * directly and use Engine.Step to let one frame apply each change before asserting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Loads the first scene and runs four seconds of engine time, which these tests treat as long
    /// enough for startup to reach its target scene.
    /// </summary>
    static void Boot()
    {
        SceneManager.LoadScene(Program.FirstScene);
        Engine.Run(4f);
    }

    [Fact]
    public void NewPlayerBootsIntoPlayWithSaveAndTutorial()
    {
        TestWorld.Fresh();

        Boot();

        Assert.Equal("SceneIngame", SceneManager.GetActiveScene().name);
        // For a new player, startup leaves the key "02" set in PlayerPrefs and turns the tutorial
        // on.
        Assert.True(PlayerPrefs.HasKey("02"));
        Assert.True(GameData.Instance.dataKeeper.GetEnableTutorial());
    }

    [Fact]
    public void ReturningPlayerBootsIntoHomeShowingCurrencyAndSwitchesLayers()
    {
        TestWorld.Fresh();
        Boot();
        // Playing level 1 turns the fresh player into a returning one, and Engine.Reset runs
        // before the second boot.
        GameData.Instance.dataKeeper.PlayLevel(1);
        Engine.Reset();

        Boot();

        Assert.Equal("SceneHome", SceneManager.GetActiveScene().name);
        var texts = Object.FindObjectsOfType<Text>();
        // The expected text goes through the same Static.FormatNumberAddChar call, separator and
        // third argument, so only the values are compared and the test does not restate the
        // format.
        Assert.Equal(Static.FormatNumberAddChar(GameData.Instance.dataKeeper.Gold, ",", 999999999), texts.First(t => t.name == "lb_gold").text);
        Assert.Equal(Static.FormatNumberAddChar(GameData.Instance.dataKeeper.Crystal, ",", 999999), texts.First(t => t.name == "lb_ruby").text);
        Assert.NotNull(Object.FindObjectOfType<UIHomeController>());
        // Switching to campaign play should replace the home controller with the play-mode tab
        // after one frame.
        UINavigatorController.instance.SwitchToPlay(MODE_PLAY.CAMPAIGN, false);
        Engine.Step();
        Assert.NotNull(Object.FindObjectOfType<TabPlayMode>());
        Assert.Null(Object.FindObjectOfType<UIHomeController>());
    }

    [Fact]
    public void ANameSavedInTheProfileStaysThroughALanguageChange()
    {
        TestWorld.Fresh();
        Boot();
        var nav = TestWorld.Menu();
        nav.ShowPlayerInfor_OnClick();
        Engine.Step();
        // TestWorld.Field fetches the controller's nameInputField by name, and onEndEdit is
        // invoked by hand to commit the name as a finished edit would.
        var input = TestWorld.Field<InputField>(Object.FindObjectOfType<EditTextPlayerNameController>(), "nameInputField");
        input.text = "Ace";
        input.onEndEdit.Invoke(input.text);
        nav.Setting_OnClick();
        Engine.Step();
        Object.FindObjectOfType<UISettingController>().ChangeLaguage_OnClick();
        Engine.Step();
        // Choosing language 1 must leave the typed name in the field.
        Object.FindObjectOfType<PopupSettingLaguage>().ChangeStatus_OnClick(1);

        Assert.Equal("Ace", input.text);
    }

    [Fact]
    public void TestModeAsksTheModeAndNightmareOpensHardMode()
    {
        TestWorld.Fresh();
        // With testmode set before boot, startup stops in SceneStart and asks for a mode, and
        // answering No leads to SceneHardMode.
        PlayerPrefs.SetInt("testmode", 1);

        Boot();
        Assert.Equal("SceneStart", SceneManager.GetActiveScene().name);
        QuestionPopup.Instance.OnNoClick();
        Engine.Step();

        Assert.Equal("SceneHardMode", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TestersBuildWaitsOnTheConfigPanelWhoseValuesGoIntoTheGame()
    {
        TestWorld.Fresh();
        // The variable is set only around the scene load and cleared before the engine runs, so
        // the test relies on it being read while the scene loads.
        System.Environment.SetEnvironmentVariable("GAME_TESTERS", "1");
        SceneManager.LoadScene(Program.FirstScene);
        System.Environment.SetEnvironmentVariable("GAME_TESTERS", null);
        Engine.Run(4f);
        Assert.Equal("SceneStart", SceneManager.GetActiveScene().name);
        var panel = Object.FindObjectOfType<ConfigTestPanel>();
        TestWorld.Field<InputField>(panel, "goldIF").text = "5000";
        TestWorld.Field<InputField>(panel, "shipUnlockIF").text = "3";
        // Apply comes before Load so the typed 5000 gold and ship 3 are in the save when the game
        // scene loads.
        panel.ApplyButton();
        panel.LoadButton();
        Engine.Run(1f);

        Assert.Equal("SceneIngame", SceneManager.GetActiveScene().name);
        Assert.Equal(5000, GameData.Instance.dataKeeper.Gold);
        Assert.NotNull(GameData.Instance.dataKeeper.GetShipInfo(3));
    }

    [Fact]
    public void InventoryAssetToolWritesTheGameItemListIntoTheDataFolder()
    {
        // Fresh returns the folder the asset tool writes into, and one Step runs before the tool
        // is called.
        string dir = TestWorld.Fresh();
        SceneManager.LoadScene(Program.FirstScene);
        Engine.Step();
        MakeInventoryItem.CreateMyAsset();

        var written = JsonUtility.FromJson<InventoryItem>(System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "InventoryItem.json")));
        // Ship-piece names are compared as sequences, so the written list must match the ListItem
        // config in content and order.
        Assert.Equal(Resources.Load<InventoryItem>("Data/Configs/ListItem").listItemShipPiece.Select(i => i.itemName), written.listItemShipPiece.Select(i => i.itemName));
    }
}
