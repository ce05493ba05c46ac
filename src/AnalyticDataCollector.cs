/*
 * Accumulates counters for one app session in a JSON object keyed by event or parameter names, and
 * each call adds to the integer stored there. StartNewSession replaces the object and stamps the
 * start time. EndSession adds the elapsed seconds and stores the serialized object in GameData.
 * Gameplay and UI calls all go through Add. PlayNewGame also replaces analIngame, so revive totals
 * start at zero for each play, and EndCampaign folds them into the session.
 */
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Counts what a session does; EndSession keeps the counts in GameData's "sessionenddata", which
/// the next start hands to AnalyticsManager.SessionEnd. analIngame holds the play in progress.
/// </summary>
public class AnalyticDataCollector : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no guard, so the last instance to wake replaces any earlier one.
    /// </summary>
    public static AnalyticDataCollector Instance;
    public AnalIngame analIngame = new AnalIngame();
    public TAB_TYPE lastTab;
    public TAB_TYPE nextTab;
    public DirectPoint mapDirectPoint;
    public DirectPoint levelDirectPoint;
    public DirectPoint upgradeDirectPoint;
    public DirectPoint endlessDirectPoint;
    /// <summary>
    /// Keys are enum names or string literals turned into strings. Values are integers, except the
    /// two product fields, which hold strings.
    /// </summary>
    JSONNode session = new JSONObject();
    /// <summary>
    /// Start of the session in seconds from Static.CurrentTimeInSecond, which EndSession subtracts
    /// to get the duration.
    /// </summary>
    int sessionStart;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// A missing key reads as 0 through AsInt, so the first Add stores the value itself. Add(x)
    /// twice gives 2, and Add(x, 50) then Add(x, 30) gives 80. Enums and strings both work because
    /// the key is always passed through ToString.
    /// </summary>
    void Add(object key, int value = 1)
    {
        session[key.ToString()] = session[key.ToString()].AsInt + value;
    }

    /// <summary>
    /// Every tab other than upgrade, quest, gacha and shop maps to nav_play, including any tab
    /// value added later.
    /// </summary>
    public DirectPoint GetTabDirectpoint(TAB_TYPE tab)
    {
        switch (tab)
        {
            case TAB_TYPE.TAB_UPGRADE: return DirectPoint.nav_upgrade;
            case TAB_TYPE.TAB_QUEST: return DirectPoint.nav_quest;
            case TAB_TYPE.TAB_GACHA: return DirectPoint.nav_gacha;
            case TAB_TYPE.TAB_SHOP: return DirectPoint.nav_shop;
            default: return DirectPoint.nav_play;
        }
    }

    public void StartNewSession()
    {
        // The object is replaced rather than cleared, so counts from the previous session cannot
        // carry into the new one.
        session = new JSONObject();
        sessionStart = Static.CurrentTimeInSecond;
    }

    public void EndSession()
    {
        // This is an assignment, not an Add, so a second EndSession call overwrites the duration
        // instead of adding to it.
        session[PARAM_EVENT.duration_session.ToString()] = Static.CurrentTimeInSecond - sessionStart;
        // The session object is not reset here, so calls made after this keep counting into it
        // until StartNewSession.
        GameData.Instance.AddValue("sessionenddata", session.ToString());
    }

    public void EnterHome() => Add(ANA_EVENT_NAME.home_enter);
    public void ExitHome() => Add(ANA_EVENT_NAME.home_exit);
    public void HomeSwipe() => Add(PARAM_EVENT.swipe_ship_count);
    public void ExitMap() => Add(ANA_EVENT_NAME.map_exit);
    public void EnterSetting() => Add("setting_enter");
    public void ExitSetting() => Add(ANA_EVENT_NAME.setting_exit);
    public void EnterGacha() => Add(ANA_EVENT_NAME.gacha_enter);
    public void ExitGacha() => Add(ANA_EVENT_NAME.gacha_exit);
    public void EnterShop() => Add(ANA_EVENT_NAME.shop_enter);
    public void ExitShop() => Add(ANA_EVENT_NAME.shop_exit);

    public void PlayNewGame(PlayMode mode)
    {
        // A fresh AnalIngame for each play, so revive counts from the previous play are gone
        // before EndCampaign reads them.
        analIngame = new AnalIngame();
        // Endless runs and campaign games are counted under separate keys.
        Add(mode == PlayMode.endless ? PARAM_EVENT.endless_played : PARAM_EVENT.games_played);
    }

    public void LevelEnd() => Add(ANA_EVENT_NAME.level_end);

    /// <summary>
    /// Adds one win or one loss plus the play's rewards. The revive totals come from analIngame,
    /// which AnalIngame.Revive filled during the play since the last PlayNewGame.
    /// </summary>
    public void EndCampaign(bool win, int star, int gold, int crystal, int revive, bool isHard)
    {
        Add(win ? PARAM_EVENT.games_win : PARAM_EVENT.games_lose);
        Add(PARAM_EVENT.stars_collected, star);
        Add(PARAM_EVENT.gold_collected, gold);
        Add(PARAM_EVENT.gems_rewarded, crystal);
        Add(PARAM_EVENT.revive_gem, analIngame.reviveGem);
        Add(PARAM_EVENT.revive_ads, analIngame.reviveAds);
    }

    public void EndlessPlay(int wave) => Add(ANA_EVENT_NAME.endless_play);
    public void EndlessWavePass() => Add(PARAM_EVENT.wave_passed);
    public void EndlessEnd(int wave) => Add(ANA_EVENT_NAME.endless_end);

    public void RewardEndless(int gold, int crystal, int card)
    {
        // These are the same gold_collected and gems_rewarded keys that EndCampaign adds to, so
        // campaign and endless rewards sum into one total.
        Add(PARAM_EVENT.gold_collected, gold);
        Add(PARAM_EVENT.gems_rewarded, crystal);
        Add(PARAM_EVENT.reward_piece, card);
    }

    public void OpenlootBox(int crystal, int count, bool isFree, bool isAds)
    {
        // gems_spent is shared with upgrade, evolve and unlock. lootbox_opened grows by count, so
        // a count of 10 adds 10.
        Add(PARAM_EVENT.gems_spent, crystal);
        if (isAds)
        {
            Add(PARAM_EVENT.view_videos_gacha);
        }
        Add(PARAM_EVENT.lootbox_opened, count);
    }

    public void GachaGetItem(int common, int rare, int epic, int gold, int crystal)
    {
        // All three rarities go into one reward_piece count, the same key RewardEndless adds cards
        // to. For example, 3 common, 1 rare and 0 epic adds 4.
        Add(PARAM_EVENT.reward_piece, common + rare + epic);
        Add(PARAM_EVENT.gold_rewarded, gold);
        Add(PARAM_EVENT.gems_rewarded, crystal);
    }

    public void EarnGold(Earn_gold source, int amount) => Add(PARAM_EVENT.gold_rewarded, amount);
    public void EarnGem(Earn_crystal source, int amount) => Add(PARAM_EVENT.gems_rewarded, amount);

    public void SpentGold(Spent_gold target, int amount)
    {
        // gold_spent sums the amounts while gold_spent_times counts the calls, so spending 100 and
        // then 50 gives 150 and 2.
        Add(PARAM_EVENT.gold_spent, amount);
        Add(PARAM_EVENT.gold_spent_times);
    }

    public void UpgradeShip(int gold, int crystal)
    {
        // Each ship action adds one to its own times counter and adds its costs to the shared gold
        // and gem spent totals.
        Add(PARAM_EVENT.upgrade_times);
        Add(PARAM_EVENT.gold_spent, gold);
        Add(PARAM_EVENT.gems_spent, crystal);
    }

    public void EvolveShip(int gold, int crystal, int piece)
    {
        Add(PARAM_EVENT.evolve_times);
        Add(PARAM_EVENT.gold_spent, gold);
        Add(PARAM_EVENT.gems_spent, crystal);
        Add(PARAM_EVENT.piece_spent, piece);
    }

    public void UnlockShip(int gold, int crystal, int piece)
    {
        Add(PARAM_EVENT.unlock_times);
        Add(PARAM_EVENT.gold_spent, gold);
        Add(PARAM_EVENT.gems_spent, crystal);
        Add(PARAM_EVENT.piece_spent, piece);
    }

    /// <summary>
    /// These assign rather than add, so only the latest selected or canceled product id survives
    /// into the session data.
    /// </summary>
    public void SelectProduct(string productId) => session[PARAM_EVENT.selected_product.ToString()] = productId;
    public void CancelProduct(string productId) => session[PARAM_EVENT.canceled_product.ToString()] = productId;
}
