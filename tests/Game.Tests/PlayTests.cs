using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
    // A new player boots into the first campaign level; the ship has flown in and the first wave is out.
    static GameController Play()
    {
        TestWorld.Fresh();
        SceneManager.LoadScene(Program.FirstScene);
        for (int i = 0; i < 30 && SceneManager.GetActiveScene().name != "SceneIngame"; i++)
        {
            Engine.Run(1f);
        }
        Engine.Run(1.5f);
        return GameController.Instance;
    }

    static void KillWave(GameController gc)
    {
        foreach (BaseEnemy enemy in gc.enemies.ToArray())
        {
            gc.RemoveEnemy(enemy, true);
        }
    }

    static T Live<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
    }

    [Fact]
    public void CampaignLevelPlaysItsWavesInOrderAndIsWon()
    {
        GameController gc = Play();
        Assert.Equal("SceneIngame", SceneManager.GetActiveScene().name);
        int gold = GameData.Instance.dataKeeper.Gold;
        Assert.Equal(0, gc.currentWaveIndex);
        Assert.NotEmpty(gc.enemies);
        Assert.Equal("Wave 1/2", Live<Text>("waveText").text);

        KillWave(gc);
        Engine.Run(3f);
        Assert.Equal(1, gc.currentWaveIndex);
        Assert.NotEmpty(gc.enemies);
        Assert.False(gc.isGameEnd);

        KillWave(gc);
        Engine.Run(8f);
        Assert.True(gc.isGameEnd);
        Assert.NotNull(Live<PopupVictory>("popupVictory"));
        Assert.NotNull(Live<Transform>("star1"));
        Assert.True(gc.collectedGold > 0);
        Assert.Equal(gold + gc.collectedGold, GameData.Instance.dataKeeper.Gold);
        Assert.True(GameData.Instance.dataKeeper.GetStarRatingByLevel(1) >= 1);
        Assert.Equal(2, GameData.Instance.dataKeeper.GetCurrentLevelUnlockProgression());
    }

    // The ship dies (a picked-up shield taken down first), unless an enemy has just killed it, and, 2 s later, the
    // revive offer shows.
    static PopupDieCountDown Die(GameController gc)
    {
        gc.PlayerShip.TurnOffShield();
        if (!gc.PlayerShip.isDead)
        {
            gc.PlayerShip.ShipGetHit();
        }
        Engine.Run(2.5f);
        return Live<PopupDieCountDown>("popupDieCountDown");
    }

    [Fact]
    public void DeathOffersRevivesAtRisingPricesThenDefeat()
    {
        GameController gc = Play();
        DataKeeper data = GameData.Instance.dataKeeper;
        PopupDieCountDown popup = Die(gc);
        Assert.NotNull(popup);
        // The first levels revive once for free.
        int crystal = data.Crystal;
        popup.Revive_OnClick();
        Engine.Run(3f);
        Assert.Equal(crystal, data.Crystal);
        Assert.Equal(2, UINaviInGame.Instance.reviveCount);

        UIPlayerInfor.Instance.AddCrystal(3 - data.Crystal);
        popup = Die(gc);
        Assert.Equal("2", Live<Text>("lb_price_revive").text);
        popup.Revive_OnClick();
        Engine.Run(3f);
        Assert.Equal(1, data.Crystal);

        // 4 crystals are asked now: refused, and the crystal purchase is offered; it fails, and the defeat follows.
        popup = Die(gc);
        Assert.Equal("4", Live<Text>("lb_price_revive").text);
        Assert.False(Live<Button>("btn_Revive").interactable);
        Assert.NotNull(Live<Transform>("btBuyIap"));
        popup.BuyCrystalOnclick();
        Engine.Run(2f);
        Assert.Null(Live<PopupDieCountDown>("popupDieCountDown"));
        Assert.NotNull(Live<PopupDefeat>("popupLose"));
        Assert.True(gc.GameOver);
        Assert.Equal(1, data.Crystal);
        Live<PopupDefeat>("popupLose").MainMenu_OnClick();
        Engine.Run(3f);
        Assert.Equal("LevelMap", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ALevelEndingWhileTheShipIsDeadRevivesItAndIsWonOnce()
    {
        GameController gc = Play();
        KillWave(gc);
        Engine.Run(3f);
        int gold = GameData.Instance.dataKeeper.Gold;
        // The ship is shot down as the last wave is cleared: its exit revives it, and no revive offer shows.
        gc.PlayerShip.TurnOffShield();
        gc.PlayerShip.ShipGetHit();
        KillWave(gc);
        Engine.Run(8f);
        Assert.False(gc.PlayerShip.isDead);
        Assert.Null(Live<PopupDieCountDown>("popupDieCountDown"));
        Assert.NotNull(Live<PopupVictory>("popupVictory"));
        Assert.True(gc.FailConditionTwo);
        Assert.Equal(gold + gc.collectedGold, GameData.Instance.dataKeeper.Gold);
    }

    [Fact]
    public void AnEnemyShotAgainTheFrameItsCooldownEndsWaitsItWhole()
    {
        GameController gc = Play();
        BaseEnemy enemy = gc.enemies.First(e => e is Worker);
        Attack attack = (Attack)enemy.behaviors[BehaviorType.Shoot];
        // Killed while it charges its shot, it comes back from the pool with the rest of its cooldown.
        attack.Action(ActionType.Shoot);
        Engine.Run(0.2f);
        gc.RemoveEnemy(enemy, true);
        Assert.Same(enemy.gameObject, Pooling.Instance.SpawnEnemy(enemy.enemyName));
        while (!attack.isFree())
        {
            Engine.Step();
        }
        // Shot again in the frame its cooldown ran out, it waits its whole 0.5 s once more.
        attack.Action(ActionType.Shoot);
        Engine.Run(0.3f);
        Assert.True(TestWorld.Field<float>(attack, "coolDown") > 0.1f);
    }

    [Fact]
    public void ABossShakesTheCameraAsHardAsItAsks()
    {
        Play();
        Transform cam = Camera.main.transform;
        Vector3 rest = cam.localPosition;
        CameraShake.Instance.Shake(1f, 0.2f);
        float most = 0f;
        for (int i = 0; i < 30; i++)
        {
            Engine.Step();
            most = Mathf.Max(most, (cam.localPosition - rest).magnitude);
        }
        Assert.True(most > 0.05f);
    }

    // From the play scene the game's fader opens another screen; its scene is built and has run a moment.
    static GameController Enter(SCREEN_NAME screen, string scene)
    {
        FaderScene.Instance.GotoScreen(screen);
        for (int i = 0; i < 10 && SceneManager.GetActiveScene().name != scene; i++)
        {
            Engine.Run(1f);
        }
        Engine.Run(1.5f);
        return GameController.Instance;
    }

    [Fact]
    public void PauseMenuResumesTogglesAndQuits()
    {
        GameController gc = Play();
        UINaviInGame.Instance.ShowPopupMenu();
        Engine.Step();
        PopupMenuInGame menu = Live<PopupMenuInGame>("popupMenu");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(gc.pausing);
        Assert.Equal("Level 1 - Wave 1/2", Live<Text>("level_infor").text);

        bool sound = SoundManager.Instance.SoundOn;
        Toggle toggle = Live<Toggle>("tog_sound");
        toggle.isOn = !toggle.isOn;
        menu.Toogle_OnCLick(toggle);
        Assert.Equal(!sound, SoundManager.Instance.SoundOn);
        toggle = Live<Toggle>("tog_control");
        toggle.isOn = false;
        menu.Toogle_OnCLick(toggle);
        Assert.False(gc.PlayerShip.ControlStyleA);

        menu.Resume_OnClick();
        Engine.Step();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(gc.pausing);
        Assert.Null(Live<PopupMenuInGame>("popupMenu"));

        UINaviInGame.Instance.ShowPopupMenu();
        Engine.Step();
        menu.Back_MainMenu();
        Engine.Run(3f);
        Assert.Contains(SceneManager.GetActiveScene().name, new[] { "LevelMap", "SceneHome" });
    }

    [Fact]
    public void HardModeWinIsSavedAsHardAndATestShipRunGoesHome()
    {
        Play();
        GameController gc = Enter(SCREEN_NAME.HARDMODEPLAY, "SceneHardMode");
        Assert.True(gc.isHardMode);
        while (!gc.isGameEnd)
        {
            KillWave(gc);
            Engine.Run(3f);
        }
        Engine.Run(5f);
        Assert.NotNull(Live<PopupVictory>("popupVictory"));
        Assert.True(GameData.Instance.dataKeeper.GetStarRatingByLevel(1, true) >= 1);
        Assert.Equal(0, GameData.Instance.dataKeeper.GetStarRatingByLevel(1));

        int plays = GameData.Instance.dataKeeper.GetLevelPlayedTimes(1);
        gc = Enter(SCREEN_NAME.TESTSHIP, "SceneTestShip");
        Assert.True(gc.isTestShip);
        while (!gc.isGameEnd)
        {
            KillWave(gc);
            Engine.Run(3f);
        }
        Engine.Run(8f);
        Assert.Equal("SceneHome", SceneManager.GetActiveScene().name);
        Assert.Equal(plays, GameData.Instance.dataKeeper.GetLevelPlayedTimes(1));
    }

    [Fact]
    public void EndlessWavesGoOnWithBossesUntilGameOverWithRecord()
    {
        Play();
        var gc = (EndlessController)Enter(SCREEN_NAME.ENDLESSPLAY, "SceneEndless");
        int start = gc.CurrentWaveNumber;
        // The enemies' shots cannot end the run before the ship is made to die below.
        gc.PlayerShip.invulnerable = true;
        // A wave whose enemies all fly past the bottom ends on its own, so the waves are counted by the game's number.
        for (int played = 1; played <= 10; played = gc.CurrentWaveNumber - start + 1)
        {
            if (played % 5 == 0)
            {
                Assert.Equal(played == 5 ? WaveType.MiniBoss : WaveType.Boss, gc.CurrentGameWave.waveType);
            }
            for (int f = 0; f < 600 && gc.enemies.Count == 0; f++)
            {
                Engine.Step();
            }
            Assert.NotEmpty(gc.enemies);
            KillWave(gc);
            Engine.Run(played % 5 == 0 ? 6f : 3f);
        }
        Assert.True(gc.CurrentWaveNumber >= start + 10);
        Assert.True(gc.collectedGold > 0);

        int gold = GameData.Instance.dataKeeper.Gold;
        gc.PlayerShip.invulnerable = false;
        Die(gc).Surrender_OnClick();
        Engine.Run(5f);
        Assert.NotNull(Live<PopupGameOverEndless>("popupGameOverEndless"));
        Assert.Equal(gc.CurrentWaveNumber, GameData.Instance.dataKeeper.GetHighestEndlessPassedWave());
        // The collected gold and the milestone rewards of ten waves passed are credited.
        Assert.True(GameData.Instance.dataKeeper.Gold > gold + gc.collectedGold);
    }
}
