/*
 * Drives the upgrade tab of a booted game through its own buttons and handlers, then checks what
 * each action charged against the save held by DataKeeper. Tab boots a fresh world and raises the
 * unlocked level to the one that opens ship upgrades. It then switches the menu to that tab and
 * runs a second so the tab builds before returning the live controller. Tests set gold or part
 * counts directly, press buttons through onClick or the OnClick methods, and read levels,
 * quantities and the txtShipInfo text back. Costs are inferred from the numbers the asserts
 * expect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static TestWorld;

public class UpgradeTests
{
    // A booted game on the upgrade tab, opened as its tab button opens it.
    static UIUpgradeController Tab()
    {
        Fresh();
        Boot();
        // Raising the unlocked level to the value UNLOCK_UPGRADESHIP needs opens the tab the way
        // game progress would.
        GameData.Instance.dataKeeper.SetCurrentLevelUnlock(UIConfig.Instance.GetUnlockConfig().GetLevelUnlockProgress(UNLOCK_PROGRESS.UNLOCK_UPGRADESHIP));
        Menu().SwitchTab(TAB_TYPE.TAB_UPGRADE);
        Engine.Run(1f);
        return Live<UIUpgradeController>();
    }

    static DataKeeper Keeper => GameData.Instance.dataKeeper;

    /// <summary>
    /// Part counts are stored as items keyed by the enum's name, so ToString gives the same key the
    /// game reads.
    /// </summary>
    static void SetParts(ITEM_NAME part, int value)
    {
        Keeper.SetItemQuantity(part.ToString(), value);
    }

    [Fact]
    public void UpgradeTakesGoldForTheSelectedShipAndRefusesWhenShort()
    {
        var tab = Tab();
        // Adds the difference, so gold is exactly 250 whatever the boot left.
        UIPlayerInfor.Instance.AddGold(250 - Keeper.Gold);
        var upgrade = Field<Button>(tab, "btnUpgrade");
        Assert.StartsWith("Lv 1  gold 100  pieces", Field<Text>(tab, "txtShipInfo").text);
        // Two upgrades cost 100 and then 120, taking 250 down to 30 and the ship to Lv 3. Lv 3
        // then asks 144, more than 30, so the third press changes nothing.
        upgrade.onClick.Invoke();
        upgrade.onClick.Invoke();
        Assert.Equal(3, Keeper.GetShipLevel(0));
        Assert.Equal(30, Keeper.Gold);
        // Each successful upgrade advances the UPGRADE spend quest by one, so two presses give 2.
        Assert.Equal(2, GameData.Instance.questKeeper.GetQuest(QUEST_SPEND.UPGRADE.ToString()).progress);
        Assert.StartsWith("Lv 3  gold 144  pieces", Field<Text>(tab, "txtShipInfo").text);

        upgrade.onClick.Invoke();
        Assert.Equal(3, Keeper.GetShipLevel(0));
        Assert.Equal(30, Keeper.Gold);

        // The day's gift waited for the upgrade tutorial, which a ship at Lv 3 ends.
        Assert.Null(Live<PopupDailyGift>());
        // Calling Menu again is what brings up the daily gift popup.
        Menu();
        Assert.NotNull(Live<PopupDailyGift>());
    }

    [Fact]
    public void EvolveTakesPiecesAndRefusesWhenShort()
    {
        var tab = Tab();
        // One evolve from 25 Valiant pieces leaves 5, so it costs 20. The second press, with only
        // 5, leaves the evolve and the count unchanged.
        SetParts(ITEM_NAME.VALIANT_PIECES, 25);
        var evolve = Field<Button>(tab, "btnEvolve");
        evolve.onClick.Invoke();
        Assert.Equal(1, Keeper.GetShipEvolve(0));
        Assert.Equal("Lv 1  gold 100  pieces 5", Field<Text>(tab, "txtShipInfo").text);

        evolve.onClick.Invoke();
        Assert.Equal(1, Keeper.GetShipEvolve(0));
        Assert.Equal(5, UIPlayerInfor.Instance.GetShipPieceQuantity(0));
    }

    [Fact]
    public void ShipUnlockedWithPiecesJoinsTheCarouselAndIsShownWhenSelected()
    {
        var tab = Tab();
        // The carousel's child count before unlocking is the baseline for counting the unlocked
        // ship.
        var ships = Live<SliderSelectShip>().transform;
        int shown = ships.childCount;
        SetParts(ITEM_NAME.SPITFIRE_PIECES, 12);
        SetParts(ITEM_NAME.REDTAIL_PIECES, 9);
        // With 12 Spitfire and 9 Redtail pieces, ship 2 refuses while ship 1 unlocks. Only ship 1
        // is added to the carousel and gets ship info.
        Assert.False(UIPlayerInfor.Instance.UnlockShip(2));
        Assert.True(UIPlayerInfor.Instance.UnlockShip(1));
        Assert.Equal(shown + 1, ships.childCount);
        Assert.Null(Keeper.GetShipInfo(2));

        // Changing only the selected ship id must refresh txtShipInfo, with no button pressed on
        // the tab.
        Keeper.SetCurrentSelectedShipId(1);
        Assert.Equal("Lv 1  gold 100  pieces 2", Field<Text>(tab, "txtShipInfo").text);
    }

    [Fact]
    public void TriedShipFliesTheTestFlightThenReturnsToTheUpgradeTab()
    {
        // Trying ship index 2 should load SceneTestShip flying the ship keyed Ship03.
        Tab().TryShip_OnClick(2);
        Engine.Run(3f);
        var gc = GameController.Instance;
        Assert.Equal("SceneTestShip", SceneManager.GetActiveScene().name);
        Assert.Equal(GameData.Instance.ships["Ship03"].shipName, gc.PlayerShip.CurrentShip.name);

        // The shield is turned off first so that the hit lands on the ship.
        gc.PlayerShip.TurnOffShield();
        gc.PlayerShip.ShipGetHit();
        // The revive countdown runs out, which ends a test flight.
        Engine.Run(15f);
        // After the flight ends, the game returns to SceneHome with the upgrade tab active again.
        Assert.Equal("SceneHome", SceneManager.GetActiveScene().name);
        Assert.True(Live<UIUpgradeController>().gameObject.activeInHierarchy);
    }

    [Fact]
    public void DroneUnlocksWithItsPartsAndRefusesWhenShort()
    {
        var tab = Tab();
        // Nine Falcon parts are too few. With 12, the unlock succeeds and leaves 2, so it costs
        // 10.
        SetParts(ITEM_NAME.FALCON_PART, 9);
        tab.UnlockDrone_OnClick((int)DRONE_NAME.Falcon);
        Assert.Null(Keeper.GetDroneI(DRONE_NAME.Falcon));

        SetParts(ITEM_NAME.FALCON_PART, 12);
        tab.UnlockDrone_OnClick((int)DRONE_NAME.Falcon);
        Assert.NotNull(Keeper.GetDroneI(DRONE_NAME.Falcon));
        Assert.Equal(2, Keeper.GetItemQuantity(ITEM_NAME.FALCON_PART.ToString()));
    }

    [Fact]
    public void DroneEvolvesWithItsPartsUpToItsMaxEvolve()
    {
        var tab = Tab();
        Keeper.UnlockDrone(DRONE_NAME.Kestrel);
        // Nineteen Kestrel parts fail the first evolve, which needs 20.
        SetParts(ITEM_NAME.KESTREL_PART, 19);
        tab.EvolveDrone_OnClick((int)DRONE_NAME.Kestrel);
        Assert.Equal(0, Keeper.GetDroneEvolve(DRONE_NAME.Kestrel));

        SetParts(ITEM_NAME.KESTREL_PART, 1000);
        // Four presses from evolve 0 stop at 3, paying 20, 40 and 80 with the cost doubling each
        // step. The fourth press, past the max, takes no parts.
        for (int i = 0; i < 4; i++)
        {
            tab.EvolveDrone_OnClick((int)DRONE_NAME.Kestrel);
        }
        Assert.Equal(3, Keeper.GetDroneEvolve(DRONE_NAME.Kestrel));
        Assert.Equal(1000 - 20 - 40 - 80, Keeper.GetItemQuantity(ITEM_NAME.KESTREL_PART.ToString()));
    }
}
