/*
 * Tests the ship in play: dragging in both control styles, each ship's weapon, pooled rockets,
 * trained and bought boosters, power-up pickups, drones and their attacks, and the
 * shield-then-death order. Play builds a fresh save, lets optional setup change it, loads the play
 * scene, seeds the level's random and runs 2 s for the ship to arrive. Enemy places a sturdy
 * pooled enemy where a test wants one and registers it with GameController. Most tests make the
 * ship invulnerable so that the level's own waves cannot end them, and all positions are in world
 * units.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static TestWorld;

public class ShipTests
{
    // A booted game, then a play scene whose ship has flown in; `before` sets up the save first. The level's dice are
    // seeded, so that its drops, and whether its waves fall in time, are the same each run.
    static ShipController Play(System.Action before = null)
    {
        TestWorld.Fresh();
        Boot();
        if (before != null)
        {
            // The setup runs on the booted save before the scene loads, so the level starts with
            // its changes.
            before();
        }
        SceneManager.LoadScene("SceneIngame");
        Program.SetField(GameController.Instance, "random", new System.Random(1));
        Engine.Run(2f);
        return GameController.Instance.PlayerShip;
    }

    static BaseEnemy Enemy(Vector3 at, float hp = 100000)
    {
        BaseEnemy enemy = Pooling.Instance.SpawnEnemy("Worker1").GetComponent<BaseEnemy>();
        // With 100000 health the enemy outlives the test, so any damage shows as health below its
        // maximum.
        enemy.SetMiniProp(hp);
        enemy.transform.position = at;
        // Marking the enemy on screen and adding it to GameController's enemies puts it where
        // weapons look for targets.
        enemy.inScreen = true;
        GameController.Instance.AddEnemy(enemy);
        return enemy;
    }

    static void Near(float x, float y, Vector3 actual)
    {
        // Only x and y are compared, within 0.001. The message gives the actual position.
        Assert.True(Mathf.Abs(actual.x - x) < 1e-3f && Mathf.Abs(actual.y - y) < 1e-3f, "at " + actual);
    }

    // The finger's screen point over a world point, for the main camera.
    static void Touch(bool down, float x, float y)
    {
        // For an orthographic camera, (x - cam.x) / (size * aspect) falls in -1..1 across the
        // view, and is then shifted to 0..1 and scaled by the screen width. For example, with the
        // camera at 0, size 5, aspect 0.5 and width 1000, x = 1 gives (0.4 + 1) / 2 * 1000 = 700
        // px; y works the same way.
        Camera cam = Camera.main;
        Vector3 c = cam.transform.position;
        Input.SetMouse(down, new Vector3(((x - c.x) / (cam.orthographicSize * cam.aspect) + 1f) / 2f * Screen.width,
            ((y - c.y) / cam.orthographicSize + 1f) / 2f * Screen.height));
    }

    [Fact]
    public void ShipFollowsDragInBothControlStylesAndStaysOnScreen()
    {
        ShipController ship = Play();
        ship.transform.position = new Vector3(0, -3);
        // Style A keeps the finger-to-ship offset of touch-down.
        Touch(true, 1, -4);
        Engine.Step();
        // The touch began at (1, -4) with the ship at (0, -3), an offset of (-1, +1). Moving the
        // finger to (2, -4) therefore takes the ship to (1, -3).
        Touch(true, 2, -4);
        Engine.Run(0.5f);
        Near(1, -3, ship.transform.position);
        Touch(true, 50, -50);
        Engine.Run(1f);
        // A far-off finger clamps the ship half a unit inside the screen edges.
        Near(Static.MaxX - 0.5f, 0.5f - Static.MaxY, ship.transform.position);
        Touch(false, 0, 0);
        Engine.Step();

        // Style B puts the ship one unit above the finger.
        ship.ChangeControlStyle(false);
        Touch(true, 2, -4);
        Engine.Run(1f);
        Near(2, -3, ship.transform.position);
        // Switching to style B stores 0 under ControlStyle, where a missing key would read as 1.
        Assert.Equal(0, PlayerPrefs.GetInt("ControlStyle", 1));
    }

    [Fact]
    public void EachShipKindFiresItsPatternAndItsShotsDamageTheEnemyInTheirWay()
    {
        ShipController ship = Play();
        ship.invulnerable = true;
        var kinds = new (SHIP_NAME ship, System.Type weapon)[]
        {
            (SHIP_NAME.VALIANT, typeof(CorsairRocket)), (SHIP_NAME.FIZARD, typeof(FizardMissile)),
            (SHIP_NAME.PROXIMO, typeof(ProximoEnergySphere)), (SHIP_NAME.CORVUS, typeof(CorvusShuriken)),
            (SHIP_NAME.CRYO, typeof(CryoIce))
        };
        foreach (var kind in kinds)
        {
            // Ship indexes are the enum value minus one.
            ship.CurrentShipIndex = (int)kind.ship - 1;
            ship.ChangeShip();
            ship.transform.position = new Vector3(0, -3);
            BaseEnemy enemy = Enemy(new Vector3(0, 1));
            bool fired = false;
            for (int frame = 0; frame < 90; frame++)
            {
                Engine.Step();
                // The test records whether the weapon ever existed during the 90 frames, because
                // shots go back to the pool and may be gone by the end.
                fired |= Object.FindObjectsOfType(kind.weapon).Length > 0;
            }
            Assert.IsType(Program.ShipKind(kind.ship), ship.CurrentShip);
            Assert.True(enemy.health.CurrentHealth < enemy.health.MaxHealth, kind.ship + " hit nothing");
            Assert.True(fired, kind.ship + " fired no " + kind.weapon.Name);
            // The enemy is removed and hidden so that the next ship's shots cannot count against
            // it.
            GameController.Instance.enemies.Remove(enemy);
            enemy.gameObject.SetActive(false);
        }
    }

    [Fact]
    public void MissedRocketsGoBackToThePoolOffScreen()
    {
        // A new player flies VALIANT, whose turret fires rockets.
        ShipController ship = Play();
        ship.invulnerable = true;
        Engine.Run(2f);
        // The ship fires for 2 s, then stops. The 3 s afterwards let every rocket leave the
        // screen, and FindObjectsOfType sees only active objects, so an empty result means all
        // rockets returned.
        ship.ShipStopShooting();
        Engine.Run(3f);
        Assert.Empty(Object.FindObjectsOfType<CorsairRocket>());
    }

    [Fact]
    public void ProximoSphereBurstsOverTheEnemyItTouches()
    {
        ShipController ship = Play();
        ship.invulnerable = true;
        ship.CurrentShipIndex = (int)SHIP_NAME.PROXIMO - 1;
        ship.ChangeShip();
        ship.transform.position = new Vector3(0, -3);
        Engine.Step();
        ship.ShipStopShooting();
        // One second lets earlier shots clear, so that only the single TurretGun shot can reach
        // the enemy 3 units above.
        Engine.Run(1f);
        BaseEnemy enemy = Enemy(new Vector3(0, 0));
        ship.CurrentShip.TurretGun();
        Engine.Run(1.5f);
        Assert.True(enemy.health.CurrentHealth < enemy.health.MaxHealth);
    }

    [Fact]
    public void PilotTrainingAndBoughtBoostersApplyAtLevelStart()
    {
        ShipController ship = Play(() =>
        {
            DataKeeper keeper = GameData.Instance.dataKeeper;
            // The save gets 4 training cards, one gun and one shield level, and three bought
            // boosters.
            keeper.EarnTrainingCard(4);
            keeper.GunUpgradeLevelUp(1);
            keeper.ShieldLevelUp(1);
            UIPlayerInfor.Instance.SetActiveBoost(BOOSTER_TYPE.GUN, true);
            UIPlayerInfor.Instance.SetActiveBoost(BOOSTER_TYPE.OVERLOAD, true);
            UIPlayerInfor.Instance.SetActiveBoost(BOOSTER_TYPE.SHIELD, true);
        });
        ship.invulnerable = true;
        Engine.Run(3f);
        Assert.Equal(5, ship.MaxPowerUp);
        Assert.Equal(2, ship.CurrentPowerUp);
        Assert.True(ship.overLoading);
        Assert.True(ship.Shielding);
        // The bought booster flags are used up when the level starts.
        Assert.False(ship.gunBooster || ship.overloadBooster || ship.shieldBooster);
        // The boosters' 30 s overload and 60 s shield outlast the trained 7.2 s and 22.5 s.
        Engine.Run(25f);
        Assert.True(ship.overLoading);
        Assert.True(ship.Shielding);
    }

    [Fact]
    public void EachPowerUpTakesEffectWhenPickedUpAndShowsItsCooldown()
    {
        ShipController ship = Play();
        ship.invulnerable = true;
        ship.transform.position = new Vector3(0, -3);
        ItemUI ui = ItemUI.Instance;
        // The item is dropped at the ship's height, and 0.1 s lets it be picked up; a picked-up
        // item is deactivated.
        GameObject Drop(string item, float x)
        {
            GameObject go = Pooling.Instance.SpawnObject(item, new Vector3(x, -3), true, "Items/");
            Engine.Run(0.1f);
            return go;
        }

        Assert.False(Drop("ShieldItem", 0).activeSelf);
        Assert.True(ship.Shielding);
        Assert.True(Field<Transform>(ui, "shieldCoolDown").gameObject.activeSelf);

        Drop("OverLoadItem", 0);
        Assert.True(ship.overLoading);
        Assert.True(Field<Transform>(ui, "overLoadCoolDown").gameObject.activeSelf);

        Drop("MagnetItem", 0);
        Engine.Run(1f);
        // The magnet raises the pickup range to 5 while its cooldown image drains.
        Assert.Equal(5f, ship.magnet.magnetRange);
        Assert.True(Field<Image>(ui, "magnetCoolDownImage").fillAmount < 1f);
        // The magnet pulls in a pickup that lands 3 units away.
        GameObject far = Drop("ShieldItem", 3);
        Engine.Run(1f);
        Assert.False(far.activeSelf);
        // Another magnet restarts its 10 s.
        Drop("MagnetItem", 0);
        Engine.Run(7f);
        Assert.Equal(5f, ship.magnet.magnetRange);

        BaseEnemy enemy = Enemy(new Vector3(2, 2));
        Drop("MissileItem", 0);
        Engine.Run(2f);
        // The missile item finds and damages the enemy at (2, 2) on its own within 2 s.
        Assert.True(enemy.health.CurrentHealth < enemy.health.MaxHealth);
    }

    [Fact]
    public void ChosenDronesFlyBesideTheShipAndFireByTheirEvolve()
    {
        ShipController ship = Play(() =>
        {
            DataKeeper keeper = GameData.Instance.dataKeeper;
            keeper.UnlockDrone(DRONE_NAME.Falcon);
            keeper.UnlockDrone(DRONE_NAME.Grosbeak);
            keeper.EvolveDrone(DRONE_NAME.Falcon);
            keeper.SelectDrone1(DRONE_NAME.Falcon);
            keeper.SelectDrone2(DRONE_NAME.Grosbeak);
        });
        ship.invulnerable = true;
        Engine.Run(1f);
        BaseDrone left = ship.CurrentDrones[0], right = ship.CurrentDrones[1];
        Assert.IsType<DroneFalcon>(left);
        Assert.IsType<DroneGrosbeak>(right);
        Vector3 at = ship.CurrentShip.ActiveShip.position;
        // Slot 0 flies one unit left and slot 1 one unit right, both half a unit below the active
        // ship.
        Near(at.x - 1, at.y - 0.5f, left.transform.position);
        Near(at.x + 1, at.y - 0.5f, right.transform.position);

        // Evolved once, the Falcon adds a charged shot after every three bursts.
        var seen = new System.Collections.Generic.HashSet<string>();
        for (int frame = 0; frame < 240; frame++)
        {
            Engine.Step();
            // Shots are collected by name across 240 frames, because each kind appears only at its
            // own moments.
            seen.UnionWith(Object.FindObjectsOfType<Bullet>().Select(b => b.name));
        }
        Assert.Contains("FalconBullet", seen);
        Assert.Contains("FalconBigBullet", seen);
        Assert.Contains("GrosbeakMissile", seen);

        // A drone taken from the other side swaps places with this side's drone.
        ship.ChangeDrone(0, DRONE_NAME.Grosbeak);
        Engine.Run(1f);
        Assert.IsType<DroneGrosbeak>(ship.CurrentDrones[0]);
        Assert.IsType<DroneFalcon>(ship.CurrentDrones[1]);
        at = ship.CurrentShip.ActiveShip.position;
        Near(at.x - 1, at.y - 0.5f, ship.CurrentDrones[0].transform.position);
        Near(at.x + 1, at.y - 0.5f, ship.CurrentDrones[1].transform.position);
    }

    [Fact]
    public void KestrelLasersAnEnemyWithinItsRange()
    {
        ShipController ship = Play(() =>
        {
            GameData.Instance.dataKeeper.UnlockDrone(DRONE_NAME.Kestrel);
            GameData.Instance.dataKeeper.SelectDrone1(DRONE_NAME.Kestrel);
        });
        ship.invulnerable = true;
        // Its guns stopped, the ship leaves the enemy to the drone.
        ship.ShipStopShooting();
        // The drone is started again by itself after ShipStopShooting, so only its laser reaches
        // the enemy 1.5 units above it.
        ship.CurrentDrones[0].StartShoot();
        BaseEnemy enemy = Enemy(ship.CurrentDrones[0].transform.position + new Vector3(0, 1.5f));
        Engine.Run(2f);
        Assert.True(enemy.health.CurrentHealth < enemy.health.MaxHealth);
    }

    // The ship with one drone of its own; its guns stopped, it leaves the enemies to the drone.
    static BaseDrone Drone(DRONE_NAME name)
    {
        ShipController ship = Play(() =>
        {
            GameData.Instance.dataKeeper.UnlockDrone(name);
            GameData.Instance.dataKeeper.SelectDrone1(name);
        });
        ship.invulnerable = true;
        // One second lets the ship's last shots clear before the drone is tested.
        ship.ShipStopShooting();
        Engine.Run(1f);
        return ship.CurrentDrones[0];
    }

    [Fact]
    public void NighthawkEvolvedHitsTheEnemyItTurnsTo()
    {
        BaseDrone drone = Drone(DRONE_NAME.Nighthawk);
        GameController.Instance.PlayerShip.SetupDrone(4, 1);
        drone.StartShoot();
        // 9 degrees off its axis: aimed at, but wide of a shot straight up.
        BaseEnemy enemy = Enemy(drone.transform.position + new Vector3(0.55f, 3.5f));
        // Damage within 2 s shows that the evolved drone turned toward the enemy.
        Engine.Run(2f);
        Assert.True(enemy.health.CurrentHealth < enemy.health.MaxHealth);
    }

    [Fact]
    public void HornetDivesOnFromTheEnemyItHitToTheNext()
    {
        BaseDrone drone = Drone(DRONE_NAME.Hornet);
        Vector3 at = drone.transform.position;
        // The first enemy is 3 units above the drone and the next is 3 units to its right. Both
        // take damage only if the Hornet moves on after its first hit.
        BaseEnemy first = Enemy(at + new Vector3(0, 3f)), next = Enemy(at + new Vector3(3f, 3f));
        drone.StartShoot();
        Engine.Run(3f);
        Assert.True(first.health.CurrentHealth < first.health.MaxHealth);
        Assert.True(next.health.CurrentHealth < next.health.MaxHealth);
    }

    [Fact]
    public void AShieldPickedUpAfterABrokenOneRanOutLastsItsFullTime()
    {
        ShipController ship = Play();
        ship.ShipStopShooting();
        ship.ShieldUp();
        ship.ShipGetHit();
        ship.invulnerable = true;
        // A broken shield ends after its grace, so it is gone 2.5 s later.
        Engine.Run(2.5f);
        Assert.False(ship.Shielding);
        // Its 15 s start again.
        ship.ShieldUp();
        Engine.Run(12f);
        // Twelve seconds later the new shield is still up, so it did not inherit the broken one's
        // time.
        Assert.True(ship.Shielding);
    }

    [Fact]
    public void AHitBreaksTheShieldFirstThenKillsTheShipAndLosesTheGame()
    {
        ShipController ship = Play();
        ship.ShieldUp();
        Engine.Run(0.5f);
        // The first hit only breaks the shield.
        ship.ShipGetHit();
        Engine.Run(0.5f);
        Assert.False(ship.isDead);
        // A new shield mends the broken one.
        ship.ShieldUp();
        Engine.Run(2f);
        Assert.True(ship.Shielding);
        // Broken again, it lasts its 2 s grace, then the next hit is fatal.
        ship.ShipGetHit();
        Engine.Run(2.5f);
        Assert.False(ship.Shielding);
        ship.ShipGetHit();
        // With the shield gone, a hit kills the ship at once.
        Assert.True(ship.isDead);
        // The fail condition follows death after a delay of about 2 s, and then the die countdown
        // popup opens.
        Assert.False(GameController.Instance.FailConditionTwo);
        Engine.Run(2.1f);
        Assert.True(GameController.Instance.FailConditionTwo);
        Assert.NotNull(Object.FindObjectOfType<PopupDieCountDown>());
    }
}
