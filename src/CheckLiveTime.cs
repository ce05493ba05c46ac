/*
 * Runs as a persistent singleton that polls player state on three timers and turns it into
 * tutorial queue entries, offer resets, buff expiry and UI notifications. Update drives the timed
 * work: every 60 seconds it refreshes the revive offer stamp and expires buffs, every second it
 * renews timed offer packs, queues tutorials, advances the bonus damage stack and refreshes daily
 * quests, and every 30 seconds it clears local notifications. All checks read and write through
 * GameData's dataKeeper and questKeeper, and each timed batch is skipped while dataKeeper is null.
 * Other screens call the public query and notification methods, which report through
 * EventDispatcher events or the public flag fields. Init must run before the first minute tick and
 * before ShowNotiCanEvolve, since it creates the two lists they use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheckLiveTime : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; later copies destroy themselves, so this stays the single live
    /// instance.
    /// </summary>
    private static CheckLiveTime instance;

    public static CheckLiveTime Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Ship index found by CheckCanShowTutEvolve; written only when that method returns true, so
    /// otherwise it keeps its last value.
    /// </summary>
    [HideInInspector]
    public int idShipCanEvolve;

    /// <summary>
    /// Filled by ShowNotiCanEvolve with every ship index that can be unlocked or evolved now; null
    /// until Init runs.
    /// </summary>
    [HideInInspector]
    public List<int> listIdShipCanEvolve;
    /// <summary>
    /// True only when the latest ShowNotiCanEvolve found more candidate ships than the count stored
    /// by SetViewedShipCanEvolve.
    /// </summary>
    [HideInInspector]
    public bool canUnlockOrEvolve;
    [HideInInspector]
    public bool hasUnlockProgression;
    /// <summary>
    /// This flag and hasFinishDailyQuest are recomputed from scratch by each ShowNotiFinishQuest
    /// call.
    /// </summary>
    [HideInInspector]
    public bool hasFinishAchievement;
    [HideInInspector]
    public bool hasFinishDailyQuest;
    [HideInInspector]
    public bool isDailyGiftShowed;

    /// <summary>
    /// Keeps the first instance alive across scene loads and destroys any duplicate GameObject,
    /// returning early so the duplicate never overwrites instance.
    /// </summary>
    private void Awake()
    {
        if (instance)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Buff names whose expiry CheckExpireBuff polls; built in Init from three ITEM_NAME values.
    /// </summary>
    private List<string> listBuff;
    /// <summary>
    /// Creates both lists anew, so calling it again drops any ship ids gathered earlier.
    /// </summary>
    public void Init()
    {
        listBuff = new List<string>();
        listIdShipCanEvolve = new List<int>();

        listBuff.Add(ITEM_NAME.HERO_GALAXY.ToString());
        listBuff.Add(ITEM_NAME.BRAVE_PILOT.ToString());
        listBuff.Add(ITEM_NAME.GOLD_BOOST.ToString());
    }

    /// <summary>
    /// Seconds accumulated toward the 60 second, 1 second and 30 second batches in Update.
    /// </summary>
    private float checkTime1P;
    private float checkTime1s;
    private float checkTime30s;

    /// <summary>
    /// Fields start at zero by default, so checkTime30s also begins at zero without being set here.
    /// </summary>
    void Start()
    {
        checkTime1P = 0;
        checkTime1s = 0;
    }

    /// <summary>
    /// Each timer is reset to zero rather than reduced by its period, so leftover time is dropped;
    /// with 0.7 second frames the one-second batch runs at 1.4, 2.8 and so on.
    /// </summary>
    void Update()
    {
        checkTime1P += Time.deltaTime;
        if (checkTime1P > 60f)
        {
            checkTime1P = 0;
            // The timer resets even while dataKeeper is null, so a skipped batch waits a full
            // period before trying again.
            if (GameData.Instance.dataKeeper != null)
            {
                CheckOfferReviveReset();
                CheckExpireBuff();
            }
        }

        checkTime1s += Time.deltaTime;
        if (checkTime1s > 1f)
        {
            checkTime1s = 0;
            if (GameData.Instance.dataKeeper != null)
            {
                CheckTimeCustomOfferPack();
                CheckTutorialFocus();
                // Called once per one-second batch, so the stack advances per batch, not per
                // frame.
                PurchaseBonusDamage.Instance.CountStackPer1Second();
                CheckDailyQuestRefresh();
            }
        }

        checkTime30s += Time.deltaTime;
        if (checkTime30s > 30f)
        {
            checkTime30s = 0;
            if (GameData.Instance.dataKeeper != null)
            {
                NotificationManager.Instance.RemoveNotifyLocal();
            }
        }
    }

    /// <summary>
    /// Persists the bonus damage stack on exit, since CountStackPer1Second keeps advancing it while
    /// the game runs.
    /// </summary>
    private void OnApplicationQuit()
    {
        PurchaseBonusDamage.Instance.SaveStack();
    }

    /// <summary>
    /// True while the stored remaining time for the buff is positive; zero or negative means
    /// inactive.
    /// </summary>
    public bool CheckStatusActivedBuff(ITEM_NAME buffName)
    {
        return GameData.Instance.dataKeeper.GetBuffRemainTime(buffName.ToString()) > 0;
    }

    /// <summary>
    /// Renews the revive offer stamp when none exists or at least 3600 seconds have passed; a stamp
    /// of 1000 and a current time of 4600 give 3600, so it is recreated.
    /// </summary>
    private void CheckOfferReviveReset()
    {
        int timeOffer = GameData.Instance.dataKeeper.GetTimeOffersRevive();

        if (timeOffer <= 0 || Static.CurrentTimeInSecond - timeOffer >= 3600)
        {
            GameData.Instance.dataKeeper.CreateTimeOffersRevive();
        }
    }

    /// <summary>
    /// Each pack has its own renewal period in seconds: 604800 (seven days) for the brave pack,
    /// 432000 (five days) for both evolve packs, 259200 (three days) for enhancement and 86400 (one
    /// day) for the survival kit. A pack is renewed only when its stamp is positive and strictly
    /// more than its period has passed, so a zero stamp is never started here; after renewal the
    /// matching CheckCanOffer call reevaluates it.
    /// </summary>
    private void CheckTimeCustomOfferPack()
    {
        if (GameData.Instance.dataKeeper.GetBravePackTime() > 0 && Static.CurrentTimeInSecond - GameData.Instance.dataKeeper.GetBravePackTime() > 604800)
        {
            GameData.Instance.dataKeeper.CreateBravePackTime();
            GameData.Instance.dataKeeper.CheckCanOfferBravePack();
        }
        if (GameData.Instance.dataKeeper.GetEvolveEpicShipPackTime() > 0 && Static.CurrentTimeInSecond - GameData.Instance.dataKeeper.GetEvolveEpicShipPackTime() > 432000)
        {
            GameData.Instance.dataKeeper.CreateEvolveEpicShipPackTime();
            GameData.Instance.dataKeeper.CheckCanOfferEvolveEpic();
        }
        if (GameData.Instance.dataKeeper.GetEvolveRareShipPackTime() > 0 && Static.CurrentTimeInSecond - GameData.Instance.dataKeeper.GetEvolveRareShipPackTime() > 432000)
        {
            GameData.Instance.dataKeeper.CreateEvolveRareShipPackTime();
            GameData.Instance.dataKeeper.CheckCanOfferEvolveRare();
        }
        if (GameData.Instance.dataKeeper.GetEnhancementPackTime() > 0 && Static.CurrentTimeInSecond - GameData.Instance.dataKeeper.GetEnhancementPackTime() > 259200)
        {
            GameData.Instance.dataKeeper.CreateEnhancementPackTime();
            GameData.Instance.dataKeeper.CheckCanOfferEnhancement();
        }
        if (GameData.Instance.dataKeeper.GetSurvivalKitPackTime() > 0 && Static.CurrentTimeInSecond - GameData.Instance.dataKeeper.GetSurvivalKitPackTime() > 86400)
        {
            GameData.Instance.dataKeeper.CreateSurvivalKitPackTime();
            GameData.Instance.dataKeeper.CheckCanOfferSurvivalKit();
        }
    }

    /// <summary>
    /// Every second, walks all TutorialData values and queues each tutorial whose condition now
    /// holds and that is neither finished nor already queued. When an addition leaves the queue
    /// with exactly one entry, it resets the tutorial step to 0 and posts UPDATE_STATE_TUTORIAL so
    /// that tutorial starts; if others already wait, the new one just stays queued. Several cases
    /// also require that no tutorial has succeeded yet before starting.
    /// </summary>
    private void CheckTutorialFocus()
    {
        if (!GameData.Instance.dataKeeper.GetEnableTutorial())
        {
            return;
        }
        // Enum order sets the order of checks, so the earliest value that qualifies in a pass
        // takes the first queue slot and starts.
        System.Array values = System.Enum.GetValues(typeof(TutorialData));
        List<TutorialData> successList = GameData.Instance.dataKeeper.GetTutorialSuccess();
        List<TutorialData> queue = GameData.Instance.dataKeeper.GetTutorialQueue();
        for (int i = 0; i < values.Length; i++)
        {
            TutorialData tut = (TutorialData)values.GetValue(i);
            if (successList.Contains(tut) || queue.Contains(tut))
            {
                continue;
            }
            switch (tut)
            {
                case TutorialData.UpgradeShip:
                    int levelMaxCurrent = GameData.Instance.dataKeeper.GetLevelMaxCurrent(false);
                    // Needs a max level of at least 3 and strictly more gold than
                    // GetGoldForLevelUp returns for argument 0.
                    if (levelMaxCurrent >= 3 && GameData.Instance.dataKeeper.Gold > UIPlayerInfor.Instance.GetGoldForLevelUp(0))
                    {
                        GameData.Instance.dataKeeper.ChangeTutorialQueue(TutorialData.UpgradeShip, true);
                        if (GameData.Instance.dataKeeper.GetTutorialQueue().Count == 1)
                        {
                            GameData.Instance.dataKeeper.SetTutorialStep(0);
                            EventDispatcher.Instance.PostEvent(EventID.UPDATE_STATE_TUTORIAL);
                        }
                        Debug.Log("__________________ add to queue: UpgradeShip");
                    }
                    break;
                case TutorialData.UnlockShip:
                    // Ship 0 is excluded by the id > 0 test; the first other ship whose pieces
                    // cover the evolve-0 cost is queued, its id saved in PlayerPrefs under
                    // tut_unlock, and the inner break stops the scan. A cost of 20 with 25 pieces
                    // gives 1.25, which qualifies.
                    for (int id = 0; id < UIConfig.Instance.GetUpgradeConfig().GetSumShip(); id++)
                    {
                        float percent = (float)UIPlayerInfor.Instance.GetShipPieceQuantity(id) / (float)Formula.GetPieceCostToEvolveShip(0);
                        if (percent >= 1f && id > 0)
                        {
                            GameData.Instance.dataKeeper.ChangeTutorialQueue(TutorialData.UnlockShip, true);
                            PlayerPrefs.SetInt("tut_unlock", id);
                            if (GameData.Instance.dataKeeper.GetTutorialQueue().Count == 1)
                            {
                                GameData.Instance.dataKeeper.SetTutorialStep(0);
                                EventDispatcher.Instance.PostEvent(EventID.UPDATE_STATE_TUTORIAL);
                            }
                            Debug.Log("__________________ add to queue: UnlockShip");
                            break;
                        }
                    }
                    break;
                // SelectNewShip is never queued by this check.
                case TutorialData.SelectNewShip:
                    break;
                case TutorialData.EvolveShip:
                    // Same scan as UnlockShip but against the evolve-1 cost and including ship 0;
                    // the chosen id is saved under tut_evolve_ship.
                    for (int id = 0; id < UIConfig.Instance.GetUpgradeConfig().GetSumShip(); id++)
                    {
                        float percent = (float)UIPlayerInfor.Instance.GetShipPieceQuantity(id) / (float)Formula.GetPieceCostToEvolveShip(1);
                        if (percent >= 1f)
                        {
                            GameData.Instance.dataKeeper.ChangeTutorialQueue(TutorialData.EvolveShip, true);
                            PlayerPrefs.SetInt("tut_evolve_ship", id);
                            if (GameData.Instance.dataKeeper.GetTutorialQueue().Count == 1)
                            {
                                GameData.Instance.dataKeeper.SetTutorialStep(0);
                                EventDispatcher.Instance.PostEvent(EventID.UPDATE_STATE_TUTORIAL);
                            }
                            Debug.Log("__________________ add to queue: EvolveShip");
                            break;
                        }
                    }
                    break;
                case TutorialData.Gacha:
                    // Needs max level 13 or more; queued without a log line.
                    int gachaMaxCurrent = GameData.Instance.dataKeeper.GetLevelMaxCurrent(false);
                    if (gachaMaxCurrent >= 13)
                    {
                        GameData.Instance.dataKeeper.ChangeTutorialQueue(TutorialData.Gacha, true);
                        if (GameData.Instance.dataKeeper.GetTutorialQueue().Count == 1 && GameData.Instance.dataKeeper.GetTutorialSuccess().Count <= 0)
                        {
                            GameData.Instance.dataKeeper.SetTutorialStep(0);
                            EventDispatcher.Instance.PostEvent(EventID.UPDATE_STATE_TUTORIAL);

                        }
                    }
                    break;
                case TutorialData.DailyQuest:
                    // Collects daily quests that are finished, not yet viewed and not of type
                    // SPEND or ADS, the same filter as GetFinishDailyQuestInGame; a max level of
                    // at least 10 is also required.
                    List<IQuest> listFinishDaily = new List<IQuest>();
                    for (int j = 0; j < GameData.Instance.questKeeper.listDailyQuest.Count; j++)
                    {
                        IQuest _daily = GameData.Instance.questKeeper.listDailyQuest[j];
                        if (_daily.isFinish && _daily.questFinishViewed == false && !_daily.strTypeQuest.Equals(QUEST_TYPE2.SPEND) && !_daily.strTypeQuest.Equals(QUEST_TYPE2.ADS))
                        {
                            listFinishDaily.Add(GameData.Instance.questKeeper.listDailyQuest[j]);
                        }
                    }
                    int dailyMaxCurrent = GameData.Instance.dataKeeper.GetLevelMaxCurrent(false);
                    if (dailyMaxCurrent >= 10 && listFinishDaily.Count > 0)
                    {
                        GameData.Instance.dataKeeper.ChangeTutorialQueue(TutorialData.DailyQuest, true);
                        if (GameData.Instance.dataKeeper.GetTutorialQueue().Count == 1 && GameData.Instance.dataKeeper.GetTutorialSuccess().Count <= 0)
                        {
                            GameData.Instance.dataKeeper.SetTutorialStep(0);
                            EventDispatcher.Instance.PostEvent(EventID.UPDATE_STATE_TUTORIAL);
                            
                        }
                        Debug.Log("__________________ add to queue: DailyQuest");
                    }
                    break;
                case TutorialData.Achievement:
                    // Same rule applied to achievements, matching GetFinishAchivementsQuestInGame.
                    List<IQuest> listFinishAchie = new List<IQuest>();
                    for (int j = 0; j < GameData.Instance.questKeeper.listAchievementsQuest.Count; j++)
                    {
                        IQuest _achievement = GameData.Instance.questKeeper.listAchievementsQuest[j];
                        if (_achievement.isFinish && _achievement.questFinishViewed == false && !_achievement.strTypeQuest.Equals(QUEST_TYPE2.SPEND) && !_achievement.strTypeQuest.Equals(QUEST_TYPE2.ADS))
                        {
                            listFinishAchie.Add(GameData.Instance.questKeeper.listAchievementsQuest[j]);
                        }
                    }
                    int achieMaxCurrent = GameData.Instance.dataKeeper.GetLevelMaxCurrent(false);
                    if (achieMaxCurrent >= 10 && listFinishAchie.Count > 0)
                    {
                        GameData.Instance.dataKeeper.ChangeTutorialQueue(TutorialData.Achievement, true);
                        if (GameData.Instance.dataKeeper.GetTutorialQueue().Count == 1 && GameData.Instance.dataKeeper.GetTutorialSuccess().Count <= 0)
                        {
                            GameData.Instance.dataKeeper.SetTutorialStep(0);
                            EventDispatcher.Instance.PostEvent(EventID.UPDATE_STATE_TUTORIAL);
                            
                        }
                        Debug.Log("__________________ add to queue: Achievement");
                    }
                    break;
                case TutorialData.Endless:
                    // Queued as soon as the endless progression is unlocked for the current
                    // progression level.
                    if (Instance.IsUnlockProgression(UNLOCK_PROGRESS.UNLOCK_ENDLESS))
                    {
                        GameData.Instance.dataKeeper.ChangeTutorialQueue(TutorialData.Endless, true);
                        if (GameData.Instance.dataKeeper.GetTutorialQueue().Count == 1 && GameData.Instance.dataKeeper.GetTutorialSuccess().Count <= 0)
                        {
                            GameData.Instance.dataKeeper.SetTutorialStep(0);
                            EventDispatcher.Instance.PostEvent(EventID.UPDATE_STATE_TUTORIAL);
                        }
                        Debug.Log("__________________ add to queue: Endless");
                    }
                    break;
                case TutorialData.PilotTraining:
                    // Needs at least one training card; no level or success-list condition applies
                    // here.
                    if (GameData.Instance.dataKeeper.TrainingCardAmount >= 1)
                    {
                        GameData.Instance.dataKeeper.ChangeTutorialQueue(TutorialData.PilotTraining, true);
                        if (GameData.Instance.dataKeeper.GetTutorialQueue().Count == 1)
                        {
                            GameData.Instance.dataKeeper.SetTutorialStep(0);
                            EventDispatcher.Instance.PostEvent(EventID.UPDATE_STATE_TUTORIAL);
                        }
                    }
                    break;
                case TutorialData.Booster:
                    int boosterMaxCurrent = GameData.Instance.dataKeeper.GetLevelMaxCurrent(false);
                    // Requires max level 7 and at least one booster of any of the three kinds.
                    if (boosterMaxCurrent >= 7)
                    {
                        if (GameData.Instance.dataKeeper.BoosterGunCount > 0 || GameData.Instance.dataKeeper.BoosterShieldCount > 0 || GameData.Instance.dataKeeper.BoosterOverloadCount > 0)
                        {
                            GameData.Instance.dataKeeper.ChangeTutorialQueue(TutorialData.Booster, true);
                            if (GameData.Instance.dataKeeper.GetTutorialQueue().Count == 1 && GameData.Instance.dataKeeper.GetTutorialSuccess().Count <= 0)
                            {
                                GameData.Instance.dataKeeper.SetTutorialStep(0);
                                EventDispatcher.Instance.PostEvent(EventID.UPDATE_STATE_TUTORIAL);
                            }
                        }
                    }
                    break;
                case TutorialData.UnlockDrone:

                    // The drone index doubles as the DRONE_NAME value, so the config array order
                    // has to match that enum. For each drone, the part count needed is read from
                    // the evolve table at the drone's current evolve level and compared with the
                    // owned quantity of its part item; the first drone that qualifies is queued
                    // and the scan stops.
                    var droneInfos = UIConfig.Instance.GetDroneUpgradeConfig().GetInventoryDroneUpdate().listDroneInfo;
                    for (int id = 0, iMax = droneInfos.Length; id < iMax; id++)
                    {

                        DRONE_NAME dr = (DRONE_NAME)id;
                        int droneLevel = GameData.Instance.dataKeeper.GetDroneEvolve(dr);
                        ITEM_NAME dronePart = UIConfig.Instance.GetDroneUpgradeConfig().GetInventoryDroneUpdate().listDroneInfo[id].drone_part;
                        int sumPartOwned = GameData.Instance.dataKeeper.GetItemQuantity(dronePart.ToString());
                        int dronePartNeed = UIConfig.Instance.GetDroneEvolveConfig()._inventoryDroneEvolve.listDroneEvolve[droneLevel].drone_part;
                        if (sumPartOwned >= dronePartNeed)
                        {
                            GameData.Instance.dataKeeper.ChangeTutorialQueue(TutorialData.UnlockDrone, true);
                            if (GameData.Instance.dataKeeper.GetTutorialQueue().Count == 1)
                            {
                                GameData.Instance.dataKeeper.SetTutorialStep(0);
                                EventDispatcher.Instance.PostEvent(EventID.UPDATE_STATE_TUTORIAL);
                            }
                            Debug.Log("__________________ add to queue: Unlock Drone");
                            break;
                        }
                    }
                    break;
                case TutorialData.UnlockHardMode:
                    // Asks the unlock config whether hard campaign mode is reachable at the
                    // current progression level.
                    if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_CAMPAIGN_HARD, GameData.Instance.dataKeeper.GetCurrentLevelUnlockProgression()))
                    {
                        GameData.Instance.dataKeeper.ChangeTutorialQueue(TutorialData.UnlockHardMode, true);
                        if (GameData.Instance.dataKeeper.GetTutorialQueue().Count == 1)
                        {
                            GameData.Instance.dataKeeper.SetTutorialStep(0);
                            EventDispatcher.Instance.PostEvent(EventID.UPDATE_STATE_TUTORIAL);
                        }
                        Debug.Log("__________________ add to queue: Unlock Hard Mode");
                    }
                    break;
            }
        }
    }

    void CheckDailyQuestRefresh()
    {
        GameData.Instance.questKeeper.CheckRefeshDailyQuest();
    }

    /// <summary>
    /// Resets every tracked buff whose remaining percentage has fallen below zero, then posts
    /// UPDATE_BUFF each minute whether or not anything expired.
    /// </summary>
    private void CheckExpireBuff()
    {
        for (int i = 0; i < listBuff.Count; i++)
        {
            string buff = listBuff[i];
            float percent = GameData.Instance.dataKeeper.GetBuffRemainPercentage(buff);

            if (percent < 0)
            {
                GameData.Instance.dataKeeper.ResetBuff(buff);
            }
        }
        EventDispatcher.Instance.PostEvent(EventID.UPDATE_BUFF);
    }

    /// <summary>
    /// Rebuilds listIdShipCanEvolve, treating ship ids as 0 to dic.Count-1: the target evolve is 0
    /// for an unowned ship (an unlock) or its evolve plus one, and the ship counts when that target
    /// is below max_evolve and pieces cover its cost. Evolve 1 with max_evolve 3 gives target 2,
    /// which counts if pieces reach the cost for 2. With evolution still locked the list stays
    /// empty, the flag stays false, and NOTI_CAN_EVOLVE is still posted.
    /// </summary>
    public void ShowNotiCanEvolve()
    {
        Dictionary<int, UpgradeShip> dic = UIConfig.Instance.GetUpgradeConfig().dicShipConfig;
        canUnlockOrEvolve = false;
        listIdShipCanEvolve.Clear();
        if (IsUnlockProgression(UNLOCK_PROGRESS.UNLOCK_EVOLVESHIP))
        {
            for (int i = 0; i < dic.Count; i++)
            {
                ShipInfo infor = GameData.Instance.dataKeeper.GetShipInfo(i);
                int _evolve = 0;
                if (infor == null)
                {
                    _evolve = 0;
                }
                else
                {
                    _evolve = infor.evolve + 1;
                }
                int cost = Formula.GetPieceCostToEvolveShip(_evolve);
                int piece = UIPlayerInfor.Instance.GetShipPieceQuantity(i);
                int maxEvo = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(i).max_evolve;
                if (_evolve < maxEvo && piece >= cost)
                {
                    listIdShipCanEvolve.Add(i);
                }
            }
        }

        // Only a count above the stored acknowledged count raises the flag, so ships already seen
        // do not raise it again.
        if (listIdShipCanEvolve.Count > GameData.Instance.dataKeeper.GetSumShipCanEvolve())
        {
            canUnlockOrEvolve = true;
        }

        EventDispatcher.Instance.PostEvent(EventID.NOTI_CAN_EVOLVE);
    }

    /// <summary>
    /// Stores the current candidate count as acknowledged, so the next ShowNotiCanEvolve leaves the
    /// flag false unless the count grows.
    /// </summary>
    public void SetViewedShipCanEvolve()
    {
        GameData.Instance.dataKeeper.SetSumShipCanEvolve(listIdShipCanEvolve.Count);
    }

    /// <summary>
    /// Lowers the acknowledged count by one after an evolve, keeping it in step with the shrinking
    /// candidate list.
    /// </summary>
    public void HasShipEvolve()
    {
        GameData.Instance.dataKeeper.SetSumShipCanEvolve(GameData.Instance.dataKeeper.GetSumShipCanEvolve() - 1);
    }

    /// <summary>
    /// Returns true only while evolve progression is still first time; unowned ships are skipped,
    /// and the first owned ship whose current evolve is below max_evolve and whose pieces cover the
    /// next evolve cost is stored in idShipCanEvolve.
    /// </summary>
    public bool CheckCanShowTutEvolve()
    {
        if (!GameData.Instance.dataKeeper.IsFirstTimeProgression(UNLOCK_PROGRESS.UNLOCK_EVOLVESHIP.ToString()))
        {
            return false;
        }
        Dictionary<int, UpgradeShip> dic = UIConfig.Instance.GetUpgradeConfig().dicShipConfig;
        for (int i = 0; i < dic.Count; i++)
        {
            ShipInfo infor = GameData.Instance.dataKeeper.GetShipInfo(i);
            if (infor != null)
            {
                int cost = Formula.GetPieceCostToEvolveShip(infor.evolve + 1);
                int piece = UIPlayerInfor.Instance.GetShipPieceQuantity(i);
                int maxEvo = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(i).max_evolve;
                if(infor.evolve < maxEvo && piece >= cost)
                {
                    idShipCanEvolve = i;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Clears both flags, then sets the daily flag for any finished unviewed daily quest, an
    /// unviewed ads quest once 10800 seconds have passed since its last watch, or an unviewed login
    /// quest; achievements set their own flag. The posted value is true if either flag is set.
    /// </summary>
    public void ShowNotiFinishQuest()
    {
        hasFinishDailyQuest = false;
        hasFinishAchievement = false;

        for (int i = 0; i < GameData.Instance.questKeeper.listDailyQuest.Count; i++)
        {
            if (GameData.Instance.questKeeper.listDailyQuest[i].isFinish && GameData.Instance.questKeeper.listDailyQuest[i].questFinishViewed == false)
            {
                hasFinishDailyQuest = true;
            }
        }

        if (GameData.Instance.dataKeeper.TimesSinceLastWatchAdsQuest() >= 10800)
        {
            if (GameData.Instance.questKeeper.GetQuest(QUEST_ADS.VIDEO_ADS.ToString()) != null)
            {
                if (GameData.Instance.questKeeper.GetQuest(QUEST_ADS.VIDEO_ADS.ToString()).questFinishViewed == false)
                {
                    hasFinishDailyQuest = true;
                }
            }
        }
        if (GameData.Instance.questKeeper.GetQuest(QUEST_LOGIN.LOGIN.ToString()) != null)
        {
            if (GameData.Instance.questKeeper.GetQuest(QUEST_LOGIN.LOGIN.ToString()).questFinishViewed == false)
            {
                hasFinishDailyQuest = true;
            }
        }
        for (int i = 0; i < GameData.Instance.questKeeper.listAchievementsQuest.Count; i++)
        {
            if (GameData.Instance.questKeeper.listAchievementsQuest[i].isFinish && GameData.Instance.questKeeper.listAchievementsQuest[i].questFinishViewed == false)
            {
                hasFinishAchievement = true;
            }
        }
        EventDispatcher.Instance.PostEvent(EventID.HasFinishQuest, hasFinishDailyQuest || hasFinishAchievement);
    }

    /// <summary>
    /// Returns a new list of finished, unviewed daily quests without SPEND and ADS types; an empty
    /// list means none.
    /// </summary>
    public List<IQuest> GetFinishDailyQuestInGame()
    {
        List<IQuest> listFinishDaily = new List<IQuest>();
        for (int i = 0; i < GameData.Instance.questKeeper.listDailyQuest.Count; i++)
        {
            IQuest _daily = GameData.Instance.questKeeper.listDailyQuest[i];
            if (_daily.isFinish && _daily.questFinishViewed == false && !_daily.strTypeQuest.Equals(QUEST_TYPE2.SPEND) && !_daily.strTypeQuest.Equals(QUEST_TYPE2.ADS))
            {
                listFinishDaily.Add(GameData.Instance.questKeeper.listDailyQuest[i]);
            }
        }
        return listFinishDaily;
    }

    /// <summary>
    /// Same filter over achievements, returned as a new list.
    /// </summary>
    public List<IQuest> GetFinishAchivementsQuestInGame()
    {
        List<IQuest> listFinishAchie = new List<IQuest>();
        for (int i = 0; i < GameData.Instance.questKeeper.listAchievementsQuest.Count; i++)
        {
            IQuest _achievement = GameData.Instance.questKeeper.listAchievementsQuest[i];
            if (_achievement.isFinish && _achievement.questFinishViewed == false && !_achievement.strTypeQuest.Equals(QUEST_TYPE2.SPEND) && !_achievement.strTypeQuest.Equals(QUEST_TYPE2.ADS))
            {
                listFinishAchie.Add(GameData.Instance.questKeeper.listAchievementsQuest[i]);
            }
        }

        return listFinishAchie;
    }


    /// <summary>
    /// Returns false under unlock-all; otherwise true when any listed progression is reachable at
    /// the current progression level and is still first time.
    /// </summary>
    public bool CheckHasNewUnLockProgress()
    {
		if (Static.isUnlockAll)
		{
			return false;
		}

        int currentLevel = GameData.Instance.dataKeeper.GetCurrentLevelUnlockProgression();
        bool hasNewProgress = false;
        if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_SHOP, currentLevel))
        {
            if ((GameData.Instance.dataKeeper.IsFirstTimeProgression(UNLOCK_PROGRESS.UNLOCK_SHOP.ToString())))
            {
                hasNewProgress = true;
            }
        }
        if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_UPGRADESHIP, currentLevel))
        {
            if ((GameData.Instance.dataKeeper.IsFirstTimeProgression(UNLOCK_PROGRESS.UNLOCK_UPGRADESHIP.ToString())))
            {
                hasNewProgress = true;
            }
        }
        if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_EVOLVESHIP, currentLevel))
        {
            if ((GameData.Instance.dataKeeper.IsFirstTimeProgression(UNLOCK_PROGRESS.UNLOCK_EVOLVESHIP.ToString())))
            {
                hasNewProgress = true;
            }
        }
        if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_QUEST, currentLevel))
        {
            if ((GameData.Instance.dataKeeper.IsFirstTimeProgression(UNLOCK_PROGRESS.UNLOCK_QUEST.ToString())))
            {
                hasNewProgress = true;
            }
        }
        if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_GACHA, currentLevel))
        {
            if ((GameData.Instance.dataKeeper.IsFirstTimeProgression(UNLOCK_PROGRESS.UNLOCK_GACHA.ToString())))
            {
                hasNewProgress = true;
            }
        }
        if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_ENDLESS, currentLevel))
        {
            if ((GameData.Instance.dataKeeper.IsFirstTimeProgression(UNLOCK_PROGRESS.UNLOCK_ENDLESS.ToString())))
            {
                hasNewProgress = true;
            }
        }
        if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_SPITFIRE, currentLevel))
        {
            if ((GameData.Instance.dataKeeper.IsFirstTimeProgression(UNLOCK_PROGRESS.UNLOCK_SPITFIRE.ToString())))
            {
                hasNewProgress = true;
            }
        }
        if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_REDTAIL, currentLevel))
        {
            if ((GameData.Instance.dataKeeper.IsFirstTimeProgression(UNLOCK_PROGRESS.UNLOCK_REDTAIL.ToString())))
            {
                hasNewProgress = true;
            }
        }
        if (UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_ENDLESS, currentLevel))
        {
            if ((GameData.Instance.dataKeeper.IsFirstTimeProgression(UNLOCK_PROGRESS.UNLOCK_ENDLESS.ToString())))
            {
                hasNewProgress = true;
            }
        }

        return hasNewProgress;
    }

    /// <summary>
    /// True when the progression is unlocked for the current progression level, whether or not it
    /// has been seen.
    /// </summary>
    public bool IsUnlockProgression(UNLOCK_PROGRESS unlock)
    {
        return UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(unlock, GameData.Instance.dataKeeper.GetCurrentLevelUnlockProgression());
    }

    /// <summary>
    /// Shows the tutorial only for progressions with an unlock level above zero that are reached
    /// and still first time; the upgrade ship tutorial is suppressed once any ship is above level
    /// 2.
    /// </summary>
    public bool IsShowTutProgression(UNLOCK_PROGRESS unlock)
    {
		if (Static.isUnlockAll)
		{
			return false;
		}

        if (UIConfig.Instance.GetUnlockConfig().GetLevelUnlockProgress(unlock) > 0 && UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(unlock, GameData.Instance.dataKeeper.GetCurrentLevelUnlockProgression()) && GameData.Instance.dataKeeper.IsFirstTimeProgression(unlock.ToString()))
        {
            if (unlock.Equals(UNLOCK_PROGRESS.UNLOCK_UPGRADESHIP) && PlayerHasUpgrade())
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Scans ship ids 0 to GetSumShip()-1 and returns true at the first ship whose level is above
    /// 2, so levels 1 and 2 do not count.
    /// </summary>
    public bool PlayerHasUpgrade()
    {
        int sumShip = UIConfig.Instance.GetUpgradeConfig().GetSumShip();
        for (int id = 0; id < sumShip; id++)
        {
            int shipLevel = GameData.Instance.dataKeeper.GetShipLevel(id);
            if (shipLevel > 2)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Ships 1 and 2 are gated by their own progression flags and return false once those are no
    /// longer first time; any ship then qualifies only if not yet owned and its pieces cover the
    /// evolve-0 cost. Owned ships return false, as does every ship under unlock-all.
    /// </summary>
    public bool IsAbleUnlockNewShip(int idShip)
    {
        if (Static.isUnlockAll)
		{
			return false;
		}
        
        if (idShip == 1)
        {
            if (!GameData.Instance.dataKeeper.IsFirstTimeProgression(UNLOCK_PROGRESS.UNLOCK_SPITFIRE.ToString()))
            {
                return false;
            }
        }
        if (idShip == 2)
        {
            if (!GameData.Instance.dataKeeper.IsFirstTimeProgression(UNLOCK_PROGRESS.UNLOCK_REDTAIL.ToString()))
            {
                return false;
            }
        }

        ShipInfo infor = GameData.Instance.dataKeeper.GetShipInfo(idShip);
        if (infor == null)
        {
            int cost = Formula.GetPieceCostToEvolveShip(0);
            int piece = UIPlayerInfor.Instance.GetShipPieceQuantity(idShip);
            if (piece >= cost)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True once 28800 seconds (eight hours) have passed since the last gacha ad; 30000 seconds
    /// qualifies, 20000 does not.
    /// </summary>
    public bool IsWatchAdsGacha()
    {
        float _second = GameData.Instance.dataKeeper.TimesSinceLastWatchAdsGacha();
        if (_second >= 28800f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Posts true only when the ad is available and its notification has not been viewed; otherwise
    /// listeners receive false.
    /// </summary>
    public void ShowNotiWatchAdsGacha()
    {
        bool isShow = false;
        if (IsWatchAdsGacha())
        {
            isShow = !GameData.Instance.dataKeeper.IsViewedNotiAdsSupplyBox;
        }
        EventDispatcher.Instance.PostEvent(EventID.NOTI_FREE_SUPPLY_BOX, isShow);

    }
}
