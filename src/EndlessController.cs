/*
 * Runs the endless game mode on top of GameController. It builds shuffled pools of formations and
 * enemy names from GameData, sets up the player ship and computes a starting wave, then generates
 * one GameWave at a time. LoadWave picks a formation, either from a fixed boss and mini-boss
 * schedule or by a weighted roll over behavior scripts, and LoadWaveWithFormation fills in gold,
 * difficulty, behaviors and concrete enemies. The WaveEnd coroutine advances both wave counters,
 * loads the next wave and hands it to WaveController. The per-type index fields and the
 * last-behavior and last-hoarder flags carry state from one wave to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public class EndlessController : GameController
{
    /// <summary>
    /// Background object that WaveEnd switches off and on again after a boss or mini-boss wave,
    /// which restarts whatever runs when it is enabled.
    /// </summary>
    [SerializeField] private GameObject switchBG;
    /// <summary>
    /// Displayed wave number. It also drives difficulty scaling and the behavior-mod cycle. It
    /// starts at the value from Formula.GetEndlessStartWaveNumber, not at 1.
    /// </summary>
    private int currentWave = 1;

    public override bool isEndless
    {
        get { return true; }
    }

    public int CurrentWaveNumber
    {
        get { return this.currentWave; }
    }

    /// <summary>
    /// Replaces the base start-up with the endless set-up. InitEndless must run before
    /// LoadObjectToPool so that the pooled enemies and the first wave exist before play begins.
    /// </summary>
    protected override void Start()
    {
        showTutorial = false;
        AnalyticDataCollector.Instance.PlayNewGame(PlayMode.endless);
        PlayerPrefs.SetInt("playedendless", 1);
        InitEndless();
        RegisterEvent();
        LoadObjectToPool();
    }

    /// <summary>
    /// Overridden with an empty body, so the base class's quit handling does not run in endless
    /// mode.
    /// </summary>
    protected override void OnApplicationQuit()
    {
    }

    /// <summary>
    /// Counts the waves actually played, always starting at 1. Only this counter drives the boss
    /// and mini-boss schedule in LoadWave, so that schedule is independent of the ship-based
    /// starting wave in currentWave.
    /// </summary>
    private int realWave = 1;

    [SerializeField] private GameWave currentGameWave;

    [SerializeField] private Formation currentFormation;

    [SerializeField] private RandomBehavior[] randomBehaviors;

    /// <summary>
    /// Multiplier applied to the interpolated mob behavior difficulty. LoadWave moves it up and
    /// down by modChange inside the baseMod–maxMod band.
    /// </summary>
    private float waveBehaviorMod = 0.65f;
    private float modChange = 0.35f;
    /// <summary>
    /// Set when the previous eligible wave spawned a hoarder. While it is set, the next eligible
    /// wave cannot spawn one.
    /// </summary>
    private bool hoarderSpawnLastWave;
    private bool lastWaveWasBoss;

    private Formation[] normalFormations;
    private Formation[] freeFormations;
    private Formation[] meteorFormations;
    private Formation[] eliteFormations;
    private Formation[] miniBossFormations;
    private Formation[] bossFormations;
    private Formation[] stalkFormations;
    private string[] creepNames;
    private string[] bossNames;
    private string[] minibossNames;
    private string[] meteorsNames;
    private string[] eliteEnemyNames;
    /// <summary>
    /// Read positions into the shuffled arrays above. Each one advances after use and reshuffles
    /// its array when it wraps around.
    /// </summary>
    private int normalIndex;
    private int freeIndex;
    private int meteorIndex;
    private int eliteIndex;
    private int miniBossIndex;
    private int bossIndex;
    private int stalkIndex;
    private int miniBossNameIndex;

    /// <summary>
    /// Loads game data and splits the non-testing formations by wave type into separately shuffled
    /// arrays (OrderBy on a fresh Guid), then collects enemy names per type. Boss formations and
    /// creep and meteor names are left unshuffled. Only the first boss formation is used later,
    /// while boss names rotate via bossIndex.
    /// </summary>
    private void InitEndless()
    {
        random = new System.Random();
        GameData.Instance.LoadData();
        currentWave = 1;
        realWave = 1;
        List<Formation> list = new List<Formation>(GameData.Instance.formations.Values);
        normalFormations = list.Where(f => f.waveType.Equals(WaveType.Formation) && !f.inTesting)
            .OrderBy(t => Guid.NewGuid())
            .ToArray();
        stalkFormations = list.Where(f => f.waveType.Equals(WaveType.Stalk) && !f.inTesting)
            .OrderBy(t => Guid.NewGuid())
            .ToArray();
        freeFormations = list.Where(f => f.waveType.Equals(WaveType.Free) && !f.inTesting).OrderBy(t => Guid.NewGuid())
            .ToArray();
        meteorFormations = list.Where(f => f.waveType.Equals(WaveType.Meteor) && !f.inTesting)
            .OrderBy(t => Guid.NewGuid())
            .ToArray();
        eliteFormations = list.Where(f => f.waveType.Equals(WaveType.Elite) && !f.inTesting)
            .OrderBy(t => Guid.NewGuid())
            .ToArray();
        miniBossFormations = list.Where(f => f.waveType.Equals(WaveType.MiniBoss) && !f.inTesting)
            .OrderBy(t => Guid.NewGuid())
            .ToArray();
        bossFormations = list.Where(f => f.waveType.Equals(WaveType.Boss) && !f.inTesting).ToArray();
        normalIndex = 0;
        freeIndex = 0;
        meteorIndex = 0;
        eliteIndex = 0;
        miniBossIndex = 0;
        bossIndex = 0;
        stalkIndex = 0;
        // Creep names exclude the hoarder and stalker, which are placed by dedicated rules, and
        // any enemy still marked developing.
        creepNames = GameData.Instance.enemies.Values
            .Where(enemy =>
                enemy.enemyType.Equals(EnemyType.Creep) && !enemy.enemyName.Equals("Hoarder") &&
                !enemy.enemyName.Equals("Stalker") && !enemy.developing)
            .Select(enemy => enemy.enemyName).ToArray();
        bossNames = GameData.Instance.enemies.Values.Where(enemy =>
                enemy.enemyType.Equals(EnemyType.Boss) && !enemy.developing)
            .Select(enemy => enemy.enemyName)
            .OrderBy(t => Guid.NewGuid()).ToArray();
        minibossNames = GameData.Instance.enemies.Values.Where(enemy =>
                enemy.enemyType.Equals(EnemyType.MiniBoss) && !enemy.developing)
            .Select(enemy => enemy.enemyName)
            .OrderBy(t => Guid.NewGuid()).ToArray();
        meteorsNames = GameData.Instance.enemies.Values
            .Where(enemy => enemy.enemyType.Equals(EnemyType.Meteor) && !enemy.developing)
            .Select(enemy => enemy.enemyName)
            .ToArray();
        eliteEnemyNames = GameData.Instance.enemies.Values
            .Where(enemy => enemy.enemyType.Equals(EnemyType.Elite) && !enemy.developing)
            .Select(enemy => enemy.enemyName)
            .OrderBy(t => Guid.NewGuid()).ToArray();
        // Pools every non-developing enemy before any wave is built.
        LoadEnemyToPool();
        // Every drop item gets maxItemPerLevel -1 and its own default drop rate.
        levelDropItems.Clear();
        foreach (DropItem dropItem in GameData.Instance.dropItems.Values)
        {
            LevelDropItem levelDropItem = new LevelDropItem();
            levelDropItem.itemName = dropItem.itemName;
            levelDropItem.maxItemPerLevel = -1;
            levelDropItem.dropRate = dropItem.itemDropRate;
            levelDropItems.Add(levelDropItem);
        }

        floatingBG.SetActive(true);

        // Outside test mode the ship code is the one-based ship id prefixed with "Ship0". For
        // example, shipId 2 becomes "3" and then "Ship03". The ship is then set up with the saved
        // level and evolve.
        if (Static.testMode)
        {
            var shipCode = "Ship0" + (this.PlayerShip.CurrentShipIndex + 1);
            this.PlayerShip.CurrentShip.SetupShip(shipCode,
                this.PlayerShip.CurrentShip.currentShipEvolve, 1);
        }
        else
        {
            var currentShipInfo = UINaviInGame.Instance.GetCurrentShip();
            string shipCode = (currentShipInfo.shipId + 1) + "";
            if (!shipCode.Contains("S"))
            {
                shipCode = "Ship0" + shipCode;
            }

            this.PlayerShip.SetupShip(shipCode, currentShipInfo.level, currentShipInfo.evolve);
        }
        
        this.PlayerShip.CurrentShip.PlayFlyinAnimation();
        this.PlayerShip.StartCoroutine(this.PlayerShip.FlyInDone(1f));
        InGameSound.Instance.PlayShipEngine(1, true);
        InGameSound.Instance.PlayAmbienceWind();
        InGameSound.Instance.PlaySoundTrack();

        // The starting wave depends on the ship's level, evolve and rarity modifier. That is why
        // it is computed here, after the ship info is read. Here the data key is formatted as
        // "Ship" plus a two-digit number.
        currentWave = Formula.GetEndlessStartWaveNumber(UINaviInGame.Instance.GetCurrentShip().level,
            UINaviInGame.Instance.GetCurrentShip().evolve,
            GameData.Instance.ships["Ship" + (UINaviInGame.Instance.GetCurrentShip().shipId + 1).ToString("00")]
                .rarityMod);
        LoadWave();
        AnalyticDataCollector.Instance.EndlessPlay(currentWave);
        AnalyticsManager.Instance.EndlessPlay(string.Empty, UINaviInGame.Instance.GetCurrentShip().shipName.ToString()); 
}

    /// <summary>
    /// Repeats InitEndless's per-run set-up. It keeps the existing shuffled arrays, their read
    /// indices and the pooled enemies, and does not reload GameData.
    /// </summary>
    public override void RestartGame()
    {
        showTutorial = false;
        ResetScene();
        this.PlayerShip.ResetShip();
        AnalyticDataCollector.Instance.PlayNewGame(PlayMode.endless);
        PlayerPrefs.SetInt("playedendless", 1);
        currentWave = 1;
        realWave = 1;
        levelDropItems.Clear();
        foreach (DropItem dropItem in GameData.Instance.dropItems.Values)
        {
            LevelDropItem levelDropItem = new LevelDropItem();
            levelDropItem.itemName = dropItem.itemName;
            levelDropItem.maxItemPerLevel = -1;
            levelDropItem.dropRate = dropItem.itemDropRate;
            levelDropItems.Add(levelDropItem);
        }

        floatingBG.SetActive(true);

        if (Static.testMode)
        {
            var shipCode = "Ship0" + (this.PlayerShip.CurrentShipIndex + 1);
            this.PlayerShip.CurrentShip.SetupShip(shipCode,
                this.PlayerShip.CurrentShip.currentShipEvolve, 1);
        }
        else
        {
            var currentShipInfo = UINaviInGame.Instance.GetCurrentShip();
            string shipCode = (currentShipInfo.shipId + 1) + "";
            if (!shipCode.Contains("S"))
            {
                shipCode = "Ship0" + shipCode;
            }

            this.PlayerShip.SetupShip(shipCode, currentShipInfo.level, currentShipInfo.evolve);
        }

        this.PlayerShip.CurrentShip.PlayFlyinAnimation();
        this.PlayerShip.StartCoroutine(this.PlayerShip.FlyInDone(1f));
        InGameSound.Instance.PlayShipEngine(1, true);
        InGameSound.Instance.PlayAmbienceWind();
        InGameSound.Instance.PlaySoundTrack();
        currentWave = Formula.GetEndlessStartWaveNumber(UINaviInGame.Instance.GetCurrentShip().level,
            UINaviInGame.Instance.GetCurrentShip().evolve,
            GameData.Instance.ships["Ship" + (UINaviInGame.Instance.GetCurrentShip().shipId + 1).ToString("00")]
                .rarityMod);
        LoadWave();
        AnalyticDataCollector.Instance.EndlessPlay(currentWave);
        AnalyticsManager.Instance.EndlessPlay(string.Empty, UINaviInGame.Instance.GetCurrentShip().shipName.ToString());
    }

    /// <summary>
    /// Builds the next wave in currentGameWave. First it updates waveBehaviorMod on a five-wave
    /// cycle keyed by currentWave, then it chooses the formation by realWave. It must run after
    /// both counters are updated, as WaveEnd does.
    /// </summary>
    private void LoadWave()
    {
        // The cycle resets to baseMod on waves 1, 6, 11 and so on, pins to maxMod on multiples of
        // 5, and otherwise steps by modChange, bouncing back when it leaves the band. With baseMod
        // 0.5, maxMod 1.5 and modChange 0.4: wave 1 gives 0.5, wave 2 gives 0.9, wave 3 gives 1.3,
        // wave 4 first gives 1.7, so modChange flips to -0.4 and the value becomes 0.9. Wave 5
        // gives 1.5.
        int mod5 = (currentWave % 5);
        if (mod5 == 1)
        {
            waveBehaviorMod = GameData.Instance.difficultScaling.baseMod;
            modChange = GameData.Instance.difficultScaling.modChange;
        }
        else if (mod5 == 0)
        {
            waveBehaviorMod = GameData.Instance.difficultScaling.maxMod;
        }
        else
        {
            waveBehaviorMod += modChange;
            if (waveBehaviorMod > GameData.Instance.difficultScaling.maxMod ||
                waveBehaviorMod < GameData.Instance.difficultScaling.baseMod)
            {
                modChange *= -1;
                waveBehaviorMod += 2 * modChange;
            }
        }

        // Every fifth played wave is a special wave. Waves 5, 15 and 25 are mini-boss waves
        // (realWave % 10 == 5), and waves 10, 20 and 30 are boss waves.
        int mod5v2 = (realWave % 5);
        if (mod5v2 == 0)
        {
            if (realWave % 10 == 5)
            {
                Formation formation = miniBossFormations[miniBossIndex];
                // The formation is loaded before the indices advance, because
                // EnemyNameByPlaceHolder reads minibossNames[miniBossNameIndex] during this call.
                LoadWaveWithFormation(formation);
                miniBossIndex++;
                if (miniBossIndex >= miniBossFormations.Length)
                {
                    miniBossIndex = 0;
                    miniBossFormations = miniBossFormations.OrderBy(t => Guid.NewGuid()).ToArray();
                }

                miniBossNameIndex++;
                if (miniBossNameIndex >= minibossNames.Length)
                {
                    miniBossNameIndex = 0;
                    minibossNames = minibossNames.OrderBy(t => Guid.NewGuid()).ToArray();
                }
            }
            else
            {
                // Boss waves always use the first boss formation. Variety comes only from
                // bossIndex, which is advanced after the load, so this wave uses the name at the
                // old index.
                Formation formation = bossFormations[0];
                LoadWaveWithFormation(formation);
                bossIndex++;
                if (bossIndex >= bossNames.Length)
                {
                    bossIndex = 0;
                    bossNames = bossNames.OrderBy(t => Guid.NewGuid()).ToArray();
                }
            }

            // Recording BossWave makes the first regular roll after a boss wave exclude any
            // behavior whose script is BossWave.
            this.lastBehaviorScript = BehaviorScript.BossWave;
        }
        else
        {
            // Builds a cumulative weight table from the configured behaviors, skipping the script
            // used last wave so that two consecutive waves never share a script. For example, with
            // weights A=30, B=50, C=20 and B used last, the table is A→30, C→50. A roll in [0,50)
            // picks A below 30 and C otherwise.
            List<RandomBehavior> weightedBehaviors = new List<RandomBehavior>();
            int totalWeight = 0;
            for (int i = 0; i < randomBehaviors.Length; i++)
            {
                if (!randomBehaviors[i].behaviorScript.Equals(lastBehaviorScript))
                {
                    RandomBehavior rb = new RandomBehavior();
                    rb.behaviorScript = randomBehaviors[i].behaviorScript;
                    totalWeight += randomBehaviors[i].percento;
                    rb.percento = totalWeight;
                    rb.waveType = randomBehaviors[i].waveType;
                    weightedBehaviors.Add(rb);
                }
            }

            RandomBehavior selectedRandomBehavior = null;
            int roll = random.Next(0, totalWeight);
            for (int i = 0; i < weightedBehaviors.Count; i++)
            {
                if (roll < weightedBehaviors[i].percento)
                {
                    selectedRandomBehavior = weightedBehaviors[i];
                    break;
                }
            }

            // Stored for the next LoadWave and read by LoadWaveWithFormation as this wave's
            // behavior script.
            this.lastBehaviorScript = selectedRandomBehavior.behaviorScript;
            switch (selectedRandomBehavior.waveType)
            {
                case WaveType.Stalk:
                    Formation stalkFormation = stalkFormations[stalkIndex];
                    LoadWaveWithFormation(stalkFormation);
                    stalkIndex++;
                    if (stalkIndex >= stalkFormations.Length)
                    {
                        stalkIndex = 0;
                        stalkFormations = stalkFormations.OrderBy(t => Guid.NewGuid()).ToArray();
                    }

                    break;
                case WaveType.Meteor:
                    Formation meteorFormation = meteorFormations[meteorIndex];
                    LoadWaveWithFormation(meteorFormation);
                    meteorIndex++;
                    if (meteorIndex >= meteorFormations.Length)
                    {
                        meteorIndex = 0;
                        meteorFormations = meteorFormations.OrderBy(t => Guid.NewGuid()).ToArray();
                    }

                    break;
                case WaveType.Free:
                    Formation freeFormation = freeFormations[freeIndex];
                    LoadWaveWithFormation(freeFormation);
                    freeIndex++;
                    if (freeIndex >= freeFormations.Length)
                    {
                        freeIndex = 0;
                        freeFormations = freeFormations.OrderBy(t => Guid.NewGuid()).ToArray();
                    }

                    break;
                // Any other wave type from the roll becomes an elite formation on rolls 0–29 (30%)
                // or a normal formation otherwise.
                default:
                    int roll1 = random.Next(100);
                    if (roll1 < 30)
                    {
                        Formation formation = eliteFormations[eliteIndex];
                        LoadWaveWithFormation(formation);
                        eliteIndex++;
                        if (eliteIndex >= eliteFormations.Length)
                        {
                            eliteIndex = 0;
                            eliteFormations = eliteFormations.OrderBy(t => Guid.NewGuid()).ToArray();
                        }
                    }
                    else
                    {
                        Formation formation = normalFormations[normalIndex];
                        LoadWaveWithFormation(formation);
                        normalIndex++;
                        if (normalIndex >= normalFormations.Length)
                        {
                            normalIndex = 0;
                            normalFormations = normalFormations.OrderBy(t => Guid.NewGuid()).ToArray();
                        }
                    }

                    break;
            }
        }

        // Publishes the displayed wave number through Static as a seed value.
        Static.seedRandomWaveMeteorNew = currentWave;
    }

    /// <summary>
    /// Separate counters per gold category, passed by ref so Formula.GetEndlessWaveGold can keep
    /// its own progression for each category.
    /// </summary>
    private int normalWaveCount;
    private int eliteWaveCount;
    private int miniBossWaveCount;
    private int bossWaveCount;
    private int hoarderWaveCount;

    /// <summary>
    /// Turns a formation template into a playable GameWave. The steps are: behavior types from the
    /// current script, the hoarder decision and gold, difficulty from currentWave, mob behavior
    /// from the difficulty and waveBehaviorMod, then concrete enemies resolved from placeholders
    /// with their HP scaled.
    /// </summary>
    private void LoadWaveWithFormation(Formation formation)
    {
        DifficultScaling difficultScaling = GameData.Instance.difficultScaling;
        GameWave wave = new GameWave();
        wave.waveType = formation.waveType;
        wave.behaviorScript = this.lastBehaviorScript;

        SetDefaultBehaviorValue(ref wave);
        bool spawnHoarder = false;
        // Only wave types outside boss, mini-boss, free, meteor and stalk can spawn a hoarder. For
        // those, the 25% roll is skipped right after a hoarder wave, and the flag clears so the
        // following eligible wave may roll again.
        if (!formation.waveType.Equals(WaveType.Boss) && !formation.waveType.Equals(WaveType.MiniBoss) &&
            !formation.waveType.Equals(WaveType.Free) && !formation.waveType.Equals(WaveType.Meteor) &&
            !formation.waveType.Equals(WaveType.Stalk))
        {
            if (!hoarderSpawnLastWave)
            {
                int roll = random.Next(0, 100);
                if (roll < 25)
                {
                    hoarderSpawnLastWave = true;
                    spawnHoarder = true;
                }
                else
                {
                    hoarderSpawnLastWave = false;
                }
            }
            else
            {
                hoarderSpawnLastWave = false;
            }
        }

        float hoarderRemainGold = 0;
        if (spawnHoarder)
        {
            // A hoarder wave draws gold from the hoarder counter and moves all of it into
            // hoarderRemainGold, leaving the wave's own gold at 0. That amount is handed to
            // ReplaceCreepWithHoarder further down.
            wave.waveGold = Formula.GetEndlessWaveGold(formation.waveType, spawnHoarder, ref hoarderWaveCount);
            hoarderRemainGold = wave.waveGold;
            wave.waveGold = wave.waveGold - hoarderRemainGold;
        }
        else
        {
            switch (formation.waveType)
            {
                case WaveType.Boss:
                    wave.waveGold = Formula.GetEndlessWaveGold(formation.waveType, spawnHoarder, ref bossWaveCount);
                    break;
                case WaveType.MiniBoss:
                    wave.waveGold = Formula.GetEndlessWaveGold(formation.waveType, spawnHoarder, ref miniBossWaveCount);
                    break;
                case WaveType.Elite:
                    wave.waveGold = Formula.GetEndlessWaveGold(formation.waveType, spawnHoarder, ref eliteWaveCount);
                    break;
                default:
                    wave.waveGold = Formula.GetEndlessWaveGold(formation.waveType, spawnHoarder, ref normalWaveCount);
                    break;
            }
        }

        // Difficulty grows geometrically with the displayed wave. For example, with first-wave
        // difficulty 10 and scale factor 1.1, wave 3 gives 10 × 1.1² = 12.1. bossDifficult
        // receives this value before capping; the local copy is then capped at the last table row.
        float newDifficult =
            GameData.Instance.difficultScaling.endlessFirstWaveDif *
            Mathf.Pow(GameData.Instance.difficultScaling.endlessScaleFactor, currentWave - 1);
        Difficult difficultLv = new Difficult();
        difficultLv.level = 1;
        bossDifficult = newDifficult;
        if (newDifficult >= difficultScaling.difficults[difficultScaling.difficults.Count - 1].difficulty)
        {
            newDifficult = difficultScaling.difficults[difficultScaling.difficults.Count - 1].difficulty;
        }

        difficultLv.difficulty = newDifficult;
        // Finds the pair of adjacent table rows that bracket the difficulty and interpolates HP,
        // type and behavior between them. Because of the cap, the value never exceeds the last
        // row. A value below the first row matches no pair, and those fields stay as constructed.
        for (int i = 0; i < difficultScaling.difficults.Count; i++)
        {
            if (newDifficult >= difficultScaling.difficults[i].difficulty &&
                newDifficult <= difficultScaling.difficults[i + 1].difficulty)
            {
                difficultLv.mobHP = Static.DifficultStatCalculate(newDifficult,
                    difficultScaling.difficults[i].difficulty, difficultScaling.difficults[i + 1].difficulty,
                    difficultScaling.difficults[i].mobHP, difficultScaling.difficults[i + 1].mobHP);
                difficultLv.mobType = Static.DifficultStatCalculate(newDifficult, difficultScaling.difficults[i].difficulty, difficultScaling.difficults[i + 1].difficulty ,difficultScaling.difficults[i].mobType, difficultScaling.difficults[i + 1].mobType);
                difficultLv.mobBehavior = Static.DifficultStatCalculate(newDifficult,
                    difficultScaling.difficults[i].difficulty, difficultScaling.difficults[i + 1].difficulty,
                    difficultScaling.difficults[i].mobBehavior, difficultScaling.difficults[i + 1].mobBehavior);
                break;
            }
        }

        // Mob HP is replaced with the wave-based formula, so only the interpolated mobType and
        // mobBehavior from the table lookup are kept.
        difficultLv.mobHP = Formula.GetEndLessMobHp(currentWave);
        MobBehaviorDifficult mobBehaviorDifficult = new MobBehaviorDifficult();
        // The table's behavior value is scaled by this wave's oscillating waveBehaviorMod. At or
        // above the top row, the top row is copied as is. Otherwise the bracketing rows are
        // interpolated with the formation's enemy count.
        mobBehaviorDifficult.difficulty = difficultLv.mobBehavior * waveBehaviorMod;
        if (mobBehaviorDifficult.difficulty >=
            difficultScaling
                .mobBehaviorDifficults[difficultScaling.mobBehaviorDifficults.Count - 1].difficulty)
        {
            mobBehaviorDifficult = new MobBehaviorDifficult(difficultScaling.mobBehaviorDifficults[
                difficultScaling.mobBehaviorDifficults.Count - 1]);
        }
        else
        {
            for (int i = 0; i < difficultScaling.mobBehaviorDifficults.Count; i++)
            {
                if (mobBehaviorDifficult.difficulty >= difficultScaling.mobBehaviorDifficults[i].difficulty &&
                    mobBehaviorDifficult.difficulty <= difficultScaling.mobBehaviorDifficults[i + 1].difficulty)
                {
                    mobBehaviorDifficult.CalculateDifficult(difficultScaling.mobBehaviorDifficults[i],
                        difficultScaling.mobBehaviorDifficults[i + 1], formation.enemyList.Count);
                    break;
                }
            }
        }

        wave.mobDifficult = mobBehaviorDifficult;
        wave.waveDifficult = difficultLv;

        wave.formationName = formation.formationName;

        List<EnemySlot> newSlots = new List<EnemySlot>();
        List<Enemy> enemies = new List<Enemy>();
        // Each formation slot is copied and paired with a fresh Enemy built from the name mapped
        // to its placeholder. A slot whose placeholder has no mapping is logged and dropped
        // together with its enemy, so newSlots and enemies stay index-aligned.
        Dictionary<int, string> placeHolderNames = EnemyNameByPlaceHolder(formation.waveType);
        for (int i = 0; i < formation.enemyList.Count; i++)
        {
            EnemySlot newSlot = new EnemySlot();
            newSlot.Copy(formation.enemyList[i]);
            if (!placeHolderNames.ContainsKey(newSlot.placeHolder))
            {
                Debug.Log("EndlessError: F:" + formation.formationName + " PH:" + newSlot.placeHolder);
                continue;
            }

            newSlots.Add(newSlot);
            enemies.Add(new Enemy(GameData.Instance.enemies[placeHolderNames[newSlot.placeHolder]]));
        }

        // Slots and enemies are passed by ref together so that any change keeps them paired by
        // index.
        SetEnemyByWaveDiffcult(ref newSlots, ref enemies, formation, difficultLv);

        wave.enemySlots = new List<EnemySlot>(newSlots);
        wave.meAndTheBoys = new Dictionary<string, string[]>();
        wave.dropPowerUpWhen = new Dictionary<int, string[]>();
        // The hoarder replacement runs before wave.enemies is copied, so the copied list already
        // includes any swap.
        if (spawnHoarder)
        {
            ReplaceCreepWithHoarder(ref enemies, ref wave, hoarderRemainGold);
        }

        wave.enemies = new List<Enemy>(enemies);
        // Walks enemies and slots by the same index, which relies on the two lists still having
        // equal length. HP is multiplied only when the factor is at least 1, so a smaller factor
        // leaves base HP unchanged. Each element is written back into the list after it is
        // changed.
        for (int i = 0; i < wave.enemies.Count; i++)
        {
            Enemy enemy = wave.enemies[i];
            EnemySlot slot = wave.enemySlots[i];

            if (difficultLv.mobHP >= 1)
            {
                enemy.baseHP *= difficultLv.mobHP;
            }

            wave.enemies[i] = enemy;
            wave.enemySlots[i] = slot;
        }

        // Both fields are read by StartLevel, WaveEnd, StopWaveTiming and WaveTimer to decide how
        // the current wave is handled.
        currentGameWave = wave;
        currentFormation = formation;
    }

    /// <summary>
    /// Starts as BossWave, so the first regular roll excludes any behavior whose script is
    /// BossWave.
    /// </summary>
    private BehaviorScript lastBehaviorScript = BehaviorScript.BossWave;

    /// <summary>
    /// Maps the wave's behavior script to the list of behavior types its enemies may use. Asteroid,
    /// fast asteroid, boss and static scripts get an empty list, as does any script not listed.
    /// </summary>
    private void SetDefaultBehaviorValue(ref GameWave wave)
    {
        wave.behaviorTypes = new List<BehaviorType>();
        switch (wave.behaviorScript)
        {
            case BehaviorScript.MixedBalance:
            case BehaviorScript.MixedBalanceWeak:
                wave.behaviorTypes.Add(BehaviorType.Shoot);
                wave.behaviorTypes.Add(BehaviorType.AimShooting);
                wave.behaviorTypes.Add(BehaviorType.Dive);
                wave.behaviorTypes.Add(BehaviorType.ODive);
                wave.behaviorTypes.Add(BehaviorType.SDive);
                break;
            case BehaviorScript.MixedDiveFocus:
                wave.behaviorTypes.Add(BehaviorType.MassDive);
                wave.behaviorTypes.Add(BehaviorType.Shoot);
                wave.behaviorTypes.Add(BehaviorType.AimShooting);
                break;
            case BehaviorScript.MixedShootFocus:
                wave.behaviorTypes.Add(BehaviorType.MassDive);
                wave.behaviorTypes.Add(BehaviorType.Shoot);
                wave.behaviorTypes.Add(BehaviorType.AimShooting);
                break;
            case BehaviorScript.ShootOnlyStraight:
                wave.behaviorTypes.Add(BehaviorType.Shoot);
                break;
            case BehaviorScript.ShootOnlyAim:
                wave.behaviorTypes.Add(BehaviorType.Shoot);
                wave.behaviorTypes.Add(BehaviorType.AimShooting);
                break;
            case BehaviorScript.AimedShotOnlyWeak:
                wave.behaviorTypes.Add(BehaviorType.Shoot);
                wave.behaviorTypes.Add(BehaviorType.AimShooting);
                break;
            case BehaviorScript.DiveOnlyStraight:
                wave.behaviorTypes.Add(BehaviorType.MassDive);
                break;
            case BehaviorScript.DiveOnlyHoming:
                wave.behaviorTypes.Add(BehaviorType.Dive);
                wave.behaviorTypes.Add(BehaviorType.ODive);
                wave.behaviorTypes.Add(BehaviorType.SDive);
                break;
            case BehaviorScript.StalkWave:
                wave.behaviorTypes.Add(BehaviorType.Stalk);
                wave.behaviorTypes.Add(BehaviorType.Shoot);
                break;
            case BehaviorScript.FreeWave:
                wave.behaviorTypes.Add(BehaviorType.FreeShooting);
                break;
            case BehaviorScript.AsteroidWave:
                break;
            case BehaviorScript.FastAsteroidWave:
                break;
            case BehaviorScript.BossWave:
                break;
            case BehaviorScript.StaticWave:
                break;
        }
    }

    /// <summary>
    /// Maps each formation placeholder id to a concrete enemy name for the given wave type. Boss
    /// and mini-boss waves map ids 0–3 to the single name at the current rotation index, so every
    /// boss slot is the same enemy.
    /// </summary>
    private Dictionary<int, string> EnemyNameByPlaceHolder(WaveType waveType)
    {
        Dictionary<int, string> placeHolderNames = new Dictionary<int, string>();
        if (waveType.Equals(WaveType.Boss))
        {
            placeHolderNames.Add(0, bossNames[bossIndex]);
            placeHolderNames.Add(1, bossNames[bossIndex]);
            placeHolderNames.Add(2, bossNames[bossIndex]);
            placeHolderNames.Add(3, bossNames[bossIndex]);
        }
        else if (waveType.Equals(WaveType.MiniBoss))
        {
            placeHolderNames.Add(0, minibossNames[miniBossNameIndex]);
            placeHolderNames.Add(1, minibossNames[miniBossNameIndex]);
            placeHolderNames.Add(2, minibossNames[miniBossNameIndex]);
            placeHolderNames.Add(3, minibossNames[miniBossNameIndex]);
        }
        else if (waveType.Equals(WaveType.Meteor))
        {
            placeHolderNames.Add(11, "MeteorL");
            // random.Next(1, 3) returns 1 or 2, so the medium and small meteor names end in 1 or
            // 2.
            placeHolderNames.Add(12, "MeteorM" + random.Next(1, 3));
            placeHolderNames.Add(13, "MeteorS" + random.Next(1, 3));
        }
        else if (waveType.Equals(WaveType.Free))
        {
            // Ids 1 and 2 are fixed, while ids 0 and 3 are each an independent coin flip between
            // the same two names.
            placeHolderNames.Add(0, UnityEngine.Random.value < 0.5f ? "Dragonling" : "Abandon");
            placeHolderNames.Add(1, "Dragonling");
            placeHolderNames.Add(2, "Abandon");
            placeHolderNames.Add(3, UnityEngine.Random.value < 0.5f ? "Dragonling" : "Abandon");
        }
        else
        {
            // For all other waves, ids 0–3 get the four worker types in shuffled order, so each
            // appears exactly once. Ids 4–6 each draw an elite name independently, so repeats are
            // possible. Meteor and stalker ids are also mapped here.
            string[] workerNames = new string[] {"Worker1", "Worker2", "Worker3", "Crab"};
            Static.Shuffle<string>(workerNames);
            placeHolderNames.Add(0, workerNames[0]);
            placeHolderNames.Add(1, workerNames[1]);
            placeHolderNames.Add(2, workerNames[2]);
            placeHolderNames.Add(3, workerNames[3]);
            placeHolderNames.Add(4, eliteEnemyNames[random.Next(0, eliteEnemyNames.Length)]);
            placeHolderNames.Add(5, eliteEnemyNames[random.Next(0, eliteEnemyNames.Length)]);
            placeHolderNames.Add(6, eliteEnemyNames[random.Next(0, eliteEnemyNames.Length)]);
            placeHolderNames.Add(11, "MeteorL");
            placeHolderNames.Add(12, "MeteorM" + random.Next(1, 3));
            placeHolderNames.Add(13, "MeteorS" + random.Next(1, 3));
            placeHolderNames.Add(35, "Stalker");
            placeHolderNames.Add(36, "Stalker");
            placeHolderNames.Add(37, "Stalker");
        }

        return placeHolderNames;
    }

    /// <summary>
    /// Pre-instantiates every non-developing enemy into the pool under its enemy name. Creeps get
    /// 20 clones and other types get 1 clone; the configured template instance is also returned,
    /// giving 21 or 2 pooled objects per enemy.
    /// </summary>
    private void LoadEnemyToPool()
    {
        foreach (Enemy enemy in GameData.Instance.enemies.Values)
        {
            if (enemy.developing)
            {
                continue;
            }

            GameObject enemyPrefab = Object.Instantiate(VResources.Load<GameObject>("Prefabs/Enemies/" + enemy.enemyName));
            BaseEnemy enemyScript = enemyPrefab.GetComponent<BaseEnemy>();
            // The template is configured before cloning, so each clone starts from the configured
            // state.
            enemyScript.SetPreference();
            enemyScript.enemyName = enemy.enemyName;
            int loop = enemy.enemyType.Equals(EnemyType.Creep) ? 20 : 1;
            Enumerable.Range(0, loop).ToList().ForEach(arg =>
            {
                GameObject e = Object.Instantiate(enemyPrefab);
                Pooling.Instance.ReturnObject(enemy.enemyName, e, 0);
            });

            Pooling.Instance.ReturnObject(enemy.enemyName, enemyPrefab, 0);
        }
    }

    /// <summary>
    /// Starts the wave that LoadWave already prepared. It resets the power-up drop rate, shows the
    /// boss warning instead of the wave number on boss waves, then hands the wave to
    /// WaveController.
    /// </summary>
    public override void StartLevel()
    {
        currentPowerUpDropRate = defaultPowerUpDropRate;
        if (currentFormation.waveType.Equals(WaveType.Boss))
        {
            UINaviInGame.Instance.ShowPopupWarning();
        }
        else
        {
            UIInGame.Instance.StartWaveText(CurrentWaveNumber, 0);
        }

        WaveController.Instance.StartWave(currentGameWave);
        UIInGame.Instance.ShowUI();
    }

    /// <summary>
    /// Runs between waves. It records the pass, stops timing to get a rating, waits, and after boss
    /// or mini-boss waves restarts the switch background and moves to the next map. Only then does
    /// it advance both counters and build and start the next wave.
    /// </summary>
    protected override IEnumerator WaveEnd()
    {
        QuestDataCollection.Instance.PassWaveEndlessMode();
        WaveController.Instance.OnWaveEnd();
        // The rating is taken before the delays, so the waiting time here does not count towards
        // the wave time.
        int waveRating = StopWaveTiming();
        if (dropItemPauseCountDownWhileWaveEnd)
        {
            powerupCountDownRate = 0;
        }

        yield return new WaitForSeconds(0.05f);
        UIInGame.Instance.WaveEndText(waveRating);
        yield return new WaitForSeconds(nextWaveDelay);
        // currentFormation still holds the finished wave here, because LoadWave has not yet run.
        if (currentFormation.waveType.Equals(WaveType.Boss) || currentFormation.waveType.Equals(WaveType.MiniBoss))
        {
            switchBG.SetActive(false);
            switchBG.SetActive(true);
            yield return new WaitForSeconds(1f);
            BGInGame.Instance.EndlessNextMap();
            yield return new WaitForSeconds(1.16f);
        }

        currentWave++;
        realWave++;
        LoadWave();
        AnalyticDataCollector.Instance.EndlessWavePass();
        // After LoadWave, currentFormation is the new wave. A boss wave swaps in the boss
        // soundtrack and sets lastWaveWasBoss, so the next non-boss wave switches back to the
        // normal track once.
        if (currentFormation.waveType.Equals(WaveType.Boss))
        {
            UINaviInGame.Instance.ShowPopupWarning();
            InGameSound.Instance.StopSoundTrack();
            InGameSound.Instance.PlayBossSoundTrack();
            lastWaveWasBoss = true;
        }
        else
        {
            UIInGame.Instance.StartWaveText(CurrentWaveNumber, 0);
            if (lastWaveWasBoss)
            {
                InGameSound.Instance.StopSoundTrack();
                InGameSound.Instance.PlaySoundTrack();
                lastWaveWasBoss = false;
            }
        }

        WaveController.Instance.StartWave(currentGameWave);
    }

    /// <summary>
    /// Rates the finished wave from 1 (best) to 3. Boss, mini-boss and meteor waves always rate 1.
    /// Other waves rate 1 at 15 seconds or less, 2 up to 22 seconds, and 3 after that. For example,
    /// 18 seconds rates 2 and increments only coolRatingCount.
    /// </summary>
    public override int StopWaveTiming()
    {
        waveTiming = false;
        if (currentGameWave.waveType.Equals(WaveType.Boss) ||
            currentGameWave.waveType.Equals(WaveType.MiniBoss) ||
            currentGameWave.waveType.Equals(WaveType.Meteor))
        {
            greatRatingCount++;
            coolRatingCount++;
            return 1;
        }

        if (this.waveTimer <= 15)
        {
            greatRatingCount++;
            coolRatingCount++;
            return 1;
        }

        if (this.waveTimer <= 22)
        {
            coolRatingCount++;
            return 2;
        }

        return 3;
    }

    /// <summary>
    /// Losing in endless mode shows the death countdown popup, with 1 passed as its delay.
    /// </summary>
    public override void GameLose()
    {
        UINaviInGame.Instance.ShowPopupDieCownDown(1f);
    }

    /// <summary>
    /// Ticks the wave timer every frame while timing is on. The first time it reaches
    /// maxTimePerWave, it raises the difficulty once per wave, except on boss and mini-boss waves.
    /// The flag is still set on those waves, so they never trigger it.
    /// </summary>
    protected override IEnumerator WaveTimer()
    {
        while (this.waveTiming)
        {
            this.waveTimer += Time.deltaTime;
            this.waveTimerText.text = this.waveTimer.ToString("00");
            if (this.waveTimer >= maxTimePerWave && !this.difficultIncreaseTriggered)
            {
                this.difficultIncreaseTriggered = true;
                if (!currentGameWave.waveType.Equals(WaveType.Boss) &&
                    !currentGameWave.waveType.Equals(WaveType.MiniBoss))
                {
                    WaveController.Instance.DifficultIncrease();
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Endless mode has no final wave.
    /// </summary>
    public override bool IsLastWave
    {
        get { return false; }
    }

    public override GameWave CurrentGameWave
    {
        get { return currentGameWave; }
    }
}
