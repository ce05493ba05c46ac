/*
 * Shared flags, values, screen bounds, save paths and a price cache, plus helpers for Unix time,
 * save text encoding, number and time formatting, item and ship lookups, and the leaderboard id
 * and name. It also holds difficulty interpolation, shuffling, and 2D vector and rotation math.
 * The fields are plain statics that every scene shares.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Static
{
    public static bool inTesting;
    public static bool testMode;
    public static bool useCheatData;
    public static bool useAdmob;
    public static bool isUnlockAll;
    public static bool canRequestLeaderBoard;
    public static bool canShowPopupCustomOfferBackToMain;
    public static bool canShowPopupCustomOfferSessionStart;
    public static bool isFreeClassicSupplyBoxFromNoti;
    public static bool packInHomeclicked;
    public static bool supplyShopInHomeclicked;
    public static int show_notify;
    public static int show_cross_ads;
    public static int enble_buff_damage_purchase;
    public static int indexShowPopupOnHome;
    public static int itemNameSupplyInHomeSale;
    public static int seedRandomWaveMeteorNew;
    public static ITEM_NAME itemNameSupplyInHome;
    public static TypeCrystalsPacks typePackInHome;
    public static float enemyAttackCoolDown;
    // Screen bounds in world units: the main camera's view (orthographic size 5, 9:16 portrait).
    public static float MinX = -2.8125f;
    public static float MaxX = 2.8125f;
    public static float MinY = -5f;
    public static float MaxY = 5f;
    // Save folders under the data folder; callers append the file name.
    public static string strPathSavedData { get { return Application.persistentDataPath + "/SavedData/"; } }
    public static string strPathSavedDataNew { get { return Application.persistentDataPath + "/SavedDataNew/"; } }
    public static string strPathSavedRData { get { return Application.persistentDataPath + "/SavedRData/"; } }
    public static string strPathSavedRDataNew { get { return Application.persistentDataPath + "/SavedRDataNew/"; } }
    /// <summary>
    /// Store price strings by product id, filled by Purchaser when the store initialises and empty
    /// until then.
    /// </summary>
    public static Dictionary<string, string> __IAP_PRICE_STRING__ = new Dictionary<string, string>();

    const string cryptKey = "sp4c3-sh00t3r";

    public static int CurrentTimeInSecond
    {
        // Unix seconds in UTC, cast to int.
        get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }

    public static long CurrentTimeInMilisec
    {
        get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
    }

    public static DateTime CurrentDate
    {
        // Local time, unlike the two UTC properties above.
        get { return DateTime.Now; }
    }

    // Save files hold the text xor-ed with a key, then base64.
    public static string Encrypt(string text)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
        for (int i = 0; i < bytes.Length; i++) bytes[i] ^= (byte)cryptKey[i % cryptKey.Length];
        return Convert.ToBase64String(bytes);
    }

    public static string Decrypt(string text)
    {
        // Undoes Encrypt with the same key; text that is not valid base64 throws FormatException.
        byte[] bytes = Convert.FromBase64String(text);
        for (int i = 0; i < bytes.Length; i++) bytes[i] ^= (byte)cryptKey[i % cryptKey.Length];
        return System.Text.Encoding.UTF8.GetString(bytes);
    }

    public static string FormatNumberAddChar(int number, string character = ",", int max = int.MaxValue)
    {
        // Clamps to max, groups thousands with commas, then swaps in character: 1234567 with "."
        // gives "1.234.567".
        return Math.Min(number, max).ToString("#,0", System.Globalization.CultureInfo.InvariantCulture).Replace(",", character);
    }

    public static string FormatTime(int seconds)
    {
        // Hours are not wrapped: 3725 gives 01:02:05 and 90000 gives 25:00:00.
        return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }

    public static string FormatTimeLong(int seconds)
    {
        // Whole days are split off first: 90061 gives 1d 01:01:01.
        return seconds >= 86400 ? (seconds / 86400) + "d " + FormatTime(seconds % 86400) : FormatTime(seconds);
    }

    public static string GetNumberItemNameFormatString(ITEM_NAME itemName, int sum)
    {
        // A sum of 1500 gives x1,500.
        return "x" + FormatNumberAddChar(sum);
    }

    public static bool ItemNameIsShipParts(int itemName)
    {
        // Relies on the enum order: every item up to TEMPEST_PIECES counts as ship parts, except
        // PLACEHOLDER_PIECE.
        return itemName <= (int)ITEM_NAME.TEMPEST_PIECES && itemName != (int)ITEM_NAME.PLACEHOLDER_PIECE;
    }

    public static string GetTooltipTextby(ITEM_NAME itemName)
    {
        // GOLD_SMALL_AMOUNT gives tooltip_gold_small_amount.
        return "tooltip_" + itemName.ToString().ToLower();
    }

    public static SHIP_RARITY GetRarityShipById(int shipId)
    {
        // A ship is as rare as the loot box pool that holds its pieces.
        ITEM_NAME piece = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(shipId).itemNamePieceForUpgrade;
        LootBoxConfig boxes = UIConfig.Instance.GetLootBoxConfig();
        // Epic is checked first, so a piece found in both pools counts as epic, and a piece in
        // neither pool counts as common.
        if (boxes.GetLootBoxEpic().Exists(r => r.itemReward == piece)) return SHIP_RARITY.EPIC;
        if (boxes.GetLootBoxRare().Exists(r => r.itemReward == piece)) return SHIP_RARITY.RARE;
        return SHIP_RARITY.COMMON;
    }

    public static int GetStarLevelRequirement(int level)
    {
        // Level 1 needs 0 stars and level 5 needs 8.
        return (level - 1) * 2;
    }

    public static string GetNickName()
    {
        string name = GameData.Instance.dataKeeper.GetPlayerFbName();
        // Without a saved name, the nickname is Pilot followed by the first six characters of the
        // leaderboard id.
        return string.IsNullOrEmpty(name) ? "Pilot" + GetMyIdLeaderboard().Substring(0, 6) : name;
    }

    public static string GetMyIdLeaderboard()
    {
        // Created once as 32 hex digits and kept in PlayerPrefs, so it stays the same across
        // sessions on this device.
        if (!PlayerPrefs.HasKey("leaderboardid")) PlayerPrefs.SetString("leaderboardid", Guid.NewGuid().ToString("N"));
        return PlayerPrefs.GetString("leaderboardid");
    }

    // The value between the two levels' values, in step with difficult between their difficulties.
    public static float DifficultStatCalculate(float difficult, float minDifficult, float maxDifficult, float minValue, float maxValue)
    {
        // Equal difficulties return minValue, which avoids a division by zero; results are not
        // clamped, so a difficulty outside the range extrapolates. Example: 1.5 between 1 and 2,
        // with values 4 and 6, gives 5.
        if (maxDifficult == minDifficult) return minValue;
        return minValue + (maxValue - minValue) * (difficult - minDifficult) / (maxDifficult - minDifficult);
    }

    public static void Shuffle<T>(IList<T> list)
    {
        // Fisher-Yates shuffle: Random.Range excludes its int maximum, so passing i+1 lets an
        // element stay in place.
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T t = list[i];
            list[i] = list[j];
            list[j] = t;
        }
    }

    public static float DegreeToRadian(float angle)
    {
        return angle * Mathf.Deg2Rad;
    }

    // Negative when b is to the left of a, positive when to the right.
    public static float AngleDir(Vector2 a, Vector2 b)
    {
        // This is the negated 2D cross product: a = (0,1) and b = (1,0) give 1.
        return -a.x * b.y + a.y * b.x;
    }

    public static Vector2 VectorByRotateAngle(float angle, Vector2 vector)
    {
        float r = DegreeToRadian(angle), cos = Mathf.Cos(r), sin = Mathf.Sin(r);
        // Rotates counterclockwise by angle degrees: (1,0) rotated by 90 gives (0,1).
        return new Vector2(vector.x * cos - vector.y * sin, vector.x * sin + vector.y * cos);
    }

    public static Vector3 GetPointFromPoint(float distance, Vector2 direction, Vector3 point)
    {
        // Only the direction counts, because its length is normalised away.
        return point + (Vector3)(direction.normalized * distance);
    }

    public static void LookAtDirection2D(Transform transform, Vector3 target)
    {
        Vector3 d = target - transform.position;
        // Turns the transform about z so that its local x axis points at the target.
        transform.rotation = Quaternion.Euler(0f, 0f, (float)Math.Atan2(d.y, d.x) * Mathf.Rad2Deg);
    }

    public static void LookAtDirection2DMinus90(Transform transform, Vector3 target)
    {
        Vector3 d = target - transform.position;
        // The extra -90 makes the local y axis point at the target instead.
        transform.rotation = Quaternion.Euler(0f, 0f, (float)Math.Atan2(d.y, d.x) * Mathf.Rad2Deg - 90f);
    }
}
