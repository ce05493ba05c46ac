/*
 * Fills the victory popup once for each win. It saves progress and the unlock first, then shows
 * the stars, the level label and one row for each positive gold reward. It credits their sum,
 * reports the campaign end and stops in-game sound; BackMenu_OnClick then leaves for home or the
 * level map.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The won level's result: its stars this run, the gold collected (credited here) and the level
/// progress saved through DataKeeper.UpdateLevelProgress, raising the unlock progression to the next level.
/// </summary>
public class PopupVictory : MonoBehaviour
{
    [SerializeField] private GameObject star1;
    [SerializeField] private GameObject star2;
    [SerializeField] private GameObject star3;
    [SerializeField] private Text lb_level;
    [SerializeField] private GameObject prefabReward;
    [SerializeField] private Transform listViewReward;
    /// <summary>
    /// Guards BackMenu_OnClick against a second scene change from a double tap; every show resets
    /// it.
    /// </summary>
    private bool isClickBack;

    public void ShowPopupVictory(bool status1, bool status2, bool status3, params int[] goldReward)
    {
        isClickBack = false;
        gameObject.SetActive(true);
        GameController gc = GameController.Instance;
        // The star count returned here goes into the analytics report below.
        int star = GameData.Instance.dataKeeper.UpdateLevelProgress(gc.currentLevelNumber, true, status1, status2, status3, gc.isHardMode);
        // Unlocks the level after this one, in the mode that was just played.
        if (gc.isHardMode) GameData.Instance.dataKeeper.SetCurrentHardLevelUnlock(gc.currentLevelNumber + 1);
        else GameData.Instance.dataKeeper.SetCurrentLevelUnlock(gc.currentLevelNumber + 1);
        star1.SetActive(status1);
        star2.SetActive(status2);
        star3.SetActive(status3);
        lb_level.text = UILocalization.Instance.GetLocalizedValue(LocalizationKey.txt_current_level.ToString(), lb_level) + " " + gc.currentLevelNumber;
        // Clears the reward rows left from an earlier show.
        for (int i = listViewReward.childCount - 1; i >= 0; i--)
        {
            Destroy(listViewReward.GetChild(i).gameObject);
        }
        int gold = 0;
        // Zero or negative amounts get no row and add nothing: rewards of 100, 0 and 50 make two
        // rows and credit 150 gold.
        foreach (int value in goldReward)
        {
            if (value > 0)
            {
                GameObject row = Instantiate(prefabReward, listViewReward);
                row.SetActive(true);
                row.GetComponent<RewardVictory>().SetContent(ITEM_NAME.GOLD_SMALL_AMOUNT, value, GOLD_REWARD.COLLECT);
                gold += value;
            }
        }
        UIPlayerInfor.Instance.AddGold(gold);
        AnalyticDataCollector.Instance.EndCampaign(true, star, gold, 0, 3 - UINaviInGame.Instance.reviveCount, gc.isHardMode);
        SoundManager.Instance.StopAllEffectSound();
        InGameSound.Instance.StopSoundTrack();
    }

    public void BackMenu_OnClick()
    {
        if (isClickBack)
        {
            return;
        }
        isClickBack = true;
        SoundManager.Instance.StopAllSoundAndMusic();
        InGameSound.Instance.ButtonMainMenu();
        AnalyticDataCollector.Instance.mapDirectPoint = DirectPoint.endlevel;
        // Goes home when CheckLiveTime reports new unlock progress, and to the level map
        // otherwise.
        FaderScene.Instance.GotoScreen(CheckLiveTime.Instance.CheckHasNewUnLockProgress() ? SCREEN_NAME.HOME : SCREEN_NAME.LEVELMAP);
    }
}
