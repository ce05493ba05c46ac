/*
 * Runs the popup shown when a level is lost. ShowPopupDefeat resets the per-showing click guards
 * and starts the coroutine that fills the progress bar up to the value given to SetPercent. It
 * also reports the loss to analytics, switches the sound to the defeat track, locks or unlocks the
 * upgrade button by unlock progression, and decides whether the tutorial focus marker is shown.
 * The upgrade, menu and retry handlers each stop sound and hide the floating ad on every click,
 * but leave the scene only once per showing through their bool guards. BoosterOnClick plays a
 * rewarded ad and grants a random booster, and OnDisable restores the sound muting that
 * ShowPopupDefeat changed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PopupDefeat : MonoBehaviour
{
    [SerializeField] private Text lb_percent_killer;
    [SerializeField] private Slider m_progress;
    [SerializeField] private Tooltip toolTip;
    [SerializeField] private Button btnUpgrade;
    [SerializeField] private Button btnMenu;
    [SerializeField] private Button btnBooster;
    [SerializeField] private Button btnQuestProgress;

    /// <summary>
    /// Target fill fraction for the bar. The coroutine reads it in its loop condition every frame,
    /// so SetPercent can still change it while the animation runs. The default of 1 fills the bar
    /// completely.
    /// </summary>
    private float curPercent = 1;

    /// <summary>
    /// These three guards are cleared in ShowPopupDefeat, so each button can navigate once per
    /// showing of the popup.
    /// </summary>
    private bool isClickUpgrade;
    private bool isClickBack;
    private bool isClickRetry;

    /// <summary>
    /// Blocks a second ad request while one is pending. It is cleared only when the ad reports
    /// failure, so a rewarded player cannot watch again during this showing.
    /// </summary>
    private bool isWatchedAds;
    [SerializeField]
    private Transform popupReceivedBooster;
    [SerializeField]
    private GameObject goFocus;
    // Use this for initialization
    void Start()
    {
        // A range of 0..1 matches the fraction that ShowPercentTimer writes into the slider.
        m_progress.minValue = 0;
        m_progress.maxValue = 1;
        // Not interactable, so the player cannot drag the bar; it is display only.
        m_progress.interactable = false;
    }

    public void ShowPopupDefeat()
    {
        isClickUpgrade = false;
        isClickBack = false;
        isClickRetry = false;
        // The object is activated before StartCoroutine below, because Unity will not start a
        // coroutine on an inactive GameObject.
        gameObject.SetActive(true);
        isWatchedAds = false;

        // Reset so the bar animates from empty on every showing, not from the last result.
        m_progress.value = 0;
        StartCoroutine(ShowPercentTimer());

        AnalyticDataCollector.Instance.LevelEnd();
        AnalyticDataCollector.Instance.EndCampaign(false, 0, 0, 0,0, GameController.Instance.isHardMode);

        SoundManager.Instance.StopAllEffectSound();
        SoundManager.Instance.MuteSound(false);
        SoundManager.Instance.MuteLoopSound();
        InGameSound.Instance.StopSoundTrack();
        InGameSound.Instance.PlayDefeat();

        // When upgrading is still locked, the button is disabled but keeps its tooltip delegates,
        // so touching it explains the unlock requirement. Once unlocked, the delegates are removed
        // and the button works normally.
        if (!UIConfig.Instance.GetUnlockConfig().CheckAbleUnlockProgression(UNLOCK_PROGRESS.UNLOCK_UPGRADESHIP, GameData.Instance.dataKeeper.GetCurrentLevelUnlockProgression()))
        {
            btnUpgrade.interactable = false;
            btnUpgrade.GetComponent<BuffTooltip>().SetDelegateEvent(ShowToolTip, HideToolTip, 0);
        }
        else
        {
            btnUpgrade.interactable = true;
            btnUpgrade.GetComponent<BuffTooltip>().RemoveDelegate();
        }

        // Any tooltip left over from an earlier showing is hidden.
        toolTip.gameObject.SetActive(false);

        CheckShowBooster();

        GameController.Instance.ClearAllEnemy();
        GameController.Instance.GameOver = true;

        //check ALlOW SHOW TUTORIAL
        var listTutorialQueue = GameData.Instance.dataKeeper.GetTutorialQueue();
        // Only the first queued tutorial is considered. If it is already in the success list, it
        // is passed to ChangeTutorialQueue with false and the marker is hidden. Otherwise, when
        // tutorials are enabled, the listed types reset the tutorial step to 0 and show the
        // marker, and every other type hides it.
        if (listTutorialQueue.Count > 0)
        {
            var tutorialData = listTutorialQueue[0];
            var listTutorialSuccess = GameData.Instance.dataKeeper.GetTutorialSuccess();
            if (listTutorialSuccess.Contains(tutorialData))
            {
                GameData.Instance.dataKeeper.ChangeTutorialQueue(tutorialData, false);
                goFocus.SetActive(false);
            }
            else
            {
                if (GameData.Instance.dataKeeper.GetEnableTutorial())
                {
                    switch (tutorialData)
                    {
                        case TutorialData.Achievement:
                        case TutorialData.DailyQuest:
                        case TutorialData.Endless:
                        case TutorialData.EvolveShip:
                        case TutorialData.Gacha:
                        case TutorialData.PilotTraining:
                        case TutorialData.UnlockShip:
                        case TutorialData.HomeTab:
                        case TutorialData.UnlockDrone:
                        case TutorialData.UnlockHardMode:
                            GameData.Instance.dataKeeper.SetTutorialStep(0);
                            goFocus.SetActive(true);
                            break;
                        default:
                            goFocus.SetActive(false);
                            break;
                    }
                }
                else
                {
                    goFocus.SetActive(false);
                }
            }

        }
        else
        {
            goFocus.SetActive(false);
        }
        UIInGame.Instance.WarningUI(false);
        UINaviInGame.Instance.HideWarning();
    }

    /// <summary>
    /// Check Can show ads booster
    /// </summary>
    void CheckShowBooster()
    {
        // The button is re-shown here every time, because a successful reward hides it in
        // BoosterOnClick.
        btnBooster.gameObject.SetActive(true);
        // With a network, child 0 and child 1 of the button's first child are shown and child 3 is
        // hidden; without one, the pattern is reversed and the button is disabled. The indices
        // depend on the prefab's hierarchy order.
        if (AdsManager.Instance.IsNetworkAvailable)
        {
            btnBooster.interactable = true;
            AnalyticsManager.Instance.ShowAdsBooster(UIPlayerInfor.Instance.CurrentLevel);
            btnBooster.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            btnBooster.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            btnBooster.transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
        }
        else
        {
            btnBooster.interactable = false;
            btnBooster.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            btnBooster.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            btnBooster.transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The id argument is unused. The tooltip is placed 2.5 units above the upgrade button and
    /// filled with the upgrade-unlock requirement, but only if it is not already showing.
    /// </summary>
    private void ShowToolTip(int id)
    {
        if (!toolTip.IsShowing())
        {
            Vector3 targetPos = btnUpgrade.transform.position;

            toolTip.Show(new Vector3(targetPos.x, targetPos.y + 2.5f, 0));
            toolTip.SetContent(UINavigatorController.GetToolTipContentProgression(UNLOCK_PROGRESS.UNLOCK_UPGRADESHIP, toolTip.TextContent));
        }
    }

    /// <summary>
    /// Hiding is delayed by one second rather than done at once.
    /// </summary>
    private void HideToolTip(int id)
    {
        if (toolTip != null)
        {
            toolTip.SetDelayHide(1f);
        }
    }


    /// <summary>
    /// Undoes MuteSound(false) and MuteLoopSound from ShowPopupDefeat. It also runs when ClickRetry
    /// deactivates the popup.
    /// </summary>
    private void OnDisable()
    {
        SoundManager.Instance.MuteSound(true);
        SoundManager.Instance.UnMuteLoopSound();
        TordeFen.CrossAdsManager.Instance.HideFloatAds(); //For Ads
    }

    /// <summary>
    /// Expects a fraction in 0..1, matching the slider range.
    /// </summary>
    public void SetPercent(float percent)
    {
        curPercent = percent;
    }

    /// <summary>
    /// Waits 0.02 s, then advances by 0.5 per second, so a full bar takes about 2 s and a target of
    /// 0.6 about 1.2 s. The do-while draws at least one frame even when the target is 0. The label
    /// truncates, so 0.457 shows as "45%".
    /// </summary>
    IEnumerator ShowPercentTimer()
    {
        float delayTime = 0.02f;
        yield return new WaitForSeconds(delayTime);

        float curPe = 0;
        do
        {
            lb_percent_killer.text = (int)((curPe) * 100) + "%";
            m_progress.value = (curPe);
            curPe += .5f * Time.deltaTime;
            yield return null;
        } while (curPe < curPercent);
        // The floating ad is shown only once the player's highest level reaches 17.
        if (GameData.Instance.dataKeeper.GetLevelMaxCurrent(false) >= 17)
        {
            TordeFen.CrossAdsManager.Instance.ShowFloatAds(); //For Ads
        }
    }


    /// <summary>
    /// Sound stop and ad hiding run on every click; only the analytics and scene change are guarded
    /// by isClickUpgrade.
    /// </summary>
    public void Upgrade_OnClick()
    {
        SoundManager.Instance.StopAllSoundAndMusic();
        InGameSound.Instance.ButtonMainMenu();
        TordeFen.CrossAdsManager.Instance.HideFloatAds(); //For Ads
        if (!isClickUpgrade)
        {
            ClickUpgrade();
            isClickUpgrade = true;
        }

    }

    void ClickUpgrade()
    {
        AnalyticDataCollector.Instance.upgradeDirectPoint = DirectPoint.defeat_popup;
        AnalyticDataCollector.Instance.mapDirectPoint = DirectPoint.endlevel;
        AnalyticsManager.Instance.LevelEnd("lose", 0, "levelmap"); //for old analytics
        AnalyticsManager.Instance.CustomLevelEnd(UIPlayerInfor.Instance.CurrentLevel, "lose", 3 - UINaviInGame.Instance.reviveCount, GameController.Instance.isHardMode); //for new analytics
        // The tab is set before the scene change, so the home screen opens on the upgrade tab.
        UIPlayerInfor.Instance.curTab = TAB_TYPE.TAB_UPGRADE;
        FaderScene.Instance.GotoScreen(SCREEN_NAME.HOME);
    }

    public void MainMenu_OnClick()
    {
        SoundManager.Instance.StopAllSoundAndMusic();
        TordeFen.CrossAdsManager.Instance.HideFloatAds(); //For Ads
        InGameSound.Instance.ButtonMainMenu();
        if (!isClickBack)
        {
            ClickMainMenu();
            isClickBack = true;
        }
    }

    void ClickMainMenu()
    {
        AnalyticDataCollector.Instance.mapDirectPoint = DirectPoint.endlevel;
        AnalyticsManager.Instance.LevelEnd("lose", 0,"levelmap"); //for old analytics
        AnalyticsManager.Instance.CustomLevelEnd(UIPlayerInfor.Instance.CurrentLevel, "lose", 3 - UINaviInGame.Instance.reviveCount, GameController.Instance.isHardMode);  //for new analytics
        var listTutorialQueue = GameData.Instance.dataKeeper.GetTutorialQueue();
        if (listTutorialQueue.Count > 0)
        {
            var tutorialData = listTutorialQueue[0];

            // These three tutorials send the player home instead of to the level map, as the
            // existing comment explains; every other case, including an empty queue, goes to the
            // level map.
            switch (tutorialData)
            {
                case TutorialData.Endless:
                case TutorialData.UnlockShip:
                case TutorialData.UnlockHardMode: //if tutorial endless or unlockship or unlock hardmode -> because player may be complete hard mode-> so, back to home 
                    FaderScene.Instance.GotoScreen(SCREEN_NAME.HOME);
                    break;
                default:
                    FaderScene.Instance.GotoScreen(SCREEN_NAME.LEVELMAP);
                    break;
            }

        }
        else
        {
            FaderScene.Instance.GotoScreen(SCREEN_NAME.LEVELMAP);
        }
    }

    public void Retry_Onclick()
    {
        SoundManager.Instance.StopAllSoundAndMusic();
        InGameSound.Instance.ButtonReplay();
        TordeFen.CrossAdsManager.Instance.HideFloatAds(); //For Ads
        if (!isClickRetry)
        {
            ClickRetry();
            isClickRetry = true;
        }

    }

    void ClickRetry()
    {
        // Deactivating first triggers OnDisable, restoring sound before the confirm popup appears.
        gameObject.SetActive(false);
        AnalyticDataCollector.Instance.levelDirectPoint = DirectPoint.previous_level;
        AnalyticsManager.Instance.LevelEnd("lose", 0,"ingame");  //for old analytics
        AnalyticsManager.Instance.CustomLevelEnd(UIPlayerInfor.Instance.CurrentLevel, "lose", 3 - UINaviInGame.Instance.reviveCount, GameController.Instance.isHardMode);  //for new analytics
        InGameSound.Instance.ButtonReplay();

        // The confirm popup reopens the current level in the same mode; its callback picks the
        // hard-mode or normal play scene.
        PopupLevelConfirm popupLevelConfirm = LayerManager.CreateLayer<PopupLevelConfirm>();
        popupLevelConfirm.ShowPopup(UIPlayerInfor.Instance.CurrentLevel, GameController.Instance.isHardMode ? MODE_PLAY.MODE_LEVEL_HARD : MODE_PLAY.MODE_LEVEL_NORMAL);
        popupLevelConfirm.Show(LAYER_TYPE.POPUP);

        popupLevelConfirm.SetCallBackNextLevel(() =>
        {
            if (GameController.Instance.isHardMode)
            {
                FaderScene.Instance.GotoScreen(SCREEN_NAME.HARDMODEPLAY);
            }
            else
            {
                FaderScene.Instance.GotoScreen(SCREEN_NAME.PLAY);
            }
        });
    }

    /// <summary>
    /// The gold bonus is tiered on the gold collected in the level. For example, 300 collected
    /// gives a float in 200..450, 800 gives 300..960, and 2000 gives 600..2000. The result is
    /// truncated to int when added.
    /// </summary>
    public void Bonus_OnClick()
    {

        float goldMax = 0;
        float goldCollected;
        goldCollected = GameController.Instance.collectedGold;

        // The else-if chain covers every value, so goldMax keeps its initial 0 only if
        // collectedGold is NaN.
        if (goldCollected < 200)
        {
            goldMax = UnityEngine.Random.Range(200, 2 * goldCollected);
        }
        else if (200 <= goldCollected && goldCollected < 500)
        {
            goldMax = UnityEngine.Random.Range(200, 1.5f * goldCollected);
        }
        else if (500 <= goldCollected && goldCollected < 1000)
        {
            goldMax = UnityEngine.Random.Range(300, 1.2f * goldCollected);
        }
        else if (goldCollected >= 1000)
        {
            goldMax = UnityEngine.Random.Range(600, goldCollected);
        }

        UIPlayerInfor.Instance.AddGold((int)goldMax, false);
    }

    public void BoosterOnClick()
    {
        if (isWatchedAds)
        {
            return;
        }
        // Set before the ad starts, so repeated taps during playback are ignored.
        isWatchedAds = true;

        AdsManager.Instance.ShowRewardVideoAds((bool result) =>
        {
            if (result)
            {
                var listBooster = UIConfig.Instance.GetBoostConfig().GetListBooster();
                // The integer overload of Random.Range excludes its maximum, so index runs from 0
                // to Count - 1.
                int index = UnityEngine.Random.Range(0, listBooster.Count);
                BoosterConfig booster = listBooster[index];
                // Only GUN, SHIELD and OVERLOAD grant a reward and pre-activate the booster; any
                // other type still updates the icons below.
                switch (booster.type)
                {
                    case BOOSTER_TYPE.GUN:
                        UIPlayerInfor.Instance.AddReward(ITEM_NAME.DAMAGE_BOOST, 1);
                        UIPlayerInfor.Instance.listBoosterPreActived.Add(BOOSTER_TYPE.GUN);
                        break;
                    case BOOSTER_TYPE.SHIELD:
                        UIPlayerInfor.Instance.AddReward(ITEM_NAME.SHIELD_BOOST, 1);
                        UIPlayerInfor.Instance.listBoosterPreActived.Add(BOOSTER_TYPE.SHIELD);
                        break;
                    case BOOSTER_TYPE.OVERLOAD:
                        UIPlayerInfor.Instance.AddReward(ITEM_NAME.OVERLOAD_BOOST, 1);
                        UIPlayerInfor.Instance.listBoosterPreActived.Add(BOOSTER_TYPE.OVERLOAD);
                        break;
                }

                // The received-booster popup is reached by child index, so its prefab layout must
                // keep this order.
                popupReceivedBooster.GetChild(0).GetChild(2).GetComponent<Image>().sprite = booster.spSlotFill;
                popupReceivedBooster.GetChild(0).GetChild(2).GetChild(0).GetComponent<Image>().sprite = booster.spFill;
                popupReceivedBooster.gameObject.SetActive(true);
                AnalyticsManager.Instance.ShowAdsBoosterClickComplete();
                // Hiding the button prevents a second reward until CheckShowBooster shows it again
                // on the next defeat.
                btnBooster.gameObject.SetActive(false);
            }
            else
            {
                isWatchedAds = false;
            }
        }, true);

        //log event show ads booster
        AnalyticsManager.Instance.ShowAdsBoosterClick(UIPlayerInfor.Instance.CurrentLevel);


        // The out-of-game click sound is preferred; the in-game one is the fallback.
        if (OutGameSound.Instance != null)
        {
            OutGameSound.Instance.PlaySoundClickButton();
        }
        else if (InGameSound.Instance != null)
        {
            InGameSound.Instance.ButtonClick();
        }
    }

    public void ShowQuestProgress()
    {
        // A new quest-progress layer is created on each call and shown on the popup layer.
        PopupQuestProgress popupQuestProgress = LayerManager.CreateLayer<PopupQuestProgress>();
        popupQuestProgress.Show(LAYER_TYPE.POPUP);
    }

}
