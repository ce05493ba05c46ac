/*
 * Turns game calls into Firebase Analytics events, with one static Log call per event and
 * parameters built by P. Event and parameter names come from enum members or string literals via
 * ToString, so renaming an enum member renames the event that is sent. Awake keeps the component
 * alive across scene loads, publishes it through Instance, and pins the first-open time in
 * PlayerPrefs. SessionEnd forwards the serialized session counts that AnalyticDataCollector
 * stored.
 */
using Firebase.Analytics;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Hands each game event to Firebase Analytics with its values. firstOpenTime is the first launch
/// in seconds, kept in PlayerPrefs.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in every Awake with no guard, so a second instance replaces the first.
    /// </summary>
    public static AnalyticsManager Instance;
    public int firstOpenTime;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        // The current time is only the default. On later launches the stored value is read back,
        // so firstOpenTime stays at the very first launch.
        firstOpenTime = PlayerPrefs.GetInt("firstopentime", Static.CurrentTimeInSecond);
        // Writing the value back on each launch is what makes the first default permanent. Without
        // it, every launch would see its own time.
        PlayerPrefs.SetInt("firstopentime", firstOpenTime);
    }

    /// <summary>
    /// Enum members become event names through ToString, and params lets each caller pass zero or
    /// more parameters.
    /// </summary>
    static void Log(object eventName, params Parameter[] parameters)
    {
        FirebaseAnalytics.LogEvent(eventName.ToString(), parameters);
    }

    /// <summary>
    /// Only a boxed int becomes a numeric parameter. Every other value, including enums, bools and
    /// strings, is sent as its ToString text, so P(PARAM_EVENT.step, 3) is the number 3 while an
    /// enum source goes out as its member name. The value cannot be null, since ToString is called
    /// on it.
    /// </summary>
    static Parameter P(object name, object value)
    {
        return value is int ? new Parameter(name.ToString(), (int)value) : new Parameter(name.ToString(), value.ToString());
    }

    public void SessionStart() => Log(ANA_EVENT_NAME.start_session);
    /// <summary>
    /// The whole session node goes out as a single string parameter taken from data.Value.
    /// </summary>
    public void SessionEnd(JSONNode data) => Log(ANA_EVENT_NAME.end_session, P(PARAM_EVENT.data, data.Value));
    /// <summary>
    /// The event name is a string literal, and day is sent as an int parameter.
    /// </summary>
    public void Retent(int day) => Log("retention", P("day", day));
    public void SetCheckPoint(int point) => Log("check_point", P(PARAM_EVENT.step, point));
    public void EnterHome() => Log(ANA_EVENT_NAME.home_enter);
    /// <summary>
    /// next is a DirectPoint enum, so P sends its member name as text.
    /// </summary>
    public void ExitHome(DirectPoint next) => Log(ANA_EVENT_NAME.home_exit, P(PARAM_EVENT.direct_point_out, next));
    public void ExitMap() => Log(ANA_EVENT_NAME.map_exit);
    public void SettingExit() => Log(ANA_EVENT_NAME.setting_exit);
    public void ProfileExit() => Log(ANA_EVENT_NAME.profile_exit);
    public void LevelEnd(string result, int star, string from) => Log(ANA_EVENT_NAME.level_end, P(PARAM_EVENT.result, result), P(PARAM_EVENT.current_stars, star), P(PARAM_EVENT.direct_point, from));
    /// <summary>
    /// isHard becomes the text hard or normal, while level and reviveLeft go out as ints.
    /// </summary>
    public void CustomLevelEnd(int level, string result, int reviveLeft, bool isHard) => Log("custom_level_end", P(PARAM_EVENT.level, level), P(PARAM_EVENT.result, result), P("revive_left", reviveLeft), P(PARAM_EVENT.level_type, isHard ? "hard" : "normal"));
    public void EndlessPlay(string from, string shipName) => Log(ANA_EVENT_NAME.endless_play, P(PARAM_EVENT.direct_point, from), P(PARAM_EVENT.ship_used, shipName));
    public void EndlessEnd() => Log(ANA_EVENT_NAME.endless_end);
    /// <summary>
    /// The gold, crystal and level values are sent as ints, and the ship name and error are sent as
    /// strings.
    /// </summary>
    public void UpgradeShip(string shipName, int gold, int crystal, int levelFrom, int levelTo, string error) => Log(ANA_EVENT_NAME.upgrade_ship, P(PARAM_EVENT.ship_type, shipName), P(PARAM_EVENT.gold_used, gold), P(PARAM_EVENT.gem_used, crystal), P(PARAM_EVENT.level_before, levelFrom), P(PARAM_EVENT.level_after, levelTo), P(PARAM_EVENT.not_enough, error));
    public void EvolveShip(string shipName, int pieceCost, int crystal, string rank, string error, int pieceBefore, int pieceAfter) => Log(ANA_EVENT_NAME.evolve_ship, P(PARAM_EVENT.ship_type, shipName), P(PARAM_EVENT.piece_spent, pieceCost), P(PARAM_EVENT.gem_used, crystal), P("rank", rank), P(PARAM_EVENT.not_enough, error), P(PARAM_EVENT.piece_before, pieceBefore), P(PARAM_EVENT.piece_after, pieceAfter));
    public void UnlockShip(string shipName, string by, string from) => Log(ANA_EVENT_NAME.unlock_ship, P(PARAM_EVENT.ship_type, shipName), P(PARAM_EVENT.unlock_by, by), P(PARAM_EVENT.direct_point, from));
    public void PilotLearn(string trainingType) => Log(ANA_EVENT_NAME.pilot_train_upgrade, P(PARAM_EVENT.card_type, trainingType));
    public void GachaEnter() => Log(ANA_EVENT_NAME.gacha_enter);
    public void GachaExit(DirectPoint next) => Log(ANA_EVENT_NAME.gacha_exit, P(PARAM_EVENT.direct_point_out, next));
    public void EnterShop(DirectPoint from) => Log(ANA_EVENT_NAME.shop_enter, P(PARAM_EVENT.direct_point, from));
    public void ExitShop() => Log(ANA_EVENT_NAME.shop_exit);
    /// <summary>
    /// Source and target are enums sent as their member names, and the amounts are ints.
    /// </summary>
    public void EarnCrystal(Earn_crystal source, int amount) => Log(ANA_EVENT_NAME.gem_earned, P("source", source), P(PARAM_EVENT.gems_increased, amount));
    public void EarnGold(Earn_gold source, int amount) => Log(ANA_EVENT_NAME.gold_earned, P("source", source), P(PARAM_EVENT.gold_increased, amount));
    public void SpendCrystal(Spent_crystal target, int amount) => Log(ANA_EVENT_NAME.gem_spent, P("target", target), P(PARAM_EVENT.gems_spent, amount));
    public void SpendGold(Spent_gold target, int amount) => Log(ANA_EVENT_NAME.gold_spent, P("target", target), P(PARAM_EVENT.gold_spent, amount));
    public void InAppSelect(string productId, string result) => Log(ANA_EVENT_NAME.custom_in_app_select, P(PARAM_EVENT.product_id, productId), P(PARAM_EVENT.result, result));
    public void InAppPurchase(string productId) => Log(ANA_EVENT_NAME.custom_in_app_purchase, P(PARAM_EVENT.product_id, productId));
    /// <summary>
    /// The supply shop, ad and bonus events below use literal names and, where they take one, a
    /// level int. Show, click and complete are logged as separate events.
    /// </summary>
    public void PurchaseSupplyShop(string item) => Log("supply_shop_click", P("item", item));
    public void PurchaseSupplyShopSuccess(string item) => Log("supply_shop_success", P("item", item));
    public void SupplyShopPurchase(string productId, int crystal, int gold) => Log("supply_shop_purchase", P(PARAM_EVENT.product_id, productId), P(PARAM_EVENT.gem_used, crystal), P(PARAM_EVENT.gold_used, gold));
    public void ResetSupplyShopOnClick() => Log("supply_shop_reset_click");
    public void ResetSupplyShopOnClickComplete() => Log("supply_shop_reset_complete");
    public void SupplyShopShowAds() => Log("supply_shop_ads_show");
    public void SupplyShopShowAdsClick() => Log("supply_shop_ads_click");
    public void ShowAdsSupplyShopClickComplete() => Log("supply_shop_ads_complete");
    public void SupplyShopShowButtonOffer() => Log("supply_shop_offer_show");
    public void SupplyShopShowButtonOfferClick() => Log("supply_shop_offer_click");
    public void AdRewardClick() => Log("ad_reward_click");
    public void AdRewardFinish() => Log("ad_reward_finish");
    public void FakeAdClick() => Log("fake_ad_click");
    public void FakeAdFinish() => Log("fake_ad_finish");
    public void ShowAdsBonus(int level) => Log("ads_bonus_show", P(PARAM_EVENT.level, level));
    public void ShowAdsBonusClick(int level) => Log("ads_bonus_click", P(PARAM_EVENT.level, level));
    public void ShowAdsBonusClickComplete() => Log("ads_bonus_complete");
    public void ShowAdsBooster(int level) => Log("ads_booster_show", P(PARAM_EVENT.level, level));
    public void ShowAdsBoosterClick(int level) => Log("ads_booster_click", P(PARAM_EVENT.level, level));
    public void ShowAdsBoosterClickComplete() => Log("ads_booster_complete");
    public void ShowAdsGacha() => Log("ads_gacha_show");
    public void ShowAdsGachaClick() => Log("ads_gacha_click");
    public void ShowAdsGachaClickComplete() => Log("ads_gacha_complete");
    public void ShowAdsRevive(int level) => Log("ads_revive_show", P(PARAM_EVENT.level, level));
    public void ShowAdsReviveClick(int level) => Log("ads_revive_click", P(PARAM_EVENT.level, level));
    public void ShowAdsReviveClickComplete() => Log("ads_revive_complete");
}
