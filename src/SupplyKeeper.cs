/*
 * Keeps the supply shop's current offer list, either by building a fresh list of up to nine offers
 * from the shop config and loot boxes or by reading the previous list back from an encrypted JSON
 * file. LoadContent is the entry point: it does the build or load once per instance. After that
 * and after every build, SelectItemSupplyInHome picks the offer the home screen highlights and
 * publishes it through Static fields. New lists are written back with SaveSupplyShopData, while
 * GameData's dataKeeper decides when a refresh is due and records when one happened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[Serializable]
public class SupplyKeeper
{
    /// <summary>
    /// Copy read from the save file by LoadData; it is filled once and reused, and LoadSupplyShop
    /// takes its list.
    /// </summary>
    private SupplyKeeper mLoadInstance;
    /// <summary>
    /// Shared instance handed out by Instance; other instances also exist, such as the one
    /// JsonUtility creates when loading.
    /// </summary>
    private static SupplyKeeper mInstance;
    /// <summary>
    /// Set by LoadContent after the first build or load, so later calls only redo the home
    /// selection.
    /// </summary>
    private bool mIsContentLoaded;

    /// <summary>
    /// Current offers in display order; JsonUtility writes this public list and
    /// indexItemSupplySlect to the save file, while private fields such as the flags are not saved.
    /// </summary>
    [HideInInspector]
    public List<ItemSupplyProperties> mListItemSupplyProperties = new List<ItemSupplyProperties>();

    public SupplyKeeper()
    {
        mIsContentLoaded = false;
        mLoadInstance = null;
    }

    /// <summary>
    /// Created lazily on first access; the constructor leaves nothing loaded, so callers still need
    /// LoadContent.
    /// </summary>
    public static SupplyKeeper Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new SupplyKeeper();
            }
            return mInstance;
        }
    }

    public void SaveSupplyShopData()
    {
        // Serializes this instance's public fields, so the saved text holds the offer list and the
        // highlight index.
        string data = JsonUtility.ToJson(this);
        if (!Directory.Exists(Static.strPathSavedDataNew))
        {
            Directory.CreateDirectory(Static.strPathSavedDataNew);
        }
        // The JSON goes through Static.Encrypt before writing, and LoadData passes the read text
        // through Static.Decrypt, so the two must stay paired.
        data = Static.Encrypt(data);
        // Writes to the new save path only; LoadData falls back to the older path when no file
        // exists here.
        SaveLoad.SaveText(Static.strPathSavedDataNew, "shop_data.txt", data);
    }

    /// <summary>
    /// Index into mListItemSupplyProperties of the offer highlighted on the home screen, or -1 when
    /// SelectItemSupplyInHome found none.
    /// </summary>
    public int indexItemSupplySlect = -1;

    public void LoadContent()
    {
        // While the shop is locked at the player's current progression, nothing is loaded and the
        // home selection statics keep whatever values they had.
        if (!UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_SHOP, GameData.Instance.dataKeeper.GetCurrentLevelUnlockProgression()))
        {
            return;
        }

        if (!mIsContentLoaded)
        {
            bool changeData = false;
            // A due refresh builds a new shop and saves it; otherwise the last saved offers are
            // read back without writing.
            if (GameData.Instance.dataKeeper.IsRefreshSupplyShop())
            {
                CreateNewSupplyShop(false);
                changeData = true;
            }
            else
            {
                LoadSupplyShop();
            }
            if (changeData)
            {
                SaveSupplyShopData();
            }
            mIsContentLoaded = true;
        }
        // Runs on every call, because the highlighted offer depends on the current Gold, Crystal
        // and network state.
        SelectItemSupplyInHome();
    }

    /// <summary>
    /// Picks the offer to show on the home screen in two passes and publishes it through
    /// Static.itemNameSupplyInHome and Static.itemNameSupplyInHomeSale.
    /// </summary>
    public void SelectItemSupplyInHome()
    {
        // Reset first so a run that finds nothing leaves NONE_ITEM, a sale of 0 and index -1.
        Static.itemNameSupplyInHomeSale = 0;
        Static.itemNameSupplyInHome = ITEM_NAME.NONE_ITEM;
        indexItemSupplySlect = -1;
        // Starting at 0 with a strict comparison means offers without any discount never win the
        // first pass, and on equal percentages the earliest offer keeps the spot.
        float maxSale = 0;
        for (int i = 0; i < mListItemSupplyProperties.Count; i++)
        {
            if (mListItemSupplyProperties[i].Cost > 0 && 
                mListItemSupplyProperties[i].IsActive && 
                CheckEnoughMoney(mListItemSupplyProperties[i]))
            {
                // Discount as a percentage of the full price; for example Cost 500 and
                // CostDiscount 200 give 40, stored as int 40 in the static. The Cost > 0 check
                // above keeps this from dividing by zero.
                float sale = mListItemSupplyProperties[i].CostDiscount * 100f / mListItemSupplyProperties[i].Cost;
                // Offers paid by watching an ad are skipped while AdsManager reports no network.
                if (mListItemSupplyProperties[i].TypeCurrency == ItemSupplyTypeCurrency.GoldAds && !AdsManager.Instance.IsNetworkAvailable)
                {
                    continue;
                }
                if (sale > maxSale && CheckEnoughMoney(mListItemSupplyProperties[i]))
                {
                    maxSale = sale;
                    Static.itemNameSupplyInHomeSale = (int)sale;
                    Static.itemNameSupplyInHome = mListItemSupplyProperties[i].itemName;
                    indexItemSupplySlect = i;
                }
            }
        }

        // Fallback when no discounted offer qualified: the first active, affordable offer is shown
        // with sale 0; this pass checks neither Cost nor the network.
        if (indexItemSupplySlect == -1)
        {
            for (int i = 0; i < mListItemSupplyProperties.Count; i++)
            {
                if (mListItemSupplyProperties[i].IsActive && CheckEnoughMoney(mListItemSupplyProperties[i]))
                {
                    Static.itemNameSupplyInHome = mListItemSupplyProperties[i].itemName;
                    indexItemSupplySlect = i;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Compares the price after discount with the balance of the matching currency; any currency
    /// other than Gold and Crystal, such as GoldAds, always counts as affordable.
    /// </summary>
    private bool CheckEnoughMoney(ItemSupplyProperties it)
    {
        // Example: Cost 1000 with CostDiscount 400 needs 600 Gold.
        int cost = it.Cost - it.CostDiscount;
        if (it.TypeCurrency == ItemSupplyTypeCurrency.Gold)
        {
            if (GameData.Instance.dataKeeper.Gold < cost)
            {
                return false;
            }
        }
        else if (it.TypeCurrency == ItemSupplyTypeCurrency.Crystal)
        {
            if (GameData.Instance.dataKeeper.Crystal < cost)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Regenerates and saves only when dataKeeper says a refresh is due; unlike LoadContent it
    /// ignores the unlock check and the loaded flag.
    /// </summary>
    public void RefreshSupplyShopCreateNewData()
    {
        if (GameData.Instance.dataKeeper.IsRefreshSupplyShop())
        {
            CreateNewSupplyShop(false);
            SaveSupplyShopData();
        }
    }

    /// <summary>
    /// Forces a new shop on player request; passing true lets CreateNewSupplyShop start the ad
    /// offer inactive while GetTimeRemainAdsSupplyShopReset returns 0 or more, and tells
    /// CreateNewSupplyShopTime this was a button reset.
    /// </summary>
    public void ResetSupplyShopByButton()
    {
        CreateNewSupplyShop(true);
        SaveSupplyShopData();
    }

    private void LoadData()
    {
        // Reads the file only once per instance; later calls reuse mLoadInstance even if the file
        // has changed since.
        if (mLoadInstance == null)
        {
            string path = Static.strPathSavedDataNew;
            // Prefers the file under strPathSavedDataNew, where SaveSupplyShopData writes, and
            // otherwise reads the one under strPathSavedData.
            if (!File.Exists(path + "shop_data.txt"))
            {
                path = Static.strPathSavedData;
            }
            string data = SaveLoad.LoadText(path, "shop_data.txt");
            data = Static.Decrypt(data);

            // Empty decrypted text yields a fresh keeper, so LoadSupplyShop then adopts an empty
            // offer list.
            if (data != string.Empty)
            {
                mLoadInstance = JsonUtility.FromJson<SupplyKeeper>(data);
            }
            else
            {
                mLoadInstance = new SupplyKeeper();
            }
        }
    }
    /// <summary>
    /// Each config type feeds a main pool that is always shown or a second pool used as filler. The
    /// main pool is topped up to nine from the shuffled second pool and its entries are copied.
    /// Then the first ad offer moves to slot 5 and two random eligible offers get an extra
    /// discount.
    /// </summary>
    private void CreateNewSupplyShop(bool noChangeAds)
    {
        // These are the live config objects; the ShipParts and DroneParts cases overwrite their
        // itemName, which is why entries are copied before discounts are applied.
        List<ItemSupplyShopConfig> listItemSupplyShopConfig = UIConfig.Instance.GetSupplyShopConfig().GetItemSupplyShopConfig();
        List<ItemSupplyProperties> listItemSupplyShop = new List<ItemSupplyProperties>();
        List<ItemSupplyProperties> listItemSupplySecond = new List<ItemSupplyProperties>();
        for (int i = 0; i < listItemSupplyShopConfig.Count; i++)
        {
            ItemSupplyShopConfig itemSupplyShopConfigOfType = listItemSupplyShopConfig[i];
            switch (itemSupplyShopConfigOfType.type)
            {
                // Boosters, GoldAds and PilotTrainingCard entries all go straight to the main
                // pool.
                case ItemSupplyType.BoostersX5:
                    {
                        for (int j = 0; j < itemSupplyShopConfigOfType.listItemSupplyProperties.Count; j++)
                        {
                            listItemSupplyShop.Add(itemSupplyShopConfigOfType.listItemSupplyProperties[j]);
                        }
                    }
                    break;
                case ItemSupplyType.Gold:
                    {
                        // With at least two gold packs, a coin flip decides whether gold appears
                        // at all: one random pack goes to the main pool and the next one, wrapping
                        // at the end, to the second pool. Example: three packs and roll 2 put pack
                        // 2 in the main pool and pack 0 in the second pool.
                        if (itemSupplyShopConfigOfType.listItemSupplyProperties.Count >= 2)
                        {
                            if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                int roll = UnityEngine.Random.Range(0, itemSupplyShopConfigOfType.listItemSupplyProperties.Count);
                                roll = roll % itemSupplyShopConfigOfType.listItemSupplyProperties.Count;
                                listItemSupplyShop.Add(itemSupplyShopConfigOfType.listItemSupplyProperties[roll]);
                                roll++;
                                roll = roll % itemSupplyShopConfigOfType.listItemSupplyProperties.Count;
                                listItemSupplySecond.Add(itemSupplyShopConfigOfType.listItemSupplyProperties[roll]);
                            }
                        }
                    }
                    break;
                case ItemSupplyType.ShipParts:
                    {
                        // Needs at least three entries because slots 0, 1 and 2 are renamed below.
                        if (itemSupplyShopConfigOfType.listItemSupplyProperties.Count >= 3)
                        {
                            List<UIReward> listItemRandom = UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare();
                            List<UIReward> listItemRandomEpic = UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic();

                            // Slots 0 and 1 become two different rare loot box items taken from
                            // indexes 1 to 4, since Random.Range with ints excludes its upper
                            // bound.
                            if (listItemRandom.Count >= 5)
                            {
                                int index1 = UnityEngine.Random.Range(1, 5);
                                int index2 = UnityEngine.Random.Range(1, 5);
                                while (index2 == index1)
                                {
                                    index2 = UnityEngine.Random.Range(1, 5);
                                }
                                itemSupplyShopConfigOfType.listItemSupplyProperties[0].itemName = listItemRandom[index1].itemReward;
                                itemSupplyShopConfigOfType.listItemSupplyProperties[1].itemName = listItemRandom[index2].itemReward;
                            }
                            // Slot 2 becomes an epic loot box item from indexes 1 to 4.
                            int indexEpic = UnityEngine.Random.Range(1, 5);
                            itemSupplyShopConfigOfType.listItemSupplyProperties[2].itemName = listItemRandomEpic[indexEpic].itemReward;

                            // Coin flip: either one random part goes to the main pool and the rest
                            // to the second pool, or two different parts go to the main pool and
                            // the rest to the second. The retry loop for a distinct second index
                            // ends because there are at least three entries.
                            if (UnityEngine.Random.Range(0, 2) == 1)
                            {
                                int index1 = UnityEngine.Random.Range(0, itemSupplyShopConfigOfType.listItemSupplyProperties.Count);
                                for (int index = 0; index < itemSupplyShopConfigOfType.listItemSupplyProperties.Count; index++)
                                {
                                    if (index == index1)
                                    {
                                        listItemSupplyShop.Add(itemSupplyShopConfigOfType.listItemSupplyProperties[index]);
                                    }
                                    else
                                    {
                                        listItemSupplySecond.Add(itemSupplyShopConfigOfType.listItemSupplyProperties[index]);
                                    }
                                }
                            }
                            else
                            {
                                int index1 = UnityEngine.Random.Range(0, itemSupplyShopConfigOfType.listItemSupplyProperties.Count);
                                int index2 = UnityEngine.Random.Range(0, itemSupplyShopConfigOfType.listItemSupplyProperties.Count);
                                while (index1 == index2)
                                {
                                    index2 = UnityEngine.Random.Range(0, itemSupplyShopConfigOfType.listItemSupplyProperties.Count);
                                }
                                for (int index = 0; index < itemSupplyShopConfigOfType.listItemSupplyProperties.Count; index++)
                                {
                                    if (index == index1 || index == index2)
                                    {
                                        listItemSupplyShop.Add(itemSupplyShopConfigOfType.listItemSupplyProperties[index]);
                                    }
                                    else
                                    {
                                        listItemSupplySecond.Add(itemSupplyShopConfigOfType.listItemSupplyProperties[index]);
                                    }
                                }
                            }
                        }
                    }
                    break;
                // Buff offers are not added to either pool.
                case ItemSupplyType.Buff:
                    break;
                // Classic boxes and free revives only serve as filler from the second pool.
                case ItemSupplyType.ClassicBox:
                    {
                        for (int j = 0; j < itemSupplyShopConfigOfType.listItemSupplyProperties.Count; j++)
                        {
                            listItemSupplySecond.Add(itemSupplyShopConfigOfType.listItemSupplyProperties[j]);
                        }
                    }
                    break;
                case ItemSupplyType.FreeRevive:
                    {
                        for (int j = 0; j < itemSupplyShopConfigOfType.listItemSupplyProperties.Count; j++)
                        {
                            listItemSupplySecond.Add(itemSupplyShopConfigOfType.listItemSupplyProperties[j]);
                        }
                    }
                    break;
                case ItemSupplyType.GoldAds:
                    {
                        for (int j = 0; j < itemSupplyShopConfigOfType.listItemSupplyProperties.Count; j++)
                        {
                            listItemSupplyShop.Add(itemSupplyShopConfigOfType.listItemSupplyProperties[j]);
                        }
                    }
                    break;
                case ItemSupplyType.PilotTrainingCard:
                    {
                        for (int j = 0; j < itemSupplyShopConfigOfType.listItemSupplyProperties.Count; j++)
                        {
                            listItemSupplyShop.Add(itemSupplyShopConfigOfType.listItemSupplyProperties[j]);
                        }
                    }
                    break;
                case ItemSupplyType.DroneParts:
                    {
                        if (itemSupplyShopConfigOfType.listItemSupplyProperties.Count >= 3)
                        {
                            List<UIReward> listItemRandom = UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare();
                            List<UIReward> listItemRandomEpic = UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic();

                            // Drone parts use rare indexes 5 to 7 and epic indexes 5 to 6, so they
                            // draw from a different range of the loot box lists than ship parts.
                            if (listItemRandom.Count >= 8)
                            {
                                int index1 = UnityEngine.Random.Range(5, 8);
                                int index2 = UnityEngine.Random.Range(5, 8);
                                while (index2 == index1)
                                {
                                    index2 = UnityEngine.Random.Range(5, 8);
                                }
                                itemSupplyShopConfigOfType.listItemSupplyProperties[0].itemName = listItemRandom[index1].itemReward;
                                itemSupplyShopConfigOfType.listItemSupplyProperties[1].itemName = listItemRandom[index2].itemReward;
                            }
                            int indexEpic = UnityEngine.Random.Range(5, 7);
                            itemSupplyShopConfigOfType.listItemSupplyProperties[2].itemName = listItemRandomEpic[indexEpic].itemReward;

                            // Same one-or-two split between the pools as ShipParts.
                            if (UnityEngine.Random.Range(0, 2) == 1)
                            {
                                int index1 = UnityEngine.Random.Range(0, itemSupplyShopConfigOfType.listItemSupplyProperties.Count);
                                for (int index = 0; index < itemSupplyShopConfigOfType.listItemSupplyProperties.Count; index++)
                                {
                                    if (index == index1)
                                    {
                                        listItemSupplyShop.Add(itemSupplyShopConfigOfType.listItemSupplyProperties[index]);
                                    }
                                    else
                                    {
                                        listItemSupplySecond.Add(itemSupplyShopConfigOfType.listItemSupplyProperties[index]);
                                    }
                                }
                            }
                            else
                            {
                                int index1 = UnityEngine.Random.Range(0, itemSupplyShopConfigOfType.listItemSupplyProperties.Count);
                                int index2 = UnityEngine.Random.Range(0, itemSupplyShopConfigOfType.listItemSupplyProperties.Count);
                                while (index1 == index2)
                                {
                                    index2 = UnityEngine.Random.Range(0, itemSupplyShopConfigOfType.listItemSupplyProperties.Count);
                                }
                                for (int index = 0; index < itemSupplyShopConfigOfType.listItemSupplyProperties.Count; index++)
                                {
                                    if (index == index1 || index == index2)
                                    {
                                        listItemSupplyShop.Add(itemSupplyShopConfigOfType.listItemSupplyProperties[index]);
                                    }
                                    else
                                    {
                                        listItemSupplySecond.Add(itemSupplyShopConfigOfType.listItemSupplyProperties[index]);
                                    }
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        // Shuffling makes the filler random. Example: a main pool of 5 takes the first 4 shuffled
        // filler entries to reach 9; a main pool of 9 or more takes none.
        Static.Shuffle(listItemSupplySecond);
        int cnt = 9 - listItemSupplyShop.Count;
        for (int i = 0; i < cnt; i++)
        {
            listItemSupplyShop.Add(listItemSupplySecond[i]);
        }
        // Each offer is copied into a new object, so the discount below changes only the shop's
        // own entries and not the shared config objects.
        mListItemSupplyProperties.Clear();
        for (int i = 0; i < listItemSupplyShop.Count; i++)
        {
            ItemSupplyProperties it = listItemSupplyShop[i];
            ItemSupplyProperties add = new ItemSupplyProperties();
            add.itemName = it.itemName;
            add.Cost = it.Cost;
            add.TypeCurrency = it.TypeCurrency;
            add.IsActive = it.IsActive;
            add.CostDiscount = it.CostDiscount;
            add.timeBuff = it.timeBuff;
            add.sumItem = it.sumItem;
            add.itemSupplyType = it.itemSupplyType;
            mListItemSupplyProperties.Add(add);
        }
        // The first offer paid with GoldAds is copied and swapped into slot 5, and the offer that
        // was in slot 5 takes its old place. Example: an ad offer at index 2 moves to 5 and the
        // old slot 5 moves to 2. The break means only the first one is moved.
        for (int i = 0; i < mListItemSupplyProperties.Count; i++)
        {
            if (mListItemSupplyProperties[i].TypeCurrency == ItemSupplyTypeCurrency.GoldAds)
            {
                ItemSupplyProperties it = new ItemSupplyProperties();
                it.itemName = mListItemSupplyProperties[i].itemName;
                it.Cost = mListItemSupplyProperties[i].Cost;
                it.TypeCurrency = mListItemSupplyProperties[i].TypeCurrency;
                it.IsActive = mListItemSupplyProperties[i].IsActive;
                it.CostDiscount = mListItemSupplyProperties[i].CostDiscount;
                it.timeBuff = mListItemSupplyProperties[i].timeBuff;
                it.sumItem = mListItemSupplyProperties[i].sumItem;
                it.itemSupplyType = mListItemSupplyProperties[i].itemSupplyType;

                // On a button reset the ad offer starts inactive while
                // GetTimeRemainAdsSupplyShopReset returns 0 or more.
                if (noChangeAds)
                {
                    int totalSecondVideoAdsRemain = GameData.Instance.dataKeeper.GetTimeRemainAdsSupplyShopReset();
                    if (totalSecondVideoAdsRemain >= 0)
                    {
                        it.IsActive = false;
                    }
                }

                mListItemSupplyProperties[i] = mListItemSupplyProperties[5];
                mListItemSupplyProperties[5] = it;
                break;
            }
        }

        // Candidates for an extra discount are offers paid in Gold or not of type GoldAds, leaving
        // out pilot training cards; GoldAds offers paid in another currency are skipped.
        List<int> listIndexExcludeGoldAds = new List<int>();
        for (int i = 0; i < mListItemSupplyProperties.Count; i++)
        {
            if (mListItemSupplyProperties[i].TypeCurrency == ItemSupplyTypeCurrency.Gold ||
                mListItemSupplyProperties[i].itemSupplyType != ItemSupplyType.GoldAds)
            {
                if(mListItemSupplyProperties[i].itemSupplyType == ItemSupplyType.PilotTrainingCard)
                {
                    continue;
                }
                listIndexExcludeGoldAds.Add(i);
            }
        }
        Static.Shuffle(listIndexExcludeGoldAds);

        // Only the first two shuffled candidates get a sale, so at most two offers are discounted
        // per build.
        int cntSale = 2;
        for (int i = 0; i < listIndexExcludeGoldAds.Count; i++)
        {
            if (i < cntSale)
            {
                int per = 0;
                int roll = UnityEngine.Random.Range(0, 3);
                switch (roll)
                {
                    case 0:
                        per = 20;
                        break;
                    case 1:
                        per = 40;
                        break;
                    case 2:
                        per = 60;
                        break;
                    default:
                        break;
                }
                // Takes 20, 40 or 60 percent off the price left after the configured discount and
                // adds it to that discount, using integer division. Example: Cost 1000,
                // CostDiscount 100 and per 20 give 900 * 20 / 100 + 100 = 280.
                mListItemSupplyProperties[listIndexExcludeGoldAds[i]].CostDiscount = (mListItemSupplyProperties[listIndexExcludeGoldAds[i]].Cost - mListItemSupplyProperties[listIndexExcludeGoldAds[i]].CostDiscount) * per / 100 + mListItemSupplyProperties[listIndexExcludeGoldAds[i]].CostDiscount;
            }
        }
        // Records the build through dataKeeper, passing on whether it was a button reset, then
        // reselects the home offer from the new list.
        GameData.Instance.dataKeeper.CreateNewSupplyShopTime(noChangeAds);
        SelectItemSupplyInHome();
    }

    /// <summary>
    /// Uses the list object held by the loaded copy directly rather than copying its entries.
    /// </summary>
    private void LoadSupplyShop()
    {
        LoadData();
        mListItemSupplyProperties = mLoadInstance.mListItemSupplyProperties;
    }
}
