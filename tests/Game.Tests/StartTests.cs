using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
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
        Assert.True(PlayerPrefs.HasKey("02"));
        Assert.True(GameData.Instance.dataKeeper.GetEnableTutorial());
    }

    [Fact]
    public void ReturningPlayerBootsIntoHomeShowingCurrencyAndSwitchesLayers()
    {
        TestWorld.Fresh();
        Boot();
        GameData.Instance.dataKeeper.PlayLevel(1);
        Engine.Reset();

        Boot();

        Assert.Equal("SceneHome", SceneManager.GetActiveScene().name);
        var texts = Object.FindObjectsOfType<Text>();
        Assert.Equal(Static.FormatNumberAddChar(GameData.Instance.dataKeeper.Gold, ",", 999999999), texts.First(t => t.name == "lb_gold").text);
        Assert.Equal(Static.FormatNumberAddChar(GameData.Instance.dataKeeper.Crystal, ",", 999999), texts.First(t => t.name == "lb_ruby").text);
        Assert.NotNull(Object.FindObjectOfType<UIHomeController>());
        UINavigatorController.instance.SwitchToPlay(MODE_PLAY.CAMPAIGN, false);
        Engine.Step();
        Assert.NotNull(Object.FindObjectOfType<TabPlayMode>());
        Assert.Null(Object.FindObjectOfType<UIHomeController>());
    }

    [Fact]
    public void TestModeAsksTheModeAndNightmareOpensHardMode()
    {
        TestWorld.Fresh();
        PlayerPrefs.SetInt("testmode", 1);

        Boot();
        Assert.Equal("SceneStart", SceneManager.GetActiveScene().name);
        QuestionPopup.Instance.OnNoClick();
        Engine.Step();

        Assert.Equal("SceneHardMode", SceneManager.GetActiveScene().name);
    }
}
