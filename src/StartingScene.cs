/*
 * Drives the startup scene: Awake publishes the instance and reads test flags from PlayerPrefs,
 * and Start picks the splash background and runs Init. Init fades out a white overlay and waits in
 * turn for localization and asset loading. It then initializes sound, player info and live-time
 * checks, reads feature flags, and may wait for a test config panel before choosing the first
 * screen. Other code shows the update popup through ShowPopupUpdate on the static Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartingScene : MonoBehaviour
{
    public static StartingScene Instance;
    [SerializeField] LoadingController loadingCtr;
    [SerializeField] Image whiteImage;
    [SerializeField] Image bg;
    [SerializeField] UpdateVersionController updateVersionController;
    [SerializeField] ConfigTestPanel configTestPanel;
    [SerializeField] Sprite[] bgImages;
    public Text textField;

    void Awake()
    {
        Instance = this;
        Static.testMode = PlayerPrefs.GetInt("testmode", 0) == 1;
        Static.useCheatData = PlayerPrefs.GetInt("cheatdata", 0) == 1;
        Static.canShowPopupCustomOfferSessionStart = true;
    }

    void Start()
    {
        StartCoroutine(Init());
        // The splash index defaults to 1, so bgImages needs at least two sprites when
        // "inusesplash" has never been set.
        bg.sprite = bgImages[PlayerPrefs.GetInt("inusesplash", 1)];
    }

    IEnumerator Init()
    {
        Application.targetFrameRate = 60;
        const float fadeSpeed = 2f;
        whiteImage.color = Color.white;
        var c = whiteImage.color;
        // Alpha drops by 2 per second of unscaled fixed time, so a zero timeScale does not stall
        // it. With a 0.02 s fixed step, each pass subtracts 0.04 and the loop ends after about 23
        // passes, near 0.08, and alpha is then snapped to 0.
        do
        {
            c.a -= fadeSpeed * Time.fixedUnscaledDeltaTime;
            whiteImage.color = c;
            yield return new WaitForFixedUpdate();
        } while (c.a > 0.08f);
        c.a = 0f;
        whiteImage.color = c;
        yield return new WaitUntil(() => Localization.LocalizationManager.Instance.GetIsReady());
        loadingCtr.gameObject.SetActive(true);
        loadingCtr.StartRunAniloading();
        SoundManager.Instance.Init();
        // The one-second real-time wait keeps the loading animation, already active, on screen for
        // at least that long.
        yield return new WaitForSecondsRealtime(1f);
        yield return new WaitUntil(() => AssetLoader.Instance.isLoaded);
        UIPlayerInfor.Instance.Init();
        CheckLiveTime.Instance.Init();
        GameData.Instance.formulaType = FormulaType.LowInflation;
        GameData.Instance.upgradeType = FormulaType.ExHigh;

        // Missing keys read as 0, so show_notify stays off unless it is stored as 1.
        Static.show_notify = PlayerPrefs.GetInt("show_notify");
        Static.enble_buff_damage_purchase = PlayerPrefs.GetInt("enble_buff_damage_purchase");
        Static.show_cross_ads = PlayerPrefs.GetInt("show_cross_ads");

        AssetLoader.Instance.StopAllCoroutines();
        UniLocalNotification.Initialize();
        if (Static.inTesting)
        {
            bool waitingForConfig = true;
            configTestPanel.gameObject.SetActive(true);
            configTestPanel.SetLoadCallBack(delegate ()
            {
                waitingForConfig = false;
            });
            // Startup halts here until the config panel invokes its load callback, and if that
            // never happens no screen is loaded.
            yield return new WaitUntil(() => waitingForConfig == false);
        }
        if (Static.testMode)
        {
            // The confirm choice loads the normal play screen and the other choice loads hard
            // mode. Init does not wait for the answer before reaching the notification step.
            PopupManager.Instance.Show(string.Empty, "Choose Mode", PopupType.Confirm, "Normal(noob)", "Nightmare!!!", delegate (bool result)
            {
                if (result)
                {
                    loadingCtr.StartLoadingScreen(SCREEN_NAME.PLAY);
                }
                else
                {
                    loadingCtr.StartLoadingScreen(SCREEN_NAME.HARDMODEPLAY);
                }
            });
        }
        else if (GameData.Instance.dataKeeper.LastPlayedLevel() == 0)
        {
            // A last played level of 0 counts as a new player: load play directly, save, enable
            // the tutorial and record checkpoint 1.
            loadingCtr.StartLoadingScreen(SCREEN_NAME.PLAY);
            GameData.Instance.dataKeeper.SaveAllData();
            GameData.Instance.dataKeeper.ChangeEnableTutorial(true);
            AnalyticsManager.Instance.SetCheckPoint(1);
        }
        else
        {
            loadingCtr.StartLoadingScreen(SCREEN_NAME.HOME);
            // With 13 or more completed tutorial entries, the tutorial is switched off.
            if (GameData.Instance.dataKeeper.GetTutorialSuccess().Count >= 13)
            {
                GameData.Instance.dataKeeper.ChangeEnableTutorial(false);
            }
        }
        if (Static.show_notify == 1)
        {
            NotificationManager.Instance.AddNotificationLocal();
        }
    }
    public void ShowPopupUpdate(Action action)
    {
        updateVersionController.Show(action);
    }
}
