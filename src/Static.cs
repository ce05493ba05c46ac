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
    public static float MinX;
    public static float MaxX;
    public static float MinY;
    public static float MaxY;
    public static string strPathSavedData;
    public static string strPathSavedDataNew;
    public static string strPathSavedRData;
    public static string strPathSavedRDataNew;
    public static Dictionary<string, string> __IAP_PRICE_STRING__ = new Dictionary<string, string>();

    public static int CurrentTimeInSecond
    {
        get { throw new NotImplementedException(); }
    }

    public static long CurrentTimeInMilisec
    {
        get { throw new NotImplementedException(); }
    }

    public static DateTime CurrentDate
    {
        get { throw new NotImplementedException(); }
    }

    public static string Encrypt(string text)
    {
        throw new NotImplementedException();
    }

    public static string Decrypt(string text)
    {
        throw new NotImplementedException();
    }

    public static string FormatNumberAddChar(int number, string character = ",", int max = int.MaxValue)
    {
        throw new NotImplementedException();
    }

    public static string FormatTime(int seconds)
    {
        throw new NotImplementedException();
    }

    public static string FormatTimeLong(int seconds)
    {
        throw new NotImplementedException();
    }

    public static string GetNumberItemNameFormatString(ITEM_NAME itemName, int sum)
    {
        throw new NotImplementedException();
    }

    public static bool ItemNameIsShipParts(int itemName)
    {
        throw new NotImplementedException();
    }

    public static string GetTooltipTextby(ITEM_NAME itemName)
    {
        throw new NotImplementedException();
    }

    public static SHIP_RARITY GetRarityShipById(int shipId)
    {
        throw new NotImplementedException();
    }

    public static int GetStarLevelRequirement(int level)
    {
        throw new NotImplementedException();
    }

    public static string GetNickName()
    {
        throw new NotImplementedException();
    }

    public static string GetMyIdLeaderboard()
    {
        throw new NotImplementedException();
    }

    public static float DifficultStatCalculate(float difficult, float minDifficult, float maxDifficult, float minValue, float maxValue)
    {
        throw new NotImplementedException();
    }

    public static void Shuffle<T>(IList<T> list)
    {
        throw new NotImplementedException();
    }

    public static float DegreeToRadian(float angle)
    {
        throw new NotImplementedException();
    }

    public static float AngleDir(Vector2 a, Vector2 b)
    {
        throw new NotImplementedException();
    }

    public static Vector2 VectorByRotateAngle(float angle, Vector2 vector)
    {
        throw new NotImplementedException();
    }

    public static Vector3 GetPointFromPoint(float distance, Vector2 direction, Vector3 point)
    {
        throw new NotImplementedException();
    }

    public static void LookAtDirection2D(Transform transform, Vector3 target)
    {
        throw new NotImplementedException();
    }

    public static void LookAtDirection2DMinus90(Transform transform, Vector3 target)
    {
        throw new NotImplementedException();
    }
}
