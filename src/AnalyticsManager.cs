using System;
using SimpleJSON;
using UnityEngine;

public class AnalyticsManager : MonoBehaviour
{
    public static AnalyticsManager Instance;
    public int firstOpenTime;

    public void SessionStart()
    {
        throw new NotImplementedException();
    }

    public void SessionEnd(JSONNode data)
    {
        throw new NotImplementedException();
    }

    public void Retent(int day)
    {
        throw new NotImplementedException();
    }

    public void SetCheckPoint(int point)
    {
        throw new NotImplementedException();
    }

    public void EnterHome()
    {
        throw new NotImplementedException();
    }

    public void ExitHome(DirectPoint next)
    {
        throw new NotImplementedException();
    }

    public void ExitMap()
    {
        throw new NotImplementedException();
    }

    public void SettingExit()
    {
        throw new NotImplementedException();
    }

    public void ProfileExit()
    {
        throw new NotImplementedException();
    }

    public void LevelEnd(string result, int star, string from)
    {
        throw new NotImplementedException();
    }

    public void CustomLevelEnd(int level, string result, int reviveLeft, bool isHard)
    {
        throw new NotImplementedException();
    }

    public void EndlessPlay(string from, string shipName)
    {
        throw new NotImplementedException();
    }

    public void EndlessEnd()
    {
        throw new NotImplementedException();
    }

    public void UpgradeShip(string shipName, int gold, int crystal, int levelFrom, int levelTo, string error)
    {
        throw new NotImplementedException();
    }

    public void EvolveShip(string shipName, int pieceCost, int crystal, string rank, string error, int pieceBefore, int pieceAfter)
    {
        throw new NotImplementedException();
    }

    public void UnlockShip(string shipName, string by, string from)
    {
        throw new NotImplementedException();
    }

    public void PilotLearn(string trainingType)
    {
        throw new NotImplementedException();
    }

    public void GachaEnter()
    {
        throw new NotImplementedException();
    }

    public void GachaExit(DirectPoint next)
    {
        throw new NotImplementedException();
    }

    public void EnterShop(DirectPoint from)
    {
        throw new NotImplementedException();
    }

    public void ExitShop()
    {
        throw new NotImplementedException();
    }

    public void EarnCrystal(Earn_crystal source, int amount)
    {
        throw new NotImplementedException();
    }

    public void EarnGold(Earn_gold source, int amount)
    {
        throw new NotImplementedException();
    }

    public void SpendCrystal(Spent_crystal target, int amount)
    {
        throw new NotImplementedException();
    }

    public void SpendGold(Spent_gold target, int amount)
    {
        throw new NotImplementedException();
    }

    public void InAppSelect(string productId, string result)
    {
        throw new NotImplementedException();
    }

    public void InAppPurchase(string productId)
    {
        throw new NotImplementedException();
    }

    public void PurchaseSupplyShop(string item)
    {
        throw new NotImplementedException();
    }

    public void PurchaseSupplyShopSuccess(string item)
    {
        throw new NotImplementedException();
    }

    public void SupplyShopPurchase(string productId, int crystal, int gold)
    {
        throw new NotImplementedException();
    }

    public void ResetSupplyShopOnClick()
    {
        throw new NotImplementedException();
    }

    public void ResetSupplyShopOnClickComplete()
    {
        throw new NotImplementedException();
    }

    public void SupplyShopShowAds()
    {
        throw new NotImplementedException();
    }

    public void SupplyShopShowAdsClick()
    {
        throw new NotImplementedException();
    }

    public void ShowAdsSupplyShopClickComplete()
    {
        throw new NotImplementedException();
    }

    public void SupplyShopShowButtonOffer()
    {
        throw new NotImplementedException();
    }

    public void SupplyShopShowButtonOfferClick()
    {
        throw new NotImplementedException();
    }

    public void AdRewardClick()
    {
        throw new NotImplementedException();
    }

    public void AdRewardFinish()
    {
        throw new NotImplementedException();
    }

    public void FakeAdClick()
    {
        throw new NotImplementedException();
    }

    public void FakeAdFinish()
    {
        throw new NotImplementedException();
    }

    public void ShowAdsBonus(int level)
    {
        throw new NotImplementedException();
    }

    public void ShowAdsBonusClick(int level)
    {
        throw new NotImplementedException();
    }

    public void ShowAdsBonusClickComplete()
    {
        throw new NotImplementedException();
    }

    public void ShowAdsBooster(int level)
    {
        throw new NotImplementedException();
    }

    public void ShowAdsBoosterClick(int level)
    {
        throw new NotImplementedException();
    }

    public void ShowAdsBoosterClickComplete()
    {
        throw new NotImplementedException();
    }

    public void ShowAdsGacha()
    {
        throw new NotImplementedException();
    }

    public void ShowAdsGachaClick()
    {
        throw new NotImplementedException();
    }

    public void ShowAdsGachaClickComplete()
    {
        throw new NotImplementedException();
    }

    public void ShowAdsRevive(int level)
    {
        throw new NotImplementedException();
    }

    public void ShowAdsReviveClick(int level)
    {
        throw new NotImplementedException();
    }

    public void ShowAdsReviveClickComplete()
    {
        throw new NotImplementedException();
    }
}
