/*
 * Picks one pack, shows it and sells it. ShowPopupCustomOffer filters listPack and keeps only the
 * chosen pack's object active. It marks the pack as offered, stamps its offer time and registers
 * this popup as Purchaser's listener. Buy_OnClick starts the store purchase, and OnPurchaseSuccess
 * later grants the rewards and marks the pack as bought. OfferState and OfferTime send each pack
 * type to its own DataKeeper entry, so a pack type missing from their switches reads 0 and is
 * never marked or timed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Popup layer offering one pack of listPack: the first whose level range fits, that is not bought
/// (offer state 2) and whose offer window (time_exists hours from its first display) is still open.
/// The pack is bought through Purchaser; a paid purchase grants its rewards.
/// </summary>
public class PopupCustomOfferController : SingletonLayer<PopupCustomOfferController>
{
    /// <summary>
    /// The first pack in this list that passes the filter is the one shown, so the list order sets
    /// the priority.
    /// </summary>
    [SerializeField] private List<ItemCrystalsPacksData> listPack = new List<ItemCrystalsPacksData>();

    private ItemCrystalsPacksData packOffer;

    public List<ItemCrystalsPacksData> GetListItemCanOffer(ScreenOffer screen)
    {
        List<ItemCrystalsPacksData> result = new List<ItemCrystalsPacksData>();
        // The player's level, read from DataKeeper once and used for every pack.
        int level = GameData.Instance.dataKeeper.GetLevelMaxCurrent(false);
        foreach (ItemCrystalsPacksData pack in listPack)
        {
            // Read without stamping, so a check alone never starts a pack's window.
            int createTime = OfferTime(pack.typeCrystalsPacks, false);
            // level_min is inclusive and level_max exclusive: at level 5 a pack of 3 to 5 is
            // skipped and a pack of 3 to 6 is kept. A time_exists of 24 closes the window 86400
            // seconds after the stamp; a time_exists of 0 means no limit, and a stamp of 0 means
            // the pack has not been shown yet.
            if (pack.level_min > level || pack.level_max <= level || OfferState(pack.typeCrystalsPacks, -1) == 2
                || (pack.time_exists > 0 && createTime > 0 && Static.CurrentTimeInSecond - createTime > pack.time_exists * 3600))
            {
                continue;
            }
            result.Add(pack);
        }
        return result;
    }

    public void ShowPopupCustomOffer(ScreenOffer screen)
    {
        List<ItemCrystalsPacksData> list = GetListItemCanOffer(screen);
        if (list.Count == 0)
        {
            // With nothing to offer, the layer closes at once.
            LayerManager.instance.RemoveLayer<PopupCustomOfferController>();
            return;
        }
        packOffer = list[0];
        foreach (ItemCrystalsPacksData pack in listPack)
        {
            // Only the chosen pack's object stays active.
            pack.gameObject.SetActive(pack == packOffer);
        }
        // State 1 marks the pack as offered, and OfferTime with create set stamps the start of its
        // window.
        OfferState(packOffer.typeCrystalsPacks, 1);
        OfferTime(packOffer.typeCrystalsPacks, true);
        // Replaces whatever listener Purchaser held, so store answers come here until another
        // screen sets its own; the two null callbacks mean init notices are skipped.
        Purchaser.Instance.SetPurchaseListener(new PurchaseListener(null, null, OnPurchaseSuccess, OnPurchaseFailed));
    }

    public void Buy_OnClick()
    {
        OutGameSound.Instance.PlaySoundClickButton();
        // Purchaser only logs and does nothing else if the store is not initialised or the product
        // is not available.
        Purchaser.Instance.BuyProductID(packOffer.mProductId);
        AnalyticDataCollector.Instance.SelectProduct(packOffer.mProductId);
    }

    public void Close_OnClick()
    {
        OutGameSound.Instance.PlaySoundClickButton();
        LayerManager.instance.RemoveLayer<PopupCustomOfferController>();
    }

    void OnPurchaseSuccess(Product product)
    {
        UIPlayerInfor.Instance.AddTotalPayment(product);
        // Each reward line is granted separately, with its own item and amount.
        foreach (ItemCystalsPacksValue reward in packOffer.mListItemReward)
        {
            UIPlayerInfor.Instance.AddReward(reward.itemName, reward.sumItem);
        }
        // State 2 keeps the pack out of every later filter.
        OfferState(packOffer.typeCrystalsPacks, 2);
        AnalyticsManager.Instance.InAppPurchase(product.definition.id);
        LayerManager.instance.RemoveLayer<PopupCustomOfferController>();
    }

    void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        // A failed purchase only logs, so the popup stays open for another try.
        Debug.Log(product.definition.id + " failed: " + reason);
    }

    /// <summary>
    /// The pack's offer state in DataKeeper (-1 only reads it).
    /// </summary>
    private int OfferState(TypeCrystalsPacks type, int value)
    {
        switch (type)
        {
            case TypeCrystalsPacks.StarterPack:
                return GameData.Instance.dataKeeper.CheckCanOfferStarterPack(value);
            case TypeCrystalsPacks.BravePack:
                return GameData.Instance.dataKeeper.CheckCanOfferBravePack(value);
            case TypeCrystalsPacks.SurvivalKit:
                return GameData.Instance.dataKeeper.CheckCanOfferSurvivalKit(value);
            case TypeCrystalsPacks.EnhancementPack:
                return GameData.Instance.dataKeeper.CheckCanOfferEnhancement(value);
            case TypeCrystalsPacks.EvolvePackRareShip:
                return GameData.Instance.dataKeeper.CheckCanOfferEvolveRare(value);
            case TypeCrystalsPacks.EvolvePackEpicShip:
                return GameData.Instance.dataKeeper.CheckCanOfferEvolveEpic(value);
        }
        // A pack type with no DataKeeper entry reads as 0, never 2, so the filter never drops it
        // as bought.
        return 0;
    }

    /// <summary>
    /// The start of the pack's offer window; create stamps it on first display.
    /// </summary>
    private int OfferTime(TypeCrystalsPacks type, bool create)
    {
        switch (type)
        {
            case TypeCrystalsPacks.StarterPack:
                return GameData.Instance.dataKeeper.GetStarterPackTime(create);
            case TypeCrystalsPacks.BravePack:
                return GameData.Instance.dataKeeper.GetBravePackTime(create);
            case TypeCrystalsPacks.SurvivalKit:
                return GameData.Instance.dataKeeper.GetSurvivalKitPackTime(create);
            case TypeCrystalsPacks.EnhancementPack:
                return GameData.Instance.dataKeeper.GetEnhancementPackTime(create);
            case TypeCrystalsPacks.EvolvePackRareShip:
                return GameData.Instance.dataKeeper.GetEvolveRareShipPackTime(create);
            case TypeCrystalsPacks.EvolvePackEpicShip:
                return GameData.Instance.dataKeeper.GetEvolveEpicShipPackTime(create);
        }
        // 0 reads as not stamped, and the filter treats that as an open window.
        return 0;
    }
}
