using System;
using UnityEngine;

public class AnalyticDataCollector : MonoBehaviour
{
    public static AnalyticDataCollector Instance;
    public AnalIngame analIngame;
    public TAB_TYPE lastTab;
    public TAB_TYPE nextTab;
    public DirectPoint mapDirectPoint;
    public DirectPoint levelDirectPoint;
    public DirectPoint upgradeDirectPoint;
    public DirectPoint endlessDirectPoint;

    public DirectPoint GetTabDirectpoint(TAB_TYPE tab)
    {
        throw new NotImplementedException();
    }

    public void StartNewSession()
    {
        throw new NotImplementedException();
    }

    public void EndSession()
    {
        throw new NotImplementedException();
    }

    public void EnterHome()
    {
        throw new NotImplementedException();
    }

    public void ExitHome()
    {
        throw new NotImplementedException();
    }

    public void HomeSwipe()
    {
        throw new NotImplementedException();
    }

    public void ExitMap()
    {
        throw new NotImplementedException();
    }

    public void EnterSetting()
    {
        throw new NotImplementedException();
    }

    public void ExitSetting()
    {
        throw new NotImplementedException();
    }

    public void EnterGacha()
    {
        throw new NotImplementedException();
    }

    public void ExitGacha()
    {
        throw new NotImplementedException();
    }

    public void EnterShop()
    {
        throw new NotImplementedException();
    }

    public void ExitShop()
    {
        throw new NotImplementedException();
    }

    public void PlayNewGame(PlayMode mode)
    {
        throw new NotImplementedException();
    }

    public void LevelEnd()
    {
        throw new NotImplementedException();
    }

    public void EndCampaign(bool win, int star, int gold, int crystal, int revive, bool isHard)
    {
        throw new NotImplementedException();
    }

    public void EndlessPlay(int wave)
    {
        throw new NotImplementedException();
    }

    public void EndlessWavePass()
    {
        throw new NotImplementedException();
    }

    public void EndlessEnd(int wave)
    {
        throw new NotImplementedException();
    }

    public void RewardEndless(int gold, int crystal, int card)
    {
        throw new NotImplementedException();
    }

    public void OpenlootBox(int crystal, int count, bool isFree, bool isAds)
    {
        throw new NotImplementedException();
    }

    public void GachaGetItem(int common, int rare, int epic, int gold, int crystal)
    {
        throw new NotImplementedException();
    }

    public void EarnGold(Earn_gold source, int amount)
    {
        throw new NotImplementedException();
    }

    public void EarnGem(Earn_crystal source, int amount)
    {
        throw new NotImplementedException();
    }

    public void SpentGold(Spent_gold target, int amount)
    {
        throw new NotImplementedException();
    }

    public void UpgradeShip(int gold, int crystal)
    {
        throw new NotImplementedException();
    }

    public void EvolveShip(int gold, int crystal, int piece)
    {
        throw new NotImplementedException();
    }

    public void UnlockShip(int gold, int crystal, int piece)
    {
        throw new NotImplementedException();
    }

    public void SelectProduct(string productId)
    {
        throw new NotImplementedException();
    }

    public void CancelProduct(string productId)
    {
        throw new NotImplementedException();
    }
}
