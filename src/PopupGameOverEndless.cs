/*
 * Drives the endless-mode game-over popup. ShowPopupGameOver rebuilds the reward rows, freezes
 * play, switches to the defeat sound and starts a timed coroutine that reveals the record badge,
 * moves the title, grants wave-milestone rewards and finally shows the buttons. SetWavePass
 * supplies the record flag this sequence reads, and SetAReward both builds each row and credits it
 * to the player. Button handlers navigate once per showing, behind flags that ShowPopupGameOver
 * resets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using TordeFen;

public class PopupGameOverEndless : MonoBehaviour
{
    [SerializeField]
    GameObject prefabReward;
    [SerializeField]
    GameObject objLabel;
    [SerializeField]
    GameObject objNewRecord;
    [SerializeField] GameObject g_reward;
    [SerializeField]
    GameObject g_button;
    [SerializeField]
    GameObject listViewReward;
    [SerializeField]
    Animator animatorSummury;
    [SerializeField]
    Animator animatorNewRecord;
    [SerializeField]
    Tooltip toolTip;

    [SerializeField]
    Text lb_wave;

    [SerializeField]
    Button btnMenu;
    [SerializeField]
    Button btnUpgrade;
    [SerializeField]
    Button btnDoubleGold;
    [SerializeField]
    Button btnQuestProg;

    /// <summary>
    /// Gold rows made by SetAReward, kept so DoubleGold_OnClick can double each one after a
    /// rewarded video.
    /// </summary>
    List<GameObject> listItemDoubleGold;
    int curWavePass;
    bool isHasNewRecord;
    bool isClickBack;
    bool isClickRetry;
    bool isClickUpgrade;

    bool isWatchedAds = false;
    #region Show Popup GameOver

    /// <summary>
    /// Each positive argument becomes a gold row, so ShowPopupGameOver(120, 0, 40) adds rows for
    /// 120 and 40 and skips 0. GameController.Instance must be an EndlessController here, or the
    /// analytics cast throws.
    /// </summary>
    public void ShowPopupGameOver(params int[] goldRewards)
    {
        // reset reward
        Transform rewardList = listViewReward.transform;
        for (int i = rewardList.childCount - 1; i >= 0; i--)
        {
            Destroy(rewardList.GetChild(i).gameObject);
        }
        listItemDoubleGold = new List<GameObject>();
        // add reward
        for (int i = 0; i < goldRewards.Length; i++)
        {
            if (goldRewards[i] > 0)
            {
                SetAReward(ITEM_NAME.GOLD_SMALL_AMOUNT, goldRewards[i]);
            }
        }
        isClickBack = false;
        isClickRetry = false;
        isClickUpgrade = false;

        HideAllContent();
        gameObject.SetActive(true);

        isWatchedAds = false;

        StartCoroutine(StartShowContent());

        AnalyticDataCollector.Instance.EndlessEnd(((EndlessController)GameController.Instance).CurrentWaveNumber);
        AnalyticDataCollector.Instance.RewardEndless(GameController.Instance.collectedGold, 0, 0);

        // If ship upgrades are not unlocked at the player's current progression level, the upgrade
        // button is disabled and given tooltip hooks; otherwise the hooks are removed.
        if (!UIConfig.Instance.GetUnlockConfig().
            CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_UPGRADESHIP, GameData.Instance.dataKeeper.GetCurrentLevelUnlockProgression()))
        {
            btnUpgrade.interactable = false;
            btnUpgrade.GetComponent<BuffTooltip>().SetDelegateEvent(ShowToolTip, HideToolTip, 0);
        }
        else
        {
            btnUpgrade.interactable = true;
            btnUpgrade.GetComponent<BuffTooltip>().RemoveDelegate();
        }
        toolTip.gameObject.SetActive(false);

        // Stops effects, unmutes sound and mutes loop sounds before the defeat sound. OnDisable
        // reverses the last two settings when the popup is hidden.
        SoundManager.Instance.StopAllEffectSound();
        SoundManager.Instance.MuteSound(false);
        SoundManager.Instance.MuteLoopSound();
        InGameSound.Instance.StopSoundTrack();
        InGameSound.Instance.PlayDefeat();

        GameController.Instance.ClearAllEnemy();
        GameController.Instance.PlayerShip.moveAble = false;
        GameController.Instance.PlayerShip.ShipStopShooting();
        GameController.Instance.GameOver = true;
        UIInGame.Instance.WarningUI(false);
    }
    /// <summary>
    /// Grants one reward per five waves passed beyond the ship's starting wave, for at most six
    /// milestones, skipping any already marked as received, then stores the milestone count.
    /// </summary>
    void GetRewardWavePassed()
    {
        // calculate start wave of endless
        var startWaveEndless = Formula.GetEndlessStartWaveNumber(GameData.Instance.dataKeeper.GetShipInfo(GameData.Instance.dataKeeper.CurrentSelectedShipId).level,
            GameData.Instance.dataKeeper.GetShipInfo(GameData.Instance.dataKeeper.CurrentSelectedShipId).evolve, GameData.Instance.ships["Ship" + (UINaviInGame.Instance.GetCurrentShip().shipId + 1).ToString("00")].rarityMod);
        // not > start wave => calculate reward
        var endlessWave = ((EndlessController)GameController.Instance).CurrentWaveNumber;
        var wavePassed = endlessWave - startWaveEndless;

        QuestDataCollection.Instance.PassWaveXEndlessAchievements(wavePassed);

        // the nearest time to receive
        var timesReward = wavePassed / 5;
        // timesReceived
        var endlessRewardsDataList = GameData.Instance.dataKeeper.EndlessRewardReceived;
        // Capped at six, so EndlessRewardReceived needs at least six slots; a 0 entry means that
        // milestone has not been granted.
        for (int i = 0; i < timesReward && i < 6; i++)
        {
            if (endlessRewardsDataList[i] == 0)
            {
                var endlessReward = UIConfig.Instance.GetEndlessConfig().GetReward(i);
                SetAReward(endlessReward.reward, endlessReward.sumReward);
            }
        }

        // save reward
        GameData.Instance.dataKeeper.SaveEndlessRewardTimeReceived(timesReward);
    }

    #endregion

    /// <summary>
    /// Places the tooltip 120 units above the menu button unless it is already showing; the id
    /// argument is not used.
    /// </summary>
    private void ShowToolTip(int id)
    {
        if (!toolTip.IsShowing())
        {

            Vector3 posButton = btnMenu.transform.position;
            toolTip.transform.position = new Vector3(posButton.x, posButton.y + 120f, posButton.z);
            toolTip.gameObject.SetActive(true);
            toolTip.SetContent("Upgrade not unlocked");
        }
    }
    private void HideToolTip(int id)
    {
        toolTip.SetDelayHide(0.5f);
    }
    private void OnDisable()
    {
        SoundManager.Instance.MuteSound(true);
        SoundManager.Instance.UnMuteLoopSound();
    }
    /// <summary>
    /// Each step waits for the one before it: 1.8 s, 0.2 s for a record, 0.6 s for the title, 0.4 s
    /// for rewards and 0.5 s before the buttons, about 3.5 s in all.
    /// </summary>
    IEnumerator StartShowContent()
    {
        // wait to the end of deadth FX
         yield return new WaitForSeconds(1.8f);

        // show new record
        yield return StartCoroutine(ShowDelayNewRecord(0.2f));
        // life => move to title
        yield return StartCoroutine(MoveTitleToHead(0.1f));

        // show reward
        yield return StartCoroutine(ShowDelayReward(0.2f));

        yield return new WaitForSeconds(0.5f);
        g_button.SetActive(true);


        // Double gold appears only if gold was collected. Without a network connection the button
        // stays visible but disabled, with its two icon children hidden.
        if (GameController.Instance.collectedGold > 0)
        {
            AnalyticsManager.Instance.ShowAdsBonus(0);
                btnDoubleGold.gameObject.SetActive(true);
                if (AdsManager.Instance.IsNetworkAvailable)
                {
                    btnDoubleGold.interactable = true;
                    btnDoubleGold.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                    btnDoubleGold.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
                }
                else
                {
                    btnDoubleGold.interactable = false;
                    btnDoubleGold.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                    btnDoubleGold.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                }

        }
        else
        {
            btnDoubleGold.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The summary animator is disabled before the label's local Y is tweened to 207. The second
    /// wait matches the 0.5 s tween, so the next step starts after it ends.
    /// </summary>
    IEnumerator MoveTitleToHead(float delay)
    {
        animatorSummury.enabled = false;
        yield return new WaitForSeconds(delay);
        objLabel.transform.DOLocalMoveY(207f, 0.5f);
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Milestone rows are added while the list is hidden, so all rows appear together 0.2 s after
    /// the reward group.
    /// </summary>
    IEnumerator ShowDelayReward(float delayTime)
    {
        GetRewardWavePassed();
        yield return new WaitForSeconds(delayTime);
        g_reward.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        listViewReward.SetActive(true);
        if (GameData.Instance.dataKeeper.GetLevelMaxCurrent(false) >= 17)
        {
            CrossAdsManager.Instance.ShowFloatAds();
        }
    }

    IEnumerator ShowDelayNewRecord(float delayTime)
    {
        if (isHasNewRecord)
        {
            yield return new WaitForSeconds(delayTime);
            objNewRecord.SetActive(true);
            animatorNewRecord.SetTrigger("idle");
        }
        else
        {
            objNewRecord.SetActive(false);
        }
    }

    /// <summary>
    /// Must run before the reveal coroutine reaches ShowDelayNewRecord. A record needs a strictly
    /// higher wave: with a stored best of 30, wave 31 is saved and flagged, while wave 30 is not.
    /// </summary>
    public void SetWavePass(int wavePass)
    {
        curWavePass = wavePass;
        lb_wave.text = string.Format(UILocalization.Instance.GetLocalizedValue(LocalizationKey.lbl_pause_current_wave.ToString(), lb_wave),curWavePass);

        int highestEndlessPassedWave = GameData.Instance.dataKeeper.GetHighestEndlessPassedWave();

        if (highestEndlessPassedWave < curWavePass)
        {
            GameData.Instance.dataKeeper.SaveHighestEndlessPassedWave(curWavePass);
            isHasNewRecord = true;
        }
        else
        {
            isHasNewRecord = false;
        }
    }
    #region Set content Popup Gameover

    void HideAllContent()
    {
        objNewRecord.SetActive(false);
        btnQuestProg.gameObject.SetActive(false);
        g_reward.SetActive(false);
        listViewReward.SetActive(false);
        g_button.SetActive(false);
    }

    /// <summary>
    /// Random item types are resolved to a concrete item first, so the row shown and the item
    /// credited match.
    /// </summary>
    public void SetAReward(ITEM_NAME reward, float value)
    {
        // Hidden on every call, so rows added mid-sequence stay out of sight until ShowDelayReward
        // activates the list.
        listViewReward.SetActive(false);
        GameObject reward_item = Instantiate(prefabReward, listViewReward.transform);
        ChangeSlotColor changeColorSLot = reward_item.transform.GetChild(1).GetComponent<ChangeSlotColor>();
        if (changeColorSLot == null)
        {
            reward_item.transform.GetChild(1).gameObject.AddComponent<ChangeSlotColor>();
        }

        reward_item.transform.GetChild(1).GetComponent<ChangeSlotColor>().UpdateImageSlotItem(reward);

        if (reward.Equals(ITEM_NAME.GOLD_SMALL_AMOUNT))
        {
            if (listItemDoubleGold == null)
                listItemDoubleGold = new List<GameObject>();
            listItemDoubleGold.Add(reward_item);
            if (listItemDoubleGold.Count == 1)
            {
                reward_item.GetComponent<RewardVictory>().SetContent(reward, value, GOLD_REWARD.COLLECT);
            }
            else
            {
                reward_item.GetComponent<RewardVictory>().SetContent(reward, value, GOLD_REWARD.REWARD);
            }
            if (value > 0)
            {
                AnalyticDataCollector.Instance.EarnGold(Earn_gold.endless, (int)value);
            }
        }
        else if (reward.Equals(ITEM_NAME.RANDOM_BOOSTER))
        {
            // random một box trong loot box booster
            List<BoosterConfig> boosterList = UIConfig.Instance.GetBoostConfig().GetListBooster();
            // A uniform pick over the whole list, so an empty list gives an out-of-range index. A
            // booster type other than the three cases leaves reward as RANDOM_BOOSTER.
            BoosterConfig randomBooster = boosterList[UnityEngine.Random.Range(0, boosterList.Count)];
            switch (randomBooster.type)
            {
                case BOOSTER_TYPE.GUN:
                    reward = ITEM_NAME.DAMAGE_BOOST;
                    break;
                case BOOSTER_TYPE.OVERLOAD:
                    reward = ITEM_NAME.OVERLOAD_BOOST;
                    break;
                case BOOSTER_TYPE.SHIELD:
                    reward = ITEM_NAME.SHIELD_BOOST;
                    break;
            }
        }
        else if (reward.Equals(ITEM_NAME.RANDOM_EPIC_SHIP))
        {
            // random một box trong mảng loot box Epic
            List<UIReward> uiRewardList = UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic();
            // The integer Range excludes its upper bound, so this picks index 1 to 4 and the list
            // needs at least five entries; the rare pick below does the same.
            UIReward randomEpicBox = uiRewardList[UnityEngine.Random.Range(1, 5)];

            reward = randomEpicBox.itemReward;
        }
        else if (reward.Equals(ITEM_NAME.RANDOM_RARE_SHIP))
        {
            // random một box trong mảng loot box Rare
            List<UIReward> uiRewardList = UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare();
            UIReward randomRareBox = uiRewardList[UnityEngine.Random.Range(1, 5)];

            reward = randomRareBox.itemReward;
        }

        // Gold rows already got their content above; every other row shows the resolved item with
        // COLLECT.
        if (!reward.Equals(ITEM_NAME.GOLD_SMALL_AMOUNT))
            reward_item.GetComponent<RewardVictory>().SetContent(reward, value, GOLD_REWARD.COLLECT);
        // The value is truncated for crediting, so 12.7 adds 12.
        UIPlayerInfor.Instance.AddReward(reward, (int)value);
    }
    #endregion



    #region Button Event

    /// <summary>
    /// The sound stop and button sound run on every tap, but navigation happens only on the first
    /// tap per showing; the other buttons work the same way.
    /// </summary>
    public void Upgrade_OnClick()
    {
        SoundManager.Instance.StopAllSoundAndMusic();
        InGameSound.Instance.ButtonMainMenu();
        if (!isClickUpgrade)
        {
            ClickUpgrade();
            isClickUpgrade = true;
        }

    }

    private void ClickUpgrade()
    {
        UIPlayerInfor.Instance.curTab = TAB_TYPE.TAB_UPGRADE;
        AnalyticDataCollector.Instance.upgradeDirectPoint = DirectPoint.endless;
        AnalyticsManager.Instance.EndlessEnd();
        FaderScene.Instance.GotoScreen(SCREEN_NAME.HOME);
    }

    public void MainMenu_OnClick()
    {
        SoundManager.Instance.StopAllSoundAndMusic();
        InGameSound.Instance.ButtonMainMenu();
        if (!isClickBack)
        {
            ClickMainMenu();
            isClickBack = true;
        }
    }

    /// <summary>
    /// Goes home when CheckHasNewUnLockProgress reports a new unlock; otherwise it returns to the
    /// level map in endless mode.
    /// </summary>
    private void ClickMainMenu()
    {
        AnalyticDataCollector.Instance.mapDirectPoint = DirectPoint.endless;
        AnalyticsManager.Instance.EndlessEnd();
        if (CheckLiveTime.Instance.CheckHasNewUnLockProgress())
        {
            FaderScene.Instance.GotoScreen(SCREEN_NAME.HOME);
        }
        else
        {
            UIPlayerInfor.Instance.CurModePlay = MODE_PLAY.ENDLESS;
            FaderScene.Instance.GotoScreen(SCREEN_NAME.LEVELMAP);
        }
    }

    public void Retry_Onclick()
    {
        SoundManager.Instance.StopAllSoundAndMusic();
        InGameSound.Instance.ButtonReplay();
        if (!isClickRetry)
        {
            ClickRetry();
            isClickRetry = true;
        }
    }

    private void ClickRetry()
    {
        AnalyticDataCollector.Instance.endlessDirectPoint = DirectPoint.replay;
        AnalyticsManager.Instance.EndlessEnd();
        FaderScene.Instance.GotoScreen(SCREEN_NAME.ENDLESSPLAY);
    }

    /// <summary>
    /// isWatchedAds is set before the ad, so taps during the video are ignored. On success every
    /// gold row is doubled and the button hidden. On failure the flag is cleared so the player can
    /// try again.
    /// </summary>
    public void DoubleGold_OnClick()
    {
        if (isWatchedAds)
            return;

        AnalyticsManager.Instance.ShowAdsBonusClick(0);

        isWatchedAds = true;

        AdsManager.Instance.ShowRewardVideoAds((bool result) =>
        {
            if (result)
            {
                for (int i = 0; i < listItemDoubleGold.Count; i++)
                {
                    listItemDoubleGold[i].GetComponent<RewardVictory>().BonusGold(true, GOLD_REWARD.REWARD);
                }
                AnalyticsManager.Instance.ShowAdsBonusClickComplete();
                btnDoubleGold.gameObject.SetActive(false);
            }
            else
            {
                isWatchedAds = false;
            }
        }, true);
    }

    public void ShowQuestProgress()
    {
        LayerManager.CreateLayer<PopupQuestProgress>().Show(LAYER_TYPE.POPUP);
    }

    #endregion
}
