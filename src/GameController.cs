/*
 * Runs one campaign level. Start loads the data and level number, reads the level's waves, fills
 * the pool and flies the ship in; the ShipInPosition event then calls StartLevel, which hands the
 * built wave to WaveController. Every enemy leaving play goes through RemoveEnemy, and the last
 * one starts WaveEnd, which either wins the level or builds and starts the next wave. The
 * EnemyInFormation event starts a per-wave timer whose result rates the wave. Fail scores saved on
 * surrender or revive lower the difficulty of later tries at the same level.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The play scene's controller. A campaign level plays the waves of its level data in order and is
/// won when the last wave ends; EndlessController overrides the wave flow.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;

    /// <summary>
    /// The enemies in play; RemoveEnemy ends the wave when this list empties, and
    /// EnemyNearestToObject searches it.
    /// </summary>
    public List<BaseEnemy> enemies = new List<BaseEnemy>();
    /// <summary>
    /// Filled by LoadLevel with one entry per wave; currentWaveIndex indexes it.
    /// </summary>
    public List<LevelWave> WaveLists = new List<LevelWave>();
    public int currentLevelNumber;
    public int currentWaveIndex;
    public int collectedGold;
    /// <summary>
    /// LevelWin's third status needs every placed hoarder killed, with none lost alive.
    /// </summary>
    public int TotalHoarder;
    public int KilledHoarder;
    public bool hoarderVanished;
    /// <summary>
    /// Set by GameLose; LevelWin grants the second status only while it is false.
    /// </summary>
    public bool FailConditionTwo;
    public bool IsWinLevel;
    public bool GameOver;
    /// <summary>
    /// Either isGameEnd or GameOver stops RemoveEnemy from starting another WaveEnd.
    /// </summary>
    public bool isGameEnd;
    public bool isHardMode;
    public bool isTestShip;
    public bool pausing;
    public bool showTutorial;
    public bool waveTiming;
    /// <summary>
    /// When set, WaveEnd sets powerupCountDownRate to 0 for the gap between waves.
    /// </summary>
    public bool dropItemPauseCountDownWhileWaveEnd;
    public float dropItemDisappearRate = 1f;
    public float powerupCountDownRate = 1f;

    [SerializeField] protected ShipController playerShip;
    [SerializeField] protected GameObject floatingBG;
    [SerializeField] protected Text waveTimerText;
    /// <summary>
    /// Shared by item drops, creep upgrades and hoarder picks.
    /// </summary>
    protected System.Random random = new System.Random();
    protected List<LevelDropItem> levelDropItems = new List<LevelDropItem>();
    protected List<Bullet> enemyBullets = new List<Bullet>();
    protected float currentPowerUpDropRate;
    /// <summary>
    /// Overwritten by SetDropRate; StartLevel resets the current rate from it.
    /// </summary>
    protected float defaultPowerUpDropRate = 4f;
    protected int maxPowerUpDrop = 5;
    protected float bossDifficult;
    protected float nextWaveDelay = 1.5f;
    /// <summary>
    /// After this many seconds in one wave, WaveTimer asks WaveController for one difficulty
    /// increase.
    /// </summary>
    protected float maxTimePerWave = 30f;
    protected float waveTimer;
    /// <summary>
    /// Keeps that increase to once per wave; it is cleared when the timer restarts.
    /// </summary>
    protected bool difficultIncreaseTriggered;
    protected int greatRatingCount;
    protected int coolRatingCount;
    /// <summary>
    /// The campaign wave built by LoadWave, which StartLevel and WaveEnd hand to WaveController.
    /// </summary>
    private GameWave levelWave;
    /// <summary>
    /// Passed by ref to Formula.GetEndlessWaveGold on every LoadWave.
    /// </summary>
    private int waveGoldCount;
    /// <summary>
    /// The slot count of all the level's formations, summed by LoadLevel; GameLose reports
    /// killedEnemyCount against it.
    /// </summary>
    private int levelEnemyCount;
    private int killedEnemyCount;
    private int droppedItemCount;

    public ShipController PlayerShip
    {
        get { return playerShip; }
    }

    public Transform ShipTransform
    {
        get { return playerShip.transform; }
    }

    public virtual bool isEndless
    {
        get { return false; }
    }

    public virtual bool IsLastWave
    {
        // True from the last index on; an empty WaveLists makes it true at index 0, since 0 >= -1.
        get { return currentWaveIndex >= WaveLists.Count - 1; }
    }

    public virtual GameWave CurrentGameWave
    {
        get { return levelWave; }
    }

    protected void Awake()
    {
        Instance = this;
    }

    protected virtual void Start()
    {
        GameData.Instance.LoadData();
        // A test ship always plays level 1 and skips the analytics and level-played records.
        currentLevelNumber = isTestShip ? 1 : UINaviInGame.Instance.GetCurLevel();
        if (!isTestShip)
        {
            AnalyticDataCollector.Instance.PlayNewGame(PlayMode.campaign);
            if (isHardMode)
            {
                GameData.Instance.dataKeeper.PlayHardLevel(currentLevelNumber);
            }
            else
            {
                GameData.Instance.dataKeeper.PlayLevel(currentLevelNumber);
            }
        }
        // The first wave is built before RegisterEvent, and the ShipInPosition listener is in
        // place before StartShip flies the ship in.
        LoadLevel();
        RegisterEvent();
        LoadObjectToPool();
        StartShip();
    }

    // Campaign waves come from Data/Levels/Level<N> (hard mode: Data/LevelsHard/Level<N>), each wave in Wave's JSON
    // form; the first enemy set binds the formation's placeholders.
    private void LoadLevel()
    {
        TextAsset asset = Resources.Load<TextAsset>((isHardMode ? "Data/LevelsHard/Level" : "Data/Levels/Level") + currentLevelNumber);
        // A missing level asset throws a NullReferenceException here.
        JSONArray waves = JSON.Parse(asset.text)["waves"].AsArray;
        WaveLists.Clear();
        for (int i = 0; i < waves.Count; i++)
        {
            Wave wave = new Wave(waves[i]);
            LevelWave levelWave = new LevelWave();
            levelWave.formationName = wave.formationName;
            levelWave.waveName = wave.waveName;
            levelWave.waveType = wave.waveType;
            // Placeholder keys are stored as strings and parsed with int.Parse. A wave with no
            // enemy set, or with a non-numeric key, throws.
            levelWave.enemyBinds = wave.enemySets[0].enemies.ToDictionary(e => int.Parse(e.Key), e => e.Value);
            WaveLists.Add(levelWave);
            // Counts every slot in the formation, including slots that LoadWave later skips for
            // having no bound enemy.
            levelEnemyCount += GameData.Instance.formations[wave.formationName].enemyList.Count;
        }
        foreach (DropItem dropItem in GameData.Instance.dropItems.Values)
        {
            LevelDropItem levelDropItem = new LevelDropItem();
            levelDropItem.itemName = dropItem.itemName;
            // maxItemPerLevel is set to -1; DropItem reads only dropRate and the level-wide
            // maxPowerUpDrop.
            levelDropItem.maxItemPerLevel = -1;
            levelDropItem.dropRate = dropItem.itemDropRate;
            levelDropItems.Add(levelDropItem);
        }
        // The first wave is built now; StartLevel starts it later.
        currentWaveIndex = 0;
        LoadWave();
    }

    private void StartShip()
    {
        ShipInfo shipInfo = UINaviInGame.Instance.GetCurrentShip();
        // Prefab names use the one-based id in two digits: id 0 gives Ship01, and id 11 gives
        // Ship12.
        int shipId = isTestShip ? UIPlayerInfor.Instance.CurrentTestShip : shipInfo.shipId;
        PlayerShip.SetupShip("Ship" + (shipId + 1).ToString("00"), isTestShip ? 1 : shipInfo.level, isTestShip ? 1 : shipInfo.evolve);
        PlayerShip.CurrentShip.PlayFlyinAnimation();
        PlayerShip.StartCoroutine(PlayerShip.FlyInDone(1f));
        InGameSound.Instance.PlayShipEngine(1, true);
        InGameSound.Instance.PlaySoundTrack();
    }

    // Builds the current campaign wave from its formation, the enemies bound to its placeholders and the level's
    // difficulty, lowered by the level's fail score.
    private void LoadWave()
    {
        LevelWave lw = WaveLists[currentWaveIndex];
        Formation formation = GameData.Instance.formations[lw.formationName];
        DifficultScaling scaling = GameData.Instance.difficultScaling;
        int failScore = isTestShip ? 0 : GameData.Instance.dataKeeper.GetLevelFailScore(currentLevelNumber, isHardMode);
        Difficult difficult = new Difficult();
        difficult.level = currentLevelNumber;
        // Example: with endlessFirstWaveDif 1, endlessScaleFactor 1.1, level 3 in hard mode and a
        // fail score of 5, difficulty = 1 × 1.21 × 2 / 1.5 ≈ 1.61.
        difficult.difficulty = scaling.endlessFirstWaveDif * Mathf.Pow(scaling.endlessScaleFactor, currentLevelNumber - 1)
            * (isHardMode ? 2f : 1f) / (1f + 0.1f * failScore);
        // Mob HP, mob behaviour and boss difficulty all take this same value.
        difficult.mobHP = difficult.difficulty;
        difficult.mobBehavior = difficult.difficulty;
        bossDifficult = difficult.difficulty;
        GameWave wave = new GameWave();
        wave.waveType = lw.waveType;
        wave.formationName = lw.formationName;
        wave.waveDifficult = difficult;
        // Always uses the first mob behaviour entry, whatever the level.
        wave.mobDifficult = new MobBehaviorDifficult(scaling.mobBehaviorDifficults[0]);
        // Boss, mini-boss and meteor waves get no behaviours; every other wave shoots, aim-shoots
        // and dives.
        wave.behaviorTypes = lw.waveType.Equals(WaveType.Boss) || lw.waveType.Equals(WaveType.MiniBoss) || lw.waveType.Equals(WaveType.Meteor)
            ? new List<BehaviorType>() : new List<BehaviorType> { BehaviorType.Shoot, BehaviorType.AimShooting, BehaviorType.Dive };
        wave.waveGold = Formula.GetEndlessWaveGold(lw.waveType, false, ref waveGoldCount);
        wave.meAndTheBoys = new Dictionary<string, string[]>();
        wave.dropPowerUpWhen = new Dictionary<int, string[]>();
        List<EnemySlot> slots = new List<EnemySlot>();
        List<Enemy> enemyList = new List<Enemy>();
        // Only slots whose placeholder is bound are kept. Each one goes into a new EnemySlot
        // filled by Copy, and the slot and enemy are added in the same step, so the two lists stay
        // index-aligned.
        foreach (EnemySlot slot in formation.enemyList.Where(s => lw.enemyBinds.ContainsKey(s.placeHolder)))
        {
            EnemySlot newSlot = new EnemySlot();
            newSlot.Copy(slot);
            slots.Add(newSlot);
            // A bound name that is not in GameData.enemies throws KeyNotFoundException.
            Enemy enemy = new Enemy(GameData.Instance.enemies[lw.enemyBinds[slot.placeHolder]]);
            // HP is raised by the difficulty but never lowered: a difficulty of 0.8 leaves baseHP
            // unchanged, while 1.61 turns 100 into 161.
            enemy.baseHP *= Mathf.Max(1f, difficult.mobHP);
            enemyList.Add(enemy);
        }
        wave.enemySlots = slots;
        wave.enemies = enemyList;
        levelWave = wave;
    }

    protected virtual void OnApplicationQuit()
    {
        // Quitting a campaign level that is neither won nor over is scored as a surrender.
        if (!GameOver && !isTestShip && !IsWinLevel)
        {
            FailScorePlayerSurrender();
        }
    }

    public virtual void RestartGame()
    {
        // ResetScene clears enemies, bullets, coroutines and counters; WaveLists is kept, so the
        // restart replays the loaded waves from index 0.
        ResetScene();
        PlayerShip.ResetShip();
        currentWaveIndex = 0;
        LoadWave();
        StartShip();
    }

    public virtual void StartLevel()
    {
        // The drop rate resets on each level start, but not between waves.
        currentPowerUpDropRate = defaultPowerUpDropRate;
        UIInGame.Instance.StartWaveText(currentWaveIndex + 1, WaveLists.Count);
        WaveController.Instance.StartWave(levelWave);
        UIInGame.Instance.ShowUI();
    }

    protected virtual IEnumerator WaveEnd()
    {
        WaveController.Instance.OnWaveEnd();
        // Timing stops before the pause, so the wait is not counted in the rating.
        int waveRating = StopWaveTiming();
        if (dropItemPauseCountDownWhileWaveEnd)
        {
            powerupCountDownRate = 0;
        }
        yield return new WaitForSeconds(0.05f);
        UIInGame.Instance.WaveEndText(waveRating);
        // On the last wave the end flags are set first, so later RemoveEnemy calls start no
        // further WaveEnd.
        if (IsLastWave)
        {
            isGameEnd = true;
            IsWinLevel = true;
            StartCoroutine(PlayerShip.ToInfinityAndBeyond());
            yield break;
        }
        // After nextWaveDelay (1.5 s by default), the power-up countdown resumes and the next wave
        // is built and started without going through StartLevel.
        yield return new WaitForSeconds(nextWaveDelay);
        powerupCountDownRate = 1;
        currentWaveIndex++;
        LoadWave();
        UIInGame.Instance.StartWaveText(currentWaveIndex + 1, WaveLists.Count);
        WaveController.Instance.StartWave(levelWave);
    }

    protected virtual IEnumerator WaveTimer()
    {
        while (waveTiming)
        {
            // Built on Time.deltaTime, so the timer stands still while the time scale is 0.
            waveTimer += Time.deltaTime;
            // Shown as two rounded digits: 7.6 displays as 08.
            waveTimerText.text = waveTimer.ToString("00");
            if (waveTimer >= maxTimePerWave && !difficultIncreaseTriggered)
            {
                difficultIncreaseTriggered = true;
                WaveController.Instance.DifficultIncrease();
            }
            yield return null;
        }
    }

    /// <summary>
    /// Rates the wave by its time: 1 at 15s or less, 2 at 22s or less, 3 otherwise.
    /// </summary>
    public virtual int StopWaveTiming()
    {
        waveTiming = false;
        // Example: 12 s counts toward both great and cool and returns 1; 20 s counts cool only and
        // returns 2; 30 s returns 3.
        if (waveTimer <= 15)
        {
            greatRatingCount++;
            coolRatingCount++;
            return 1;
        }
        if (waveTimer <= 22)
        {
            coolRatingCount++;
            return 2;
        }
        return 3;
    }

    public virtual void GameLose()
    {
        FailConditionTwo = true;
        // Reports the share of the level's enemies killed, or 0 if the level had none: 12 of 40
        // gives 0.3.
        UINaviInGame.Instance.ShowPopupDieCownDown(levelEnemyCount > 0 ? (float)killedEnemyCount / levelEnemyCount : 0f);
    }

    public void LevelWin()
    {
        GameOver = true;
        if (isTestShip)
        {
            UINaviInGame.Instance.ShowPopupEndTestShip();
            return;
        }
        bool status3 = !hoarderVanished && KilledHoarder == TotalHoarder;
        // The first status is always true here; the second fails once GameLose has run during this
        // level.
        UINaviInGame.Instance.ShowPopupVictory(true, !FailConditionTwo, status3, collectedGold);
    }

    public int getCurWave()
    {
        return currentWaveIndex + 1;
    }

    public Transform EnemyNearestToObject(Transform obj)
    {
        // Only on-screen enemies count. The nearest is found by squared distance, ties go to the
        // earlier list entry, and the result is null when none qualify.
        BaseEnemy nearest = enemies.Where(e => e.inScreen)
            .OrderBy(e => (e.transform.position - obj.position).sqrMagnitude).FirstOrDefault();
        return nearest != null ? nearest.myTransform : null;
    }

    public void AddEnemy(BaseEnemy enemy)
    {
        enemies.Add(enemy);
    }

    /// <summary>
    /// Takes the enemy out of play and back to its pool; a killed one drops its gold. The wave ends
    /// when its last enemy is gone.
    /// </summary>
    public void RemoveEnemy(BaseEnemy enemy, bool killed)
    {
        // An enemy that is not in the list is ignored, so a second call for the same enemy does
        // nothing.
        if (!enemies.Remove(enemy))
        {
            return;
        }
        bool hoarder = enemy.enemyName.Equals("Hoarder");
        if (killed)
        {
            killedEnemyCount++;
            // Gold and an item roll happen only for kills, at the enemy's position.
            DropGold(enemy, enemy.myTransform.position);
            DropItem(enemy.myTransform.position);
            if (hoarder)
            {
                KilledHoarder++;
            }
        }
        else if (hoarder)
        {
            hoarderVanished = true;
        }
        // The transform's tweens are killed before the object returns to the pool, so they stop
        // moving it.
        enemy.myTransform.DOKill();
        enemy.Die(killed);
        Pooling.Instance.ReturnObject(enemy.enemyName, enemy.gameObject);
        // The wave ends only when the list is empty and the level is still running.
        if (enemies.Count == 0 && !isGameEnd && !GameOver)
        {
            StartCoroutine(WaveEnd());
        }
    }

    public void AddEnemyBullet(Bullet bullet)
    {
        enemyBullets.Add(bullet);
    }

    public void ClearAllEnemy()
    {
        WaveController.Instance.OnWaveEnd();
        // Iterates a copy because the loop removes from enemies; unlike RemoveEnemy, it counts no
        // kills, drops nothing and starts no WaveEnd.
        foreach (BaseEnemy enemy in enemies.ToArray())
        {
            enemies.Remove(enemy);
            enemy.myTransform.DOKill();
            enemy.Die(false);
            Pooling.Instance.ReturnObject(enemy.enemyName, enemy.gameObject);
        }
        foreach (Bullet bullet in enemyBullets)
        {
            // Skips bullets that are destroyed or already pooled.
            if (bullet != null && !bullet.inPool)
            {
                Pooling.Instance.ReturnBullet(bullet, 0);
            }
        }
        enemyBullets.Clear();
    }

    public void DropGold(BaseEnemy enemy, Vector3 position)
    {
        collectedGold += enemy.goldCarry;
        // Zeroed after being added, so the same enemy cannot pay out twice.
        enemy.goldCarry = 0;
    }

    // A killed enemy drops at most one of the level's items, each by its rate, up to maxPowerUpDrop a level.
    private void DropItem(Vector3 position)
    {
        // Items are tried in levelDropItems order, each with its own roll, and the first success
        // drops and stops. Example: with rates 0.1 then 0.2, the second item drops on about 0.9 ×
        // 0.2 = 0.18 of kills.
        foreach (LevelDropItem item in levelDropItems)
        {
            if (droppedItemCount < maxPowerUpDrop && random.NextDouble() < item.dropRate)
            {
                Pooling.Instance.SpawnObject(item.itemName, position, true, "Items/");
                droppedItemCount++;
                return;
            }
        }
    }

    public void SetDropRate(int maxDrop, float dropRate)
    {
        // Also overwrites the current rate, which StartLevel later resets from the default.
        maxPowerUpDrop = maxDrop;
        defaultPowerUpDropRate = dropRate;
        currentPowerUpDropRate = dropRate;
    }

    public void FailScorePlayerSurrender()
    {
        // A surrender passes 3 to UpdateFailScore, and the result is saved at once.
        GameData.Instance.dataKeeper.UpdateFailScore(currentLevelNumber, 3, isHardMode);
        GameData.Instance.dataKeeper.SaveDynamicDifficulty();
    }

    public void FailScoreRevive(bool paid, int price)
    {
        // Example: a paid revive priced 5 passes 6, and a free revive passes 1.
        GameData.Instance.dataKeeper.UpdateFailScore(currentLevelNumber, paid ? 1 + price : 1, isHardMode);
        GameData.Instance.dataKeeper.SaveDynamicDifficulty();
    }

    /// <summary>
    /// The wave timer runs from the moment the wave's enemies are in formation; under the tutorial the ship in
    /// position starts the level.
    /// </summary>
    protected void RegisterEvent()
    {
        // Each formation arrival restarts the timer at 0 and re-arms the one-time difficulty
        // increase.
        this.RegisterListener(EventID.EnemyInFormation, (param) =>
        {
            waveTimer = 0;
            difficultIncreaseTriggered = false;
            waveTiming = true;
            StartCoroutine(WaveTimer());
        });
        // Every ShipInPosition event starts the current wave and resets the drop rate.
        this.RegisterListener(EventID.ShipInPosition, (param) => StartLevel());
    }

    protected void LoadObjectToPool()
    {
        // Five explosion effects are spawned and returned at once, so they sit ready in the pool.
        for (int i = 0; i < 5; i++)
        {
            Pooling.Instance.ReturnObject("EnemyExplode", Pooling.Instance.SpawnObject("EnemyExplode", false, "Effects/"));
        }
    }

    protected void ResetScene()
    {
        ClearAllEnemy();
        // Also stops the wave timer and any pending WaveEnd coroutine.
        StopAllCoroutines();
        collectedGold = 0;
        droppedItemCount = 0;
        TotalHoarder = 0;
        KilledHoarder = 0;
        hoarderVanished = false;
        FailConditionTwo = false;
        IsWinLevel = false;
        GameOver = false;
        isGameEnd = false;
        waveTiming = false;
        greatRatingCount = 0;
        coolRatingCount = 0;
        powerupCountDownRate = 1;
        UINaviInGame.Instance.ResetUI();
    }

    /// <summary>
    /// Each creep is swapped for the next stronger creep of the data (by base HP) with a chance that
    /// grows with the wave's mob type value.
    /// </summary>
    protected void SetEnemyByWaveDiffcult(ref List<EnemySlot> slots, ref List<Enemy> enemyList, Formation formation, Difficult difficult)
    {
        // Live creeps from the data, excluding Hoarder and Stalker, sorted weakest to strongest by
        // baseHP.
        List<Enemy> creeps = GameData.Instance.enemies.Values
            .Where(e => e.enemyType.Equals(EnemyType.Creep) && !e.developing && !e.enemyName.Equals("Hoarder") && !e.enemyName.Equals("Stalker"))
            .OrderBy(e => e.baseHP).ToList();
        for (int i = 0; i < enemyList.Count; i++)
        {
            string enemyName = enemyList[i].enemyName;
            int index = creeps.FindIndex(e => e.enemyName.Equals(enemyName));
            // An enemy missing from that list, or already the strongest, is never swapped; mobType
            // is the swap chance, so 0.3 swaps about three creeps in ten.
            if (index >= 0 && index < creeps.Count - 1 && random.NextDouble() < difficult.mobType)
            {
                // The difficulty scaling already applied is kept as a ratio: a base-100 creep
                // scaled to 150 becomes the next creep with its base times 1.5.
                float hpScale = enemyList[i].baseHP / creeps[index].baseHP;
                enemyList[i] = new Enemy(creeps[index + 1]);
                enemyList[i].baseHP *= hpScale;
            }
        }
    }

    /// <summary>
    /// One random creep of the wave becomes the hoarder, which carries the given gold.
    /// </summary>
    protected void ReplaceCreepWithHoarder(ref List<Enemy> enemyList, ref GameWave wave, float hoarderGold)
    {
        // Copied to a local because a ref parameter cannot be used inside a lambda.
        List<Enemy> list = enemyList;
        List<int> creepIndexes = Enumerable.Range(0, list.Count).Where(i => list[i].enemyType.Equals(EnemyType.Creep)).ToList();
        // A wave with no creep gets no hoarder, and its hoarderGold is left unchanged.
        if (creepIndexes.Count == 0)
        {
            return;
        }
        // The hoarder takes its data values with no difficulty scaling, and TotalHoarder counts it
        // toward LevelWin's third status.
        enemyList[creepIndexes[random.Next(creepIndexes.Count)]] = new Enemy(GameData.Instance.enemies["Hoarder"]);
        wave.hoarderGold = hoarderGold;
        TotalHoarder++;
    }
}
