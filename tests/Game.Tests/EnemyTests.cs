/*
 * Exercises enemies inside a running level: every test first calls Play to load the level and
 * clear its wave, then places enemies with Enemy, BossWave or Formation, hits them with stationary
 * bullets from Shoot, and advances simulated time with Engine.Step and Engine.Run. The checks
 * cover health, positions, the controller's enemy list, gold, quest progress and pooled object
 * counts. The Run durations are tied to the behaviours' own delays and speeds, so changing an
 * enemy's timing shifts the times a test must wait. Live counts only bullets that are in play, not
 * those parked in the pool.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EnemyTests
{
    // The first level with its ship flown in, the wave's own enemies cleared and the ship's guns stopped. The level's
    // dice are seeded and its power-up drops off: a shield caught from a kill would absorb the hits the tests await.
    static ShipController Play(bool vulnerable = true)
    {
        TestWorld.Fresh();
        TestWorld.Boot();
        SceneManager.LoadScene("SceneIngame");
        // The private random field is replaced before the first Engine.Step, so the level's first
        // frame already draws from the seeded generator.
        Program.SetField(GameController.Instance, "random", new System.Random(1));
        Engine.Step();
        GameController.Instance.SetDropRate(0, 0);
        // Four seconds for the ship to fly in, then one second with its guns stopped, so no player
        // bullets are left over to hit enemies the tests place later.
        Engine.Run(4f);
        ShipController ship = GameController.Instance.PlayerShip;
        ship.ShipStopShooting();
        // The ship is kept invulnerable through that second and through ClearAllEnemy, so the wave
        // cannot kill it before its enemies are gone. The caller's choice is applied only
        // afterwards.
        ship.invulnerable = true;
        Engine.Run(1f);
        GameController.Instance.ClearAllEnemy();
        // Play(false) keeps the ship invulnerable for tests that need it alive under enemy fire.
        // Play() lets a test assert isDead.
        ship.invulnerable = !vulnerable;
        return ship;
    }

    /// <summary>
    /// Spawns a pooled enemy by prefab name, sets its health through SetMiniProp and places it.
    /// AddEnemy puts it in GameController.Instance.enemies, which the kill, list and gold checks
    /// read.
    /// </summary>
    static T Enemy<T>(string name, float hp, Vector3 at) where T : BaseEnemy
    {
        T enemy = Pooling.Instance.SpawnEnemy(name).GetComponent<T>();
        enemy.enemyName = name;
        enemy.SetMiniProp(hp);
        enemy.transform.position = at;
        GameController.Instance.AddEnemy(enemy);
        return enemy;
    }

    /// <summary>
    /// Builds a lone player bullet: it is tagged Bullet, has a 2D box collider, is set up with a
    /// zero vector and 0f besides its damage, and is placed at the given point. Tests place it on a
    /// target to land one hit of exactly that damage.
    /// </summary>
    static Bullet Shoot(Vector3 at, float damage)
    {
        var go = new GameObject("Bullet") { tag = "Bullet" };
        go.AddComponent<BoxCollider2D>();
        Bullet bullet = go.AddComponent<Bullet>();
        bullet.Setup(Vector2.zero, 0f, damage);
        go.transform.position = at;
        return bullet;
    }

    static Bullet[] Live(string bulletName)
    {
        // Matches the GameObject name exactly, so names with a path such as
        // "BossBullet/EnemyBullet" must be given whole. inPool filters out returned copies that
        // still exist in the scene.
        return Object.FindObjectsOfType<Bullet>().Where(b => b.name == bulletName && !b.inPool).ToArray();
    }

    [Fact]
    public void CreepIsHitOnlyOnScreenThenExplodesLeavesTheControllerAndCountsForQuests()
    {
        Play();
        IQuest kills = GameData.Instance.questKeeper.GetQuest(QUEST_KILLER.ANY_ENEMY_ACHIEVEMENTS.ToString());
        int killed = kills.progress;
        Worker worker = Enemy<Worker>("Worker1", 10, new Vector3(0, 2));
        worker.InitMinion();
        Engine.Step();
        // With the camera moved to (100,100) the worker is off screen, so the 4-damage shot leaves
        // its health at 10.
        Camera.main.transform.position = new Vector3(100, 100, -10);
        Engine.Step();
        Shoot(worker.transform.position, 4);
        Engine.Run(0.1f);
        Assert.Equal(10, worker.health.CurrentHealth);

        // Back at the origin the worker is in view. After 0.1 s the next 4-damage shot takes it
        // from 10 to 6, and the following 8 exceeds the remaining 6 and kills it.
        Camera.main.transform.position = new Vector3(0, 0, -10);
        Engine.Run(0.1f);
        Shoot(worker.transform.position, 4);
        Engine.Run(0.1f);
        Assert.Equal(6, worker.health.CurrentHealth);
        // Counts the explosion objects held in the pool. A kill takes one out (count - 1), and it
        // is back in the pool 1.5 s later.
        int explosions = Pooling.Instance.ObjectCount("EnemyExplode");
        Shoot(worker.transform.position, 8);
        Engine.Run(0.1f);
        Assert.DoesNotContain(worker, GameController.Instance.enemies);
        Assert.Equal(killed + 1, kills.progress);
        Assert.Equal(explosions - 1, Pooling.Instance.ObjectCount("EnemyExplode"));
        Engine.Run(1.5f);
        Assert.Equal(explosions, Pooling.Instance.ObjectCount("EnemyExplode"));
    }

    [Fact]
    public void CreepShootsDivesPastTheShipBackToItsSlotAndStalksTheShip()
    {
        ShipController ship = Play(false);
        Worker worker = Enemy<Worker>("Worker1", 10, new Vector3(2, 3));
        worker.InitMinion();
        // A Stalk component is added and registered under BehaviorType.Stalk, so it can be driven
        // through Action like the worker's shoot and dive behaviours.
        worker.behaviors.Add(BehaviorType.Stalk, worker.gameObject.AddComponent<Stalk>());
        Engine.Step();
        bool diveEnded = false;
        EventDispatcher.Instance.RegisterListener(EventID.DIVE_END, p => diveEnded = true);

        // The shot leaves between 0.4 and 0.7 s after the action: no enemy bullet is live at 0.4 s
        // and exactly one is live at 0.7 s, already below the worker's y of 3.
        worker.behaviors[BehaviorType.Shoot].Action(ActionType.Shoot);
        Engine.Run(0.4f);
        Assert.Empty(Live("EnemyBullet"));
        Engine.Run(0.3f);
        Bullet bullet = Assert.Single(Live("EnemyBullet"));
        Assert.True(bullet.transform.position.y < 3);

        // One second into the dive the worker is busy (isFree false) and below its slot. By 3.2 s
        // DIVE_END has fired and the worker is back exactly at (2,3).
        worker.behaviors[BehaviorType.Dive].Action(ActionType.Dive);
        Engine.Run(1f);
        Assert.False(worker.isFree);
        Assert.True(worker.transform.position.y < 3);
        Engine.Run(2.2f);
        Assert.True(diveEnded);
        Assert.Equal(new Vector3(2, 3), worker.transform.position);

        // After 3.1 s of stalking, the worker's x matches the ship's x to two decimals, and the
        // behaviour reports free again.
        worker.behaviors[BehaviorType.Stalk].Action(ActionType.Stalk);
        Engine.Run(3.1f);
        Assert.Equal(ship.transform.position.x, worker.transform.position.x, 2);
        Assert.True(worker.behaviors[BehaviorType.Stalk].isFree());
    }

    [Fact]
    public void TankerTurnsItsLaserOntoTheShip()
    {
        ShipController ship = Play();
        // Placed 3 to the right of and 5 above a vulnerable ship. The ship is still alive at 4.8 s
        // and dead by 6 s, when the tanker has turned so that its z angle exceeds 180.
        Tanker tanker = Enemy<Tanker>("Tanker", 40, ship.transform.position + new Vector3(3, 5));
        tanker.StartSelfBehavior();
        Engine.Run(4.8f);
        Assert.False(ship.isDead);
        Engine.Run(1.2f);
        Assert.True(tanker.transform.eulerAngles.z > 180);
        Assert.True(ship.isDead);
    }

    [Fact]
    public void VampireFiresAVolleyThenSweepsItsLanesAndComesBack()
    {
        // The ship out of the volley's way: an enemy bullet that reaches it ends there.
        Play(false).transform.position = new Vector3(0, -4);
        Vampire vampire = Enemy<Vampire>("Vampire", 40, new Vector3(0, 3));
        vampire.StartSelfBehavior();
        Engine.Run(0.5f);
        // At 0.5 s the volley is three bullets, all below the vampire's y of 3, with at least one
        // more than 0.1 to each side of x = 0.
        Bullet[] volley = Live("BossBullet/EnemyBullet");
        Assert.Equal(3, volley.Length);
        Assert.All(volley, b => Assert.True(b.transform.position.y < 3));
        Assert.True(volley.Min(b => b.transform.position.x) < -0.1f && volley.Max(b => b.transform.position.x) > 0.1f);

        // By 0.5 s the vampire is already past x = 2. At 1.2 s it sits at Static.MinX - 3, at a
        // height of 3 minus a third of |Static.MinY|.
        Assert.True(vampire.transform.position.x > 2);
        Engine.Run(0.7f);
        Assert.Equal(Static.MinX - 3, vampire.transform.position.x, 2);
        Assert.Equal(3 - Mathf.Abs(Static.MinY) / 3, vampire.transform.position.y, 2);
        // One second later it is back inside MinX, and 5 s after that it is exactly at its start,
        // (0,3).
        Engine.Run(1f);
        Assert.True(vampire.transform.position.x > Static.MinX);
        Engine.Run(5f);
        Assert.Equal(new Vector3(0, 3), vampire.transform.position);
    }

    [Fact]
    public void VoodooFiresIceShotsAndItsZoneSlowsTheShipUntilItLeaves()
    {
        ShipController ship = Play(false);
        Voodoo voodoo = Enemy<Voodoo>("Voodoo", 50, new Vector3(0, 4));
        voodoo.StartSelfBehavior();
        // After 1 s there are four VoodooBullet2 objects, and the ship, inside the zone, has a
        // slow modifier of 0.1.
        Engine.Run(1f);
        Assert.Equal(4, Object.FindObjectsOfType<VoodooBullet2>().Length);
        Assert.Equal(0.1f, ship.SlowModifier);

        // Moving the ship 5 to the right takes it out of the zone; 1.5 s later its modifier is
        // back to 1, to one decimal.
        ship.transform.position += new Vector3(5, 0);
        Engine.Run(1.5f);
        Assert.Equal(1f, ship.SlowModifier, 1);
        // Once the zone is down, homing missiles follow the ship to its new side.
        Assert.True(Object.FindObjectsOfType<VoodooMissile>().First().transform.position.x > 0.5f);
    }

    [Fact]
    public void MiniBossHitBoxTakesDamageThroughItsPhaseToDeathAndGold()
    {
        Play(false);
        Coral coral = Enemy<Coral>("Coral", 100, new Vector3(0, 3));
        // The 30 set here is the amount collectedGold must grow by once the coral's 3 s death has
        // played out.
        coral.goldCarry = 30;
        var behavior = coral.GetComponent<CoralBehavior>();
        var hitBox = coral.GetComponentInChildren<MiniBossHitBox>();
        // One frame passes, then SpawnBoss and StartBehavior run in that order. The next test
        // shows that before SpawnBoss the hit box takes no damage.
        Engine.Step();
        behavior.SpawnBoss();
        behavior.StartBehavior();
        Engine.Step();

        // From 100 health, the first 50 leaves 50, which still stands 2.5 s later while coral
        // bullets fly. The second 50 kills it: the behaviour turns Dead and the hit box turns
        // invulnerable.
        Shoot(hitBox.transform.position, 50);
        Engine.Run(1.2f);
        Assert.NotEmpty(Live("BossBullet/CoralBullet"));
        Engine.Run(1.3f);
        Assert.Equal(50, hitBox.health.CurrentHealth);
        Shoot(hitBox.transform.position, 50);
        Engine.Run(0.1f);
        Assert.True(behavior.Dead);
        Assert.True(hitBox.invulnerable);
        // Gold is read after death but before the 3 s in which the coral leaves the enemy list and
        // its 30 gold is credited.
        int gold = GameController.Instance.collectedGold;
        Engine.Run(3f);
        Assert.DoesNotContain((BaseEnemy)coral, GameController.Instance.enemies);
        Assert.Equal(gold + 30, GameController.Instance.collectedGold);
    }

    [Fact]
    public void BossHitBoxTakesNoHitBeforeItsBossIsSpawned()
    {
        Play(false);
        Coral coral = Enemy<Coral>("Coral", 100, new Vector3(0, 3));
        Shoot(coral.GetComponentInChildren<MiniBossHitBox>().transform.position, 50);
        // Standard error is captured for exactly the one frame in which the bullet overlaps the
        // unspawned hit box. It is restored before the asserts, so an assert failure prints
        // normally. An empty capture plus 100 health means the hit is ignored without an error.
        var errors = new System.IO.StringWriter();
        System.IO.TextWriter stderr = System.Console.Error;
        System.Console.SetError(errors);
        Engine.Step();
        System.Console.SetError(stderr);
        Assert.Equal("", errors.ToString());
        Assert.Equal(100, coral.health.CurrentHealth);
    }

    [Fact]
    public void ObstacleFallsItsLaserHurtsTheShipAndANodeTakesItsLaserDown()
    {
        ShipController ship = Play();
        // Starting at y = 2 with speed 1, the obstacle is at y = 1 to one decimal after a second,
        // and the default pair's laser is active.
        Obstacle obstacle = Formation(new Vector3(0, 2), 1f);
        Engine.Run(1f);
        Assert.Equal(1f, obstacle.transform.position.y, 1);
        BarrierLaser laser = obstacle.GetComponentInChildren<BarrierLaser>();
        Assert.True(laser.gameObject.activeSelf);

        // The ship, vulnerable after Play(), dies within 0.1 s of being put on the laser.
        ship.transform.position = laser.transform.position;
        Engine.Run(0.1f);
        Assert.True(ship.isDead);

        Barrier node = obstacle.GetComponentInChildren<Barrier>();
        // A shot equal to the node's remaining health destroys it, and that turns the laser off.
        Shoot(node.transform.position, node.health.CurrentHealth);
        Engine.Run(0.1f);
        Assert.False(laser.gameObject.activeSelf);
    }

    // An obstacle shown where it stands, falling at the speed given: of the nodes given, else of two Barrier nodes 4
    // apart joined by a laser.
    static Obstacle Formation(Vector3 at, float floatSpeed, params ObstacleNode[] nodes)
    {
        var obstacle = new GameObject("Obstacle").AddComponent<Obstacle>();
        var data = new ObstacleObject { localPosition = at, floatSpeed = floatSpeed };
        // Custom nodes are taken as given. Only the default pair gets the pair entry, so custom
        // formations have no laser between nodes.
        data.obstacleNodes.AddRange(nodes.Length > 0 ? nodes : new[] {
            new ObstacleNode { nodeId = 1, obstacleName = "Barrier", localPosition = new Vector3(-2, 0) },
            new ObstacleNode { nodeId = 2, obstacleName = "Barrier", localPosition = new Vector3(2, 0) } });
        if (nodes.Length == 0) data.pairNodes.Add("1.2");
        // FallingDown gets true only for a positive speed. Tests passing 0 expect the obstacle to
        // stay where it was placed.
        obstacle.Init(data, new Difficult { mobHP = 1 });
        obstacle.FallingDown(floatSpeed > 0);
        return obstacle;
    }

    [Fact]
    public void ALaserGoesBackToThePoolOnceAndThePoolTrimsToACount()
    {
        Play();
        Barrier[] nodes = Formation(new Vector3(0, 2), 0).GetComponentsInChildren<Barrier>();
        Engine.Step();
        Shoot(nodes[0].transform.position, nodes[0].health.CurrentHealth);
        Engine.Run(0.1f);
        // Another obstacle takes the laser given back; the first one's other node then dies.
        Obstacle second = Formation(new Vector3(0, -1), 0);
        BarrierLaser laser = second.GetComponentInChildren<BarrierLaser>();
        // Killing the first formation's other node must not hand back the laser a second time: it
        // stays active and parented to the second obstacle.
        Shoot(nodes[1].transform.position, nodes[1].health.CurrentHealth);
        Engine.Run(0.1f);
        Assert.True(laser.gameObject.activeInHierarchy);
        Assert.Equal(second.transform, laser.transform.parent);

        // Three ArmEnd objects are spawned and all returned, then ReleseObject trims the pool to
        // 1. After one frame ObjectCount reports 1.
        GameObject[] ends = Enumerable.Range(0, 3).Select(i => Pooling.Instance.SpawnObject("ArmEnd", "Obstacles/")).ToArray();
        foreach (GameObject end in ends) Pooling.Instance.ReturnObject("ArmEnd", end);
        Pooling.Instance.ReleseObject("ArmEnd", 1);
        Engine.Step();
        Assert.Equal(1, Pooling.Instance.ObjectCount("ArmEnd"));
    }

    [Fact]
    public void PooledBarrierSetUpAgainKeepsNoArmNorMoveOfItsLastUse()
    {
        Play();
        // A rotating, looping, moving node with two arms of length 2.5 has two BarrierLaser
        // children within 0.5 s.
        Obstacle obstacle = Formation(new Vector3(0, 2), 0, new ObstacleNode { nodeId = 1, obstacleName = "Barrier", isRotate = true,
            armCount = 2, armLength = 2.5f, rotateSpeed = 40, rotateDirection = 1, isMoving = true, looping = true, offset = 2,
            moveDirection = Vector2.right, moveSpeed = 1 });
        Barrier barrier = obstacle.GetComponentInChildren<Barrier>();
        Engine.Run(0.5f);
        Assert.Equal(2, barrier.GetComponentsInChildren<BarrierLaser>().Length);

        // The same obstacle and barrier, from the pool, for a still node without arms.
        obstacle.Init(new ObstacleObject { localPosition = new Vector3(0, 2), obstacleNodes = { new ObstacleNode { nodeId = 1,
            obstacleName = "Barrier", armCount = 1, armLength = 2.5f, moveDirection = Vector2.right } } }, new Difficult { mobHP = 1 });
        // After Init with a still, unrotated node with armCount 1, the same Barrier instance is
        // reused. It stays at (0,2) and keeps none of the earlier lasers.
        obstacle.FallingDown(false);
        Assert.Same(barrier, obstacle.GetComponentInChildren<Barrier>());
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(0, 2), barrier.transform.position);
        Assert.Empty(barrier.GetComponentsInChildren<BarrierLaser>());
    }

    [Fact]
    public void MineArmsWhenTheShipComesNearAndExplodes()
    {
        ShipController ship = Play();
        // One unit above a vulnerable ship. At 0.5 s the mine is still listed and the ship alive;
        // by 1.5 s the mine has left the list and the ship is dead.
        CreepMine mine = Enemy<CreepMine>("CreepMine", 10, ship.transform.position + new Vector3(0, 1));
        Engine.Run(0.5f);
        Assert.Contains(mine, GameController.Instance.enemies);
        Assert.False(ship.isDead);
        Engine.Run(1f);
        Assert.DoesNotContain(mine, GameController.Instance.enemies);
        Assert.True(ship.isDead);
    }

    [Fact]
    public void MiniBossWaveBossGoesThroughItsPhaseByHealthToDeathAndGold()
    {
        Play(false);
        MiniBoss boss = BossWave("SuperDiver");
        var behavior = boss.GetComponent<MobBehavior>();
        var hitBox = boss.GetComponentInChildren<MiniBossHitBox>();
        // It roams past the screen's side, where bullets are put back; held in view for each shot.
        DG.Tweening.ShortcutExtensions.DOKill(boss.transform);
        boss.transform.position = new Vector3(0, 3);
        // A 200 hit leaves 100, so the boss starts at 300. The hit does not kill it; the later 100
        // hit empties it.
        Shoot(hitBox.transform.position, 200);
        Engine.Step();
        Assert.Equal(100, hitBox.health.CurrentHealth);
        Assert.False(behavior.Dead);
        // Read just before the killing shot. After 3 s the enemy list is empty and the wave's
        // waveGold of 40 has been added.
        int gold = GameController.Instance.collectedGold;
        DG.Tweening.ShortcutExtensions.DOKill(boss.transform);
        boss.transform.position = new Vector3(0, 3);
        Shoot(hitBox.transform.position, 100);
        Engine.Step();
        Engine.Run(3f);
        Assert.True(behavior.Dead);
        Assert.Empty(GameController.Instance.enemies);
        Assert.Equal(gold + 40, GameController.Instance.collectedGold);
    }

    [Fact]
    public void SuperDiverLaunchesHomingMissilesAndBlastRings()
    {
        Play(false);
        MiniBoss boss = BossWave("SuperDiver");
        // Below 60% health it dives, and its dives leave blast rings.
        DG.Tweening.ShortcutExtensions.DOKill(boss.transform);
        boss.transform.position = new Vector3(0, 3);
        // From the 300 shown in the previous test, a 150 hit leaves 150, half health and so under
        // the 60% mark.
        Shoot(boss.GetComponentInChildren<MiniBossHitBox>().transform.position, 150);
        var seen = new HashSet<string>();
        // Up to 20 s of frames at 60 a second, stopping once two distinct names have been seen.
        // The names of missiles and toxic zones are pooled together, and the sorted set must be
        // exactly HomingMissile and SuperShooterBulletRing.
        for (int frame = 0; frame < 60 * 20 && seen.Count < 2; frame++)
        {
            Engine.Step();
            seen.UnionWith(Object.FindObjectsOfType<HeatSeekingMissile>().Select(m => m.name));
            seen.UnionWith(Object.FindObjectsOfType<ToxicZone>().Select(z => z.name));
        }
        Assert.Equal(new[] { "HomingMissile", "SuperShooterBulletRing" }, seen.OrderBy(n => n));
    }

    [Fact]
    public void SuperDiverOffCentreDivesStraightAtTheShip()
    {
        ShipController ship = Play(false);
        MiniBoss boss = BossWave("SuperDiver");
        DG.Tweening.ShortcutExtensions.DOKill(boss.transform);
        boss.transform.position = new Vector3(0, 3);
        Shoot(boss.GetComponentInChildren<MiniBossHitBox>().transform.position, 150);
        // After the phase-changing hit, the boss and the ship are both put at x = 4. The loop runs
        // until the boss reaches y <= 0 or 20 s pass, and the boss must get there still at x = 4
        // to one decimal.
        Engine.Step();
        boss.transform.position = new Vector3(4, 3);
        ship.transform.position = new Vector3(4, -3);
        for (int frame = 0; frame < 60 * 20 && boss.transform.position.y > 0; frame++)
        {
            Engine.Step();
        }
        Assert.True(boss.transform.position.y <= 0);
        Assert.Equal(4f, boss.transform.position.x, 1);
    }

    [Fact]
    public void BossGoesThroughItsTwoPhasesByHealthThenDropsItsGoldAndEndsTheWave()
    {
        Play(false);
        MiniBoss boss = BossWave("SuperShooter");
        var behavior = boss.GetComponent<MobBehavior>();
        var hitBox = boss.GetComponentInChildren<BossHitBox>();
        // 400 damage moves the boss to phase index 1, yet its health reads 400 and its hit box is
        // invulnerable. A further frame passes before the second 400 hit kills it.
        Shoot(hitBox.transform.position, 400);
        Engine.Step();
        Assert.Equal(1, behavior.CurrentPhaseIndex);
        Assert.Equal(400, hitBox.health.CurrentHealth);
        Assert.True(hitBox.invulnerable);
        Engine.Step();
        int gold = GameController.Instance.collectedGold;
        Shoot(hitBox.transform.position, 400);
        Engine.Step();
        Assert.True(behavior.Dead);
        // The dead boss stays listed until its 3 s death plays out; only then does the list empty
        // and the wave's 40 gold arrive.
        Assert.Contains((BaseEnemy)boss, GameController.Instance.enemies);
        Engine.Run(3f);
        Assert.Empty(GameController.Instance.enemies);
        Assert.Equal(gold + 40, GameController.Instance.collectedGold);
    }

    static MiniBoss BossWave(string name)
    {
        // A one-enemy wave built from the named enemy's data, with one default slot, 40 gold and
        // the first mob difficulty scaling. After 3 s the single listed enemy is cast to MiniBoss;
        // Single throws if the list holds any other count.
        var wave = new GameWave { enemies = new List<Enemy> { new Enemy(GameData.Instance.enemies[name]) },
            enemySlots = new List<EnemySlot> { new EnemySlot() }, waveGold = 40,
            mobDifficult = new MobBehaviorDifficult(GameData.Instance.difficultScaling.mobBehaviorDifficults[0]) };
        WaveController.Instance.StartWave(wave);
        Engine.Run(3f);
        return (MiniBoss)GameController.Instance.enemies.Single();
    }
}
