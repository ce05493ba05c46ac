/*
 * Collects tracking state in one plain object: creation and offer times for quests, shops and
 * packs, ad-watch counters, unlock progress, tutorial queues and gift-code records. It has no
 * methods; every list, string, dictionary and nested object gets an initial value, so a new
 * instance has no nulls there.
 */
using System.Collections.Generic;

public class TrackingData
{
    public int dailyQuestCreateTime;
    public int weeklyQuestCreateTime;
    public int supplyShopCreateTime;
    public int subscriptionStartTime;
    public int subscriptionEndTime;
    public int sumBoughtStarterPack;
    public int sumPurchasedIAP;
    public int StarterPackCreateTime;
    public int SurvivalKitPackCreateTime;
    public int EnhancementPackCreateTime;
    public int BravePackCreateTime;
    public int EvolveRareShipPackCreateTime;
    public int EvolveEpicShipPackCreateTime;
    /// <summary>
    /// These offer flags are ints, not bools, so they keep whatever int is written.
    /// </summary>
    public int CanOfferStarterPack;
    public int CanOfferBravePack;
    public int CanOfferSurvivalKit;
    public int CanOfferEnhancement;
    public int CanOfferEvolveRare;
    public int CanOfferEvolveEpic;
    /// <summary>
    /// -1 means no ship is set for either evolve pack, since 0 is a valid ship ID.
    /// </summary>
    public int shipIdCurrentEvolveRarePack = -1;
    public int shipIdCurrentEvolveEpicPack = -1;
    public bool staterPack1stWinLevel;
    public int levelShowRating;
    public int offersReviveCreateTime;
    public int sumRevivePerHour;
    public int lastWatchAdsTime;
    public int firstWatchAdsQuestTime;
    public int numWatchAdsQuest;
    public int lastWatchAdsTimeGacha;
    public int firstWatchAdsQuestTimeGacha;
    public int currentLevelUnlockProgression;
    public int currentHardLevelUnlockProgression;
    public int sumShipCanEvolve;
    public List<int> listNewShipUnlock = new List<int>();
    public List<ProgressionCount> progressionCounts = new List<ProgressionCount>();
    public bool isViewedNotiAdsSupplyBox;
    public DailyGiftProgress dailyGiftProgress = new DailyGiftProgress();
    /// <summary>
    /// Created here, so its six reward slots exist on a new instance.
    /// </summary>
    public EndlessRewardTracking endlessRewardTracking = new EndlessRewardTracking();
    public List<QuestCount> questCounts = new List<QuestCount>();
    public string playerFbName = string.Empty;
    /// <summary>
    /// Received gift codes sit in one string, while claimed codes get their own list below.
    /// </summary>
    public string listGiftCodeReceved = string.Empty;
    public int countSendGiftCode;
    public int tutorialStep;
    public bool enableTutorial;
    public List<string> __FB_FRIENDS__ = new List<string>();
    public int adsSupplyShopCreateTime;
    public long dayOfReceiveNotify;
    public List<TutorialData> tutorialQueue = new List<TutorialData>();
    public List<TutorialData> tutorialSuccess = new List<TutorialData>();
    public List<string> listGiftCodeClaimed = new List<string>();
    public int maxResetSupplyShop;
    public int dayResetSupplyShop;
    /// <summary>
    /// Starts empty; indexing a box type that was never added throws.
    /// </summary>
    public Dictionary<BOX_TYPE, int> map4BoxFocus = new Dictionary<BOX_TYPE, int>();

    public TrackingData()
    {
    }
}
