/*
 * Drives the in-game pause menu: each time it is shown, it fills in the level or wave label,
 * silences sound and lays out the star objectives, and hiding it unmutes sound again. Start loads
 * the sound, music and control-style toggles from the managers, and from then on toggle clicks
 * write changes back. Resume unpauses the game and hides the menu. Leaving for the main menu
 * resumes first, then logs analytics and picks the next screen, or in endless mode clears the
 * field and shows the endless lose popup instead. Most state lives in the GameController and
 * SoundManager singletons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class PopupMenuInGame : MonoBehaviour
{

    /// <summary>
    /// Switch toggles; SetStatusViewToggle and SetToggleText expect each one to have a knob at
    /// child index 1 and a Text label at child index 2.
    /// </summary>
    [SerializeField]
    private Toggle tog_sound, tog_music, tog_control;
    [SerializeField]
    private Button btn_Resume, btn_BackMain;
    [SerializeField]
    private Text level_infor;

    /// <summary>
    /// Objective rows for one, two and three stars; each needs at least three children, and
    /// ShowInfoObjectives makes exactly one of them visible.
    /// </summary>
    [SerializeField]
    private GameObject oneStar;
    [SerializeField]
    private GameObject twoStar;
    [SerializeField]
    private GameObject threeStar;

	/// <summary>
	/// Set once Start has loaded the toggles; Toogle_OnCLick ignores calls until then.
	/// </summary>
	private bool isInited = false;

    void Start()
    {
        LoadStatusToggle();
        isInited = true;
    }

    private void LoadStatusToggle()
    {
        tog_sound.isOn = SoundManager.Instance.SoundOn;
        tog_music.isOn = SoundManager.Instance.MusicOn;
        // The control toggle is on for control style A and off for style B, matching the A/B text
        // that SetToggleText writes.
        tog_control.isOn = GameController.Instance.PlayerShip.ControlStyleA;

        SetStatusViewToggle(tog_sound);
        SetStatusViewToggle(tog_music);
        SetStatusViewToggle(tog_control);
    }

    private void OnEnable()
    {
        // The shown wave is one-based but capped at the wave count: index 3 of 5 shows 4, while
        // index 5 of 5 would give 6, so it shows 5.
        SetLabelLevelInfor(GameController.Instance.currentLevelNumber, 
            GameController.Instance.currentWaveIndex+1>GameController.Instance.WaveLists.Count? GameController.Instance.currentWaveIndex: GameController.Instance.currentWaveIndex + 1, 
            GameController.Instance.WaveLists.Count);
        // OnEnable runs before Start on the first activation, so the toggles may not be loaded yet
        // when sound is silenced here (MuteSound(false) silences it while the menu is open).
        SoundManager.Instance.MuteSound(false);
        ShowInfoObjectives();
    }

    private void OnDisable()
    {
        SoundManager.Instance.MuteSound(true);
    }

    public void Toogle_OnCLick(Toggle pSender)
    {
        // Assigning isOn while loading can raise the toggles' change events; returning here keeps
        // those from playing a click or writing the just-loaded values back.
        if (!isInited) {
            return;
        }

        InGameSound.Instance.ButtonClick();
        // The knob and label are redrawn before the setting is applied, so the visuals follow the
        // new isOn.
        SetStatusViewToggle(pSender);

        if (pSender == tog_music)
        {
            SoundManager.Instance.SetMusicState(tog_music.isOn);
        }
        else if (pSender == tog_sound)
        {
            SoundManager.Instance.SetSoundState(tog_sound.isOn);
        }
        else if (pSender == tog_control)
        {
            GameController.Instance.PlayerShip.ChangeControlStyle(tog_control.isOn);
        }

    }

    void SetStatusViewToggle(Toggle toggle)
    {
        Transform knob = null, label = null;
        // The knob and label are only looked up when the toggle has at least three children; child
        // 0 is left untouched.
        if (toggle.transform.childCount >= 3)
        {
            knob = toggle.transform.GetChild(1);
            label = toggle.transform.GetChild(2);
        }

        if (toggle.isOn)
        {
            if (knob != null)
            {
                // When on, the knob moves 77 units right of its current x; the off branch instead
                // places it at a fixed -67.
                knob.transform.localPosition = new Vector3(knob.GetComponent<RectTransform>().localPosition.x + 77, 0f, 0f);
            }

            label.transform.localPosition = new Vector3(-41f, 0f, 0f);

           
        }
        else
        {
            knob.transform.localPosition = new Vector3(-67f, 0f, 0f);
            
            label.transform.localPosition = new Vector3(38f, 0f, 0f);

         
        }

        // The control toggle gets A/B text, and the other toggles get localized on/off text.
        SetToggleText(toggle, toggle != tog_control);

    }

    void SetToggleText(Toggle toggle, bool sound)
    {
        // The label is the toggle's third child, and its Text is passed to the localizer along
        // with the key.
        Text text = toggle.transform.GetChild(2).GetComponent<Text>();
        if (toggle.isOn)
        {
            text.text = sound ? UILocalization.Instance.GetLocalizedValue(LocalizationKey.lbl_on.ToString(), text) : "A";
        }
        else
        {
            text.text = sound ? UILocalization.Instance.GetLocalizedValue(LocalizationKey.lbl_off.ToString(), text) : "B";
        }
    }

    public void Resume_OnClick()
    {
        // Keeps the screen awake while play continues; Back_MainMenu resets this to the system
        // setting after calling here.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Deactivating this object runs OnDisable, which lets sound play again.
        this.gameObject.SetActive(false);
        GameController.Instance.pausing = false;
        GameController.Instance.PlayerShip.moveAble = true;
        // Restoring timeScale to 1 makes scaled time advance normally again.
        Time.timeScale = 1;
        InGameSound.Instance.ButtonClick();
    }

    public void Back_MainMenu()
    {
        // Resuming first hides the menu and unpauses, so the scene change or the lose popup runs
        // with time flowing.
        Resume_OnClick();
        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        SoundManager.Instance.StopAllSoundAndMusic ();
  

        // The ship test scene skips analytics and returns home on the upgrade tab.
        if (SceneManager.GetActiveScene().name.Equals("SceneTestShip"))
        {
            UIPlayerInfor.Instance.curTab = TAB_TYPE.TAB_UPGRADE;
            FaderScene.Instance.GotoScreen(SCREEN_NAME.HOME);
        }
        else
        {
            if (GameController.Instance.isEndless)
            {
                AnalyticDataCollector.Instance.EndlessEnd(((EndlessController)GameController.Instance).CurrentWaveNumber);
                AnalyticsManager.Instance.EndlessEnd();
            }
            else
            {
                AnalyticDataCollector.Instance.LevelEnd();
                AnalyticsManager.Instance.LevelEnd("exit", 0, "levelmap");	
                // The third argument is 3 minus revives used; for example, one revive gives 2.
                AnalyticsManager.Instance.CustomLevelEnd(UIPlayerInfor.Instance.CurrentLevel, "exit", 3 - UINaviInGame.Instance.reviveCount, GameController.Instance.isHardMode);
            }
            AnalyticDataCollector.Instance.mapDirectPoint = DirectPoint.endlevel;

            InGameSound.Instance.ButtonBack();

            if(GameController.Instance.isEndless == false)
            {
                // Normal levels go home when new unlock progress is pending, and otherwise back to
                // the level map.
                if (CheckLiveTime.Instance.CheckHasNewUnLockProgress())
                {
                    FaderScene.Instance.GotoScreen(SCREEN_NAME.HOME);
                }
                else
                {
                    FaderScene.Instance.GotoScreen(SCREEN_NAME.LEVELMAP);
                }
            }
            else
            {
                // Endless mode stays in the scene: enemies are cleared, the ship stops being hit
                // and shooting, and the lose popup is shown.
                GameController.Instance.ClearAllEnemy();
                GameController.Instance.PlayerShip.DisableAllHitBox();
                GameController.Instance.PlayerShip.ShipStopShooting();
                // The wave in progress is not counted as passed, so leaving on wave 7 saves 6.
                GameData.Instance.dataKeeper.SaveHighestEndlessPassedWave( ((EndlessController)GameController.Instance).CurrentWaveNumber - 1);
                UINaviInGame.Instance.ShowPopupLoseEndless(((EndlessController)GameController.Instance).CurrentWaveNumber, new int[] { GameController.Instance.collectedGold });
                
            }
            
        }
    }
    /// <summary>
    /// Uses one of three formats: the test scene shows only curWave, endless ignores the arguments
    /// and shows the endless controller's current wave, and normal levels show level, wave and
    /// total, such as 12, 4 and 10.
    /// </summary>
    public void SetLabelLevelInfor(int level, int curWave, int sumWave)
    {
        if (SceneManager.GetActiveScene().name.Equals("SceneTestShip"))
        {
            level_infor.text = string.Format(UILocalization.Instance.GetLocalizedValue(LocalizationKey.lbl_pause_current_wave.ToString(),level_infor), curWave);
        }else if (GameController.Instance.isEndless)
        {
            level_infor.text = string.Format(UILocalization.Instance.GetLocalizedValue(LocalizationKey.lbl_pause_current_wave.ToString(), level_infor), ((EndlessController)GameController.Instance).CurrentWaveNumber);
        }else
        {
            level_infor.text = string.Format(UILocalization.Instance.GetLocalizedValue(LocalizationKey.lbl_pause_current_level_wave.ToString(),level_infor), level, curWave, sumWave);
        }
    }

    private void ShowInfoObjectives()
    {
        if(GameController.Instance.isEndless)
        {
            // Endless mode has no star objectives, so the rows keep whatever was shown before.
            return;
        }
                      
        // All three states of every row are hidden first, so exactly one state per row is active
        // after the checks below.
        for (int i = 0; i < 3; i++)
        {
            oneStar.transform.GetChild(i).gameObject.SetActive(false);
            twoStar.transform.GetChild(i).gameObject.SetActive(false);
            threeStar.transform.GetChild(i).gameObject.SetActive(false);
        }

        //for two stars
        if(GameController.Instance.FailConditionTwo)
        {
            // Child 1 is shown when FailConditionTwo is set, child 2 on the last wave once
            // waveTiming is false, and child 0 otherwise.
            twoStar.transform.GetChild(1).gameObject.SetActive(true);
        }
        else if(GameController.Instance.IsLastWave && GameController.Instance.waveTiming == false)
        {
            twoStar.transform.GetChild(2).gameObject.SetActive(true);
        }else
        {
            twoStar.transform.GetChild(0).gameObject.SetActive(true);
        }

        //for three stars
        if(GameController.Instance.hoarderVanished)
        {
            threeStar.transform.GetChild(1).gameObject.SetActive(true);
            // Each hoarder state shows a killed/total count, so 3 of 5 gives "(3/5)", and copies
            // its font size from child 2's own Text.
            threeStar.transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text = "("+GameController.Instance.KilledHoarder +  "/" + GameController.Instance.TotalHoarder + ")";
            threeStar.transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().fontSize = threeStar.transform.GetChild(2).GetComponent<Text>().fontSize;
        }
        else if(GameController.Instance.TotalHoarder <= 0 || GameController.Instance.KilledHoarder == GameController.Instance.TotalHoarder)
        {
            // No hoarders at all (a total of 0 or less) is treated the same as all hoarders
            // killed.
            threeStar.transform.GetChild(2).gameObject.SetActive(true);
            threeStar.transform.GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = "("+GameController.Instance.KilledHoarder +  "/" + GameController.Instance.TotalHoarder + ")";
            threeStar.transform.GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().fontSize = threeStar.transform.GetChild(2).GetComponent<Text>().fontSize;
        }else
        {
            threeStar.transform.GetChild(0).gameObject.SetActive(true);
            threeStar.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = "("+GameController.Instance.KilledHoarder +  "/" + GameController.Instance.TotalHoarder + ")";
            threeStar.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().fontSize = threeStar.transform.GetChild(2).GetComponent<Text>().fontSize;
        }

        //for one star
        if(GameController.Instance.IsWinLevel)
        {
            // Child 2 is shown when the level is won and child 0 otherwise; child 1 of this row is
            // never shown here.
            oneStar.transform.GetChild(2).gameObject.SetActive(true);
        }else
        {
            oneStar.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
