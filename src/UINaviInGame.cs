/*
 * Controls the in-game HUD and popups of a play session through a singleton set in Awake. Awake
 * caches the selected ship, mode and level from player data, and Start and ResetUI hide every
 * popup and reset counters and revives. The Escape key and loss of app focus route into the pause
 * menu or the open result popup. Death goes through a coroutine that waits one frame and then
 * picks between the revive countdown and the lose popups. The power-up bar is a row of child slots
 * whose sprites show how many power-ups are active, and the offer button appears only when the
 * offer layer lists items for the defeat screen.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UINaviInGame : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one returned.
    /// </summary>
    private static UINaviInGame instance;
    public static UINaviInGame Instance
    {
        get => instance;
    }
    #region variable
    [SerializeField] private Sprite spPowerActive;
    [SerializeField] private Sprite spPowerInActive;
    [SerializeField] private Button btn_menu;
    [SerializeField] private GameObject popupMenu;
    [SerializeField] private GameObject popupWarning;
    [SerializeField] private GameObject bar_power;
    [SerializeField] private PopupDefeat popupLose;
    [SerializeField] private PopupVictory popupVictory;
    /// <summary>
    /// Remaining revives. Start and ResetUI reset this to 3, and ShowPopupRevive shows the
    /// countdown only while it is above 0.
    /// </summary>
    public int reviveCount = 3;
    [SerializeField] private GameObject popupDieCountDown;
    [SerializeField] private GameObject popupQuestInGame;
    [SerializeField] private PopupGameOverEndless popupGameOverEndless;
    [SerializeField] public PopupEndTestShip popupEndTestShip;
    [SerializeField] private Animation aniUpPower;

    private int numEnemyKilled;
    private int sumEnemyInGame;
    /// <summary>
    /// Count of active power slots, which doubles as the index of the next slot in
    /// NextPowerUpPosition and InCreaseNumPowerActived.
    /// </summary>
    private int numPowerActivated;

    private ShipInfo mShip;
    private MODE_PLAY mode;
    private int curLevel;
    #endregion

    private void Awake()
    {
        instance = this;

        // Without player info, mShip stays null and the ship getters return defaults: ship 1,
        // evolve 0, power 0 and level 1.
        if (UIPlayerInfor.Instance != null)
        {
            mShip = GameData.Instance.dataKeeper.GetShipInfo(GameData.Instance.dataKeeper.CurrentSelectedShipId);
            mode = UIPlayerInfor.Instance.CurModePlay;
            curLevel = UIPlayerInfor.Instance.CurrentLevel;
        }
    }

    private void Start()
    {
        popupMenu.SetActive(false);
        popupLose.gameObject.SetActive(false);
        popupVictory.gameObject.SetActive(false);
        popupWarning.SetActive(false);
        popupDieCountDown.SetActive(false);
        popupGameOverEndless.gameObject.SetActive(false);
        popupQuestInGame.SetActive(false);

        numEnemyKilled = 0;
        sumEnemyInGame = 0;
        reviveCount = 3;

        bar_power.SetActive(true);
        popupDieCountDown.GetComponent<PopupDieCountDown>().Init();

        if (GameController.Instance.isTestShip)
        {
            UIPlayerInfor.Instance.isTestRide = true;
        }
    }

    public void ResetUI()
    {
        popupMenu.SetActive(false);
        popupLose.gameObject.SetActive(false);
        popupVictory.gameObject.SetActive(false);
        popupWarning.SetActive(false);
        popupDieCountDown.SetActive(false);
        popupGameOverEndless.gameObject.SetActive(false);
        popupQuestInGame.SetActive(false);

        numEnemyKilled = 0;
        sumEnemyInGame = 0;
        reviveCount = 3;

        bar_power.SetActive(true);
        // Unlike Start, ResetUI also hides every power slot; SetPowerBarCount later shows the ones
        // the ship can use.
        for (var i = 0; i < bar_power.transform.childCount; i++)
        {
            bar_power.transform.GetChild(i).gameObject.SetActive(false);
        }
        popupDieCountDown.GetComponent<PopupDieCountDown>().Init();

        if (GameController.Instance.isTestShip)
        {
            UIPlayerInfor.Instance.isTestRide = true;
        }
    }

    private void Update()
    {
        // Escape acts on one layer by priority. A result popup leaves to the menu, otherwise the
        // revive countdown surrenders, otherwise the test-ship popup quits, and only when none of
        // these is open does it toggle the pause menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (popupVictory.gameObject.activeSelf ||
                popupLose.gameObject.activeSelf ||
                popupGameOverEndless.gameObject.activeSelf)
            {
                if (popupVictory.gameObject.activeSelf)
                {
                    popupVictory.BackMenu_OnClick();
                }
                if (popupLose.gameObject.activeSelf)
                {
                    popupLose.MainMenu_OnClick();
                }
                if (popupGameOverEndless.gameObject.activeSelf)
                {
                    popupGameOverEndless.MainMenu_OnClick();
                }
            }
            else if (popupDieCountDown.activeSelf)
            {
                popupDieCountDown.GetComponent<PopupDieCountDown>().Surrender_OnClick();
            }
            else if (popupEndTestShip.gameObject.activeSelf)
            {
                popupEndTestShip.Quit();
            }
            else
            {
                if (!popupMenu.activeSelf)
                {
                    ShowPopupMenu();
                }
                else
                {
                    popupMenu.GetComponent<PopupMenuInGame>().Resume_OnClick();
                }
            }
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        // Losing focus pauses only during live play: not over a result popup or revive countdown,
        // not while an ad shows, not after game over and not when the menu is already open.
        if (!focus)
        {
            if (popupVictory.gameObject.activeSelf ||
                popupLose.gameObject.activeSelf ||
                popupGameOverEndless.gameObject.activeSelf)
            {

            }
            else
            {
                if (!popupDieCountDown.activeSelf)
                {
                    if (!AdsManager.Instance.ShowingAds)
                    {
                        if (!GameController.Instance.GameOver)
                        {
                            if (!popupMenu.activeSelf)
                            {
                                ShowPopupMenu();
                            }
                        }
                    }
                }
            }
        }
        else
        {
            if (popupVictory.gameObject.activeSelf ||
                popupLose.gameObject.activeSelf ||
                popupGameOverEndless.gameObject.activeSelf)
            {
                return;
            }

            if (popupDieCountDown.activeSelf)
            {
                return;
            }

            if (AdsManager.Instance.ShowingAds)
            {
                return;
            }

            if (GameController.Instance.GameOver)
            {
                return;
            }
        }
    }
    #region Ads
    public void ReviveAds()
    {
    }
    #endregion

    public void ShowPopupMenu()
    {
        // Setting timeScale to 0 also halts scaled-time waits such as the one-second delay in
        // ActivePopupLose until time resumes. SystemSetting lets the device's own sleep setting
        // apply while paused.
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        popupMenu.SetActive(true);
        Time.timeScale = 0;
        GameController.Instance.pausing = true;
        GameController.Instance.PlayerShip.moveAble = false;
        InGameSound.Instance.ButtonClick();
    }

    public void HidePopupMenu()
    {
        // Restores normal time and keeps the screen awake during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        popupMenu.SetActive(false);
        Time.timeScale = 1;
        GameController.Instance.pausing = false;
        GameController.Instance.PlayerShip.moveAble = false;
    }

    public void ShowPopupWarning()
    {
        popupWarning.SetActive(true);
    }

    public void ShowPopupVictory(bool status1, bool status2, bool status3, params int[] goldReward)
    {
        popupVictory.ShowPopupVictory(status1, status2, status3, goldReward);
    }

    public void ShowPopupLoseEndless(int wave, params int[] goldReward)
    {
        popupGameOverEndless.SetWavePass(wave);
        popupGameOverEndless.ShowPopupGameOver(goldReward);

        // The offer layer is created here to query offers for the defeat screen; the offer button
        // is shown only when that list is not empty.
        PopupCustomOfferController popup = LayerManager.CreateLayer<PopupCustomOfferController>();
        List<ItemCrystalsPacksData> list = popup.GetListItemCanOffer(ScreenOffer.DEFEAT);
        if (list.Count > 0)
        {
            buttonOffer.gameObject.SetActive(true);
        }
        else
        {
            buttonOffer.gameObject.SetActive(false);
        }
    }
    public void ShowPopupCustomOffer()
    {
        PopupCustomOfferController popup = LayerManager.CreateLayer<PopupCustomOfferController>();
        popup.Show(LAYER_TYPE.POPUP);
        popup.ShowPopupCustomOffer(ScreenOffer.DEFEAT);
        // Hides the offer button once the offer popup has been shown.
        buttonOffer.gameObject.SetActive(false);
    }

    #region Popup lose normal
    public void ShowPopupLose(float percent)
    {
        popupLose.SetPercent(percent);
        // The popup appears after one second of scaled game time, through ActivePopupLose.
        StartCoroutine(ActivePopupLose());
    }

    public void ShowPopupLose()
    {
        popupLose.ShowPopupDefeat();

        PopupCustomOfferController popup = LayerManager.CreateLayer<PopupCustomOfferController>();
        List<ItemCrystalsPacksData> list = popup.GetListItemCanOffer(ScreenOffer.DEFEAT);
        if (list.Count > 0)
        {
            buttonOffer.gameObject.SetActive(true);
        }
        else
        {
            buttonOffer.gameObject.SetActive(false);
        }
    }

    public void ShowPopupDieCownDown(float percent)
    {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        popupLose.SetPercent(percent);

        // The percent is stored on the lose popup here, so it is ready if the revive path ends in
        // defeat.
        StartCoroutine(ShowPopupRevive());
    }

    private IEnumerator ShowPopupRevive()
    {
        // Waits one frame, then shows the revive countdown while revives remain. Otherwise it
        // shows the endless game-over popup with the wave reached, or the normal defeat popup.
        yield return null;
        if (reviveCount > 0)
        {
            popupDieCountDown.GetComponent<PopupDieCountDown>().ShowPopupDieCountDown(true, false);
        }
        else
        {
            if (GameController.Instance.isEndless)
            {
                // In endless mode the collected gold is passed as a single-element reward array.
                ShowPopupLoseEndless(((EndlessController)GameController.Instance).CurrentWaveNumber, new int[] { GameController.Instance.collectedGold });
            }
            else
            {
                ShowPopupLose();
            }
        }
    }
    private IEnumerator ActivePopupLose()
    {
        yield return new WaitForSeconds(1);
        popupLose.gameObject.SetActive(true);
    }
    public void SetSumEnemyInGame(int sum)
    {
        sumEnemyInGame = sum;
    }

    public void HidePopupLose()
    {
        popupLose.gameObject.SetActive(false);
    }
    #endregion

    public int GetShipBattle()
    {
        if (mShip != null)
        {
            return mShip.shipId;
        }
        else
        {
            return 1;
        }
    }

    public int GetNumEvolveShip()
    {
        if (mShip != null)
        {
            return mShip.evolve;
        }
        else
        {
            return 0;
        }
    }

    public float GetPowerShip()
    {
        if (mShip != null)
        {
            return mShip.power;
        }
        else
        {
            return 0;
        }
    }

    public int GetLevelShip()
    {
        if (mShip != null)
        {
            return mShip.level;
        }
        else
        {
            return 1;
        }
    }

    public MODE_PLAY GetCurMode()
    {
        return mode;
    }

    public bool isLevelPassed
    {
        get
        {
            // Reads the live current level and hard-mode flag rather than the cached curLevel, so
            // a level counts as passed once any star is saved for it.
            int totalStarRating = GameData.Instance.dataKeeper.GetStarRatingByLevel(UIPlayerInfor.Instance.CurrentLevel, GameController.Instance.isHardMode);

            if (totalStarRating > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public int GetCurLevel()
    {
        return curLevel;
    }

    public ShipInfo GetCurrentShip()
    {
        return mShip;
    }

    public Vector3 NextPowerUpPosition()
    {
        // numPowerActivated must stay below the slot count, since it is used directly as a child
        // index.
        return bar_power.transform.GetChild(numPowerActivated).position;
    }

    public void SetPowerBarCount()
    {
        for (var i = 0; i < bar_power.transform.childCount; i++)
        {
            // For example, MaxPowerUp 3 on a bar of 5 slots shows slots 0 to 2 and hides slots 3
            // and 4.
            bool active = i < GameController.Instance.PlayerShip.MaxPowerUp;

            bar_power.transform.GetChild(i).gameObject.SetActive(active);
        }
    }

    [SerializeField] private GameObject buttonOffer;

    public void InCreaseNumPowerActived()
    {
        // At the ship's maximum the bar does not change, but the power-up is still reported to
        // QuestDataCollection. Each increase repaints slots 0 to n-1 as active and plays the
        // effect only on the newest slot; going from 1 to 2 repaints slots 0 and 1 and animates
        // slot 1.
        if (numPowerActivated < GameController.Instance.PlayerShip.MaxPowerUp)
        {
            bar_power.SetActive(true);
            numPowerActivated += 1;
            for (var i = 0; i < numPowerActivated; i++)
            {
                bar_power.transform.GetChild(i).GetComponent<Image>().sprite = spPowerActive;
                if (i == numPowerActivated - 1)
                {
                    StartCoroutine(ShowEffPowerUp(i));
                }
            }
        }
        QuestDataCollection.Instance.CollectPowerUp();
    }

    public void SetNumPowerActivated(int currentPowerup)
    {
        // A count of 0 hides the whole bar. Otherwise slots below the count get the active sprite
        // and the rest get the inactive one.
        bar_power.SetActive((currentPowerup == 0) ? false : true);
        numPowerActivated = currentPowerup;
        for (var i = 0; i < bar_power.transform.childCount; i++)
        {
            bar_power.transform.GetChild(i).GetComponent<Image>().sprite = (i < currentPowerup) ? spPowerActive : spPowerInActive;
        }
    }

    public void HideWarning()
    {
        if (popupWarning != null)
        {
            popupWarning.SetActive(false);
        }
    }

    private IEnumerator ShowEffPowerUp(int id)
    {
        // The shared aniUpPower object is moved onto the slot and played together with the slot's
        // own animation. After 2.5 seconds it is hidden and the slot colour is reset to opaque
        // white.
        Vector3 pos = bar_power.transform.GetChild(id).position;
        aniUpPower.transform.position = pos;
        aniUpPower.gameObject.SetActive(true);
        aniUpPower.Play();

        bar_power.transform.GetChild(id).GetComponent<Animation>().Play();
        yield return new WaitForSeconds(2.5f);
        aniUpPower.gameObject.SetActive(false);
        bar_power.transform.GetChild(id).GetComponent<Image>().color = new Color(1, 1, 1, 1);
    }

    public void ShowPopupEndTestShip()
    {
        popupEndTestShip.Quit();
    }

    #region QuestInGame
    public void ShowPopupQuestInGame()
    {
        // The quest popup opens only when SetContent reports it has content to show.
        if (popupQuestInGame.GetComponent<QuestInGame>().SetContent())
        {
            popupQuestInGame.SetActive(true);
        }
    }
    #endregion
}
