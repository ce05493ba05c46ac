/*
 * Drives the settings layer: sound, music and control style are stored in PlayerPrefs as 1 or 0,
 * defaulting to 1. Each button shows its first child for 1 and its second child for 0.
 * LoadSettingPopup reads the stored values on Start and on every OnEnable. OnEnable and OnDisable
 * add and remove the CHANGE_LANG listener in pairs so labels follow language changes while the
 * layer is active. Buttons that open other popups first close this layer through
 * ButtonCloseOnclick, which also logs the exit.
 */
using UnityEngine;
using UnityEngine.UI;
public class UISettingController : SingletonLayer<UISettingController> {


	[SerializeField]
	Text versionText;

	[SerializeField]
	GameObject btSound;
	[SerializeField]
	GameObject btMusic;
	[SerializeField]
	GameObject btControl;
	[SerializeField]
	GameObject btLanguage;
    [SerializeField]
    Text txtSoundOn;
    [SerializeField]
    Text txtSoundOff;
    [SerializeField]
    Text txtMusicOn;
    [SerializeField]
    Text txtMusicOff;
    [SerializeField]
    Text txtControlA;
    [SerializeField]
    Text txtControlB;

	/// <summary>
	/// 1 selects control style A, shown by the first child of btControl; 0 selects B.
	/// </summary>
	int controlStyle;

	int soundOn;
	int musicOn;

	void Start () {
		LoadSettingPopup ();
	}
	void LoadSettingPopup ()
	{
		controlStyle = PlayerPrefs.GetInt ("ControlStyle", 1);
		soundOn = PlayerPrefs.GetInt ("SoundOn", 1);
		musicOn = PlayerPrefs.GetInt ("MusicOn", 1);
		// Only the value 1 counts as on. Any other stored value shows the second child.
		if (controlStyle == 1) {
			btControl.transform.GetChild (0).gameObject.SetActive (true);
			btControl.transform.GetChild (1).gameObject.SetActive (false);
		} else {
			btControl.transform.GetChild (0).gameObject.SetActive (false);
			btControl.transform.GetChild (1).gameObject.SetActive (true);
		}

		if (soundOn == 1) {
			btSound.transform.GetChild (0).gameObject.SetActive (true);
			btSound.transform.GetChild (1).gameObject.SetActive (false);
		} else {
			btSound.transform.GetChild (0).gameObject.SetActive (false);
			btSound.transform.GetChild (1).gameObject.SetActive (true);

		}

		if (musicOn == 1) {
			btMusic.transform.GetChild (0).gameObject.SetActive (true);
			btMusic.transform.GetChild (1).gameObject.SetActive (false);
		
		} else {
			btMusic.transform.GetChild (0).gameObject.SetActive (false);
			btMusic.transform.GetChild (1).gameObject.SetActive (true);
		}
		// Concatenating with the empty string turns the version into the label text.
		versionText.text = "" + Application.version;
	}

	public override void Update ()
	{
		base.Update ();
        // While the language popup's clone exists, Escape is left to that popup instead of closing
        // settings.
        if (Input.GetKeyDown (KeyCode.Escape) && GameObject.Find ("PopupLanguage(Clone)") == null) {
			ButtonCloseOnclick ();
		}
	}

    private void OnEnable()
    {
        LoadSettingPopup();
        // Labels are filled at once, because the CHANGE_LANG listener registered next only fires
        // on later changes.
        UpdateLocalize(null);
        AnalyticDataCollector.Instance.EnterSetting();
        EventDispatcher.Instance.RegisterListener(EventID.CHANGE_LANG, UpdateLocalize);
    }

    public void ButtonCloseOnclick () {
        // Analytics are sent before the layer is removed, then the click sound plays.
        AnalyticDataCollector.Instance.ExitSetting();
        AnalyticsManager.Instance.SettingExit();
        LayerManager.instance.RemoveLayer<UISettingController> ();
        OutGameSound.Instance.PlaySoundClickButton();
    }

	void SetStatusViewToggle (Toggle toggle)
	{	
		Transform point = null;
		Transform onView = null;
		Transform offView = null;

		// The knob and the on and off views are found only on a toggle with at least four
		// children, at child indexes 1, 2 and 3.
		if (toggle.transform.childCount >= 4) {
			point = toggle.transform.GetChild (1);
			onView = toggle.transform.GetChild (2);
			offView = toggle.transform.GetChild (3);
		}

		if (toggle.isOn) {
			if (point != null) {
				// When on, the knob moves 77 units right of its current x over 0.1 seconds. When
				// off, it returns to x = -38.
				Vector3 targetLocalPos = new Vector3 (point.GetComponent<RectTransform> ().localPosition.x + 77f, 0, 0);
                UIEffector.MoveUIEffect (point.gameObject, targetLocalPos, 0.1f);
			}
			offView.gameObject.SetActive (true);
			onView.gameObject.SetActive (false);
		} else {
			Vector3 targetLocalPos = new Vector3 (-38f, 0, 0);
            UIEffector.MoveUIEffect(point.gameObject, targetLocalPos, 0.1f);
			offView.gameObject.SetActive (false);
			onView.gameObject.SetActive (true);
		}
		
	}

	public void ChangeLaguage_OnClick ()
	{
		// Settings close first, so only the language popup stays open.
		ButtonCloseOnclick ();
		LayerManager.CreateLayer<PopupSettingLaguage> ().Show (LAYER_TYPE.POPUP);
	}

	/// <summary>
	/// on off sound
	/// </summary>
	public void SoundOnClick ()
	{
		// Flips between 1 and 0, stores the value, then updates the button and SoundManager to
		// match.
		if (soundOn == 1) {
			soundOn = 0;
		} else {
			soundOn = 1;
		}
		PlayerPrefs.SetInt ("SoundOn", soundOn);

		if (soundOn == 1) {
			btSound.transform.GetChild (0).gameObject.SetActive (true);
			btSound.transform.GetChild (1).gameObject.SetActive (false);
		} else {
			btSound.transform.GetChild (0).gameObject.SetActive (false);
			btSound.transform.GetChild (1).gameObject.SetActive (true);
		}

        SoundManager.Instance.SetSoundState (soundOn == 1);
	}

	/// <summary>
	/// on off music
	/// </summary>
	public void MusicOnclick ()
	{
		// Flips the music flag, swaps the two child views and passes the new state to
		// SoundManager.
		if (musicOn == 1) {
			musicOn = 0;
		} else {
			musicOn = 1;
		}
		
		if (musicOn == 1) {
			btMusic.transform.GetChild (0).gameObject.SetActive (true);
			btMusic.transform.GetChild (1).gameObject.SetActive (false);
		} else {
			btMusic.transform.GetChild (0).gameObject.SetActive (false);
			btMusic.transform.GetChild (1).gameObject.SetActive (true);
		}

        SoundManager.Instance.SetMusicState (musicOn == 1);
	}

	/// <summary>
	/// change control style
	/// </summary>
	public void ControlOnclick ()
	{

		if (controlStyle == 1) {
			controlStyle = 0;
		} else {
			controlStyle = 1;
		}
		
		PlayerPrefs.SetInt ("ControlStyle", controlStyle);
		if (controlStyle == 1) {
			btControl.transform.GetChild (0).gameObject.SetActive (true);
			btControl.transform.GetChild (1).gameObject.SetActive (false);
		} else {
			btControl.transform.GetChild (0).gameObject.SetActive (false);
			btControl.transform.GetChild (1).gameObject.SetActive (true);
		}
	}

	public void FanpageOnClick()
	{
		Application.OpenURL ("https://fanpage.example/group/");
	}


    /// <summary>
    /// Event mở popup Giftcode
    /// </summary>
    public void GiftCodeOnClick()
    {
        this.ButtonCloseOnclick();
        CreateInstance<CreateGiftCode>.Instance.Init();
    }

    /// <summary>
    /// Event mở popup CreditsOnClick
    /// </summary>
    public void CreditsOnClick()
    {
        this.ButtonCloseOnclick();
        CreateInstance<CreateCredits>.Instance.Init();
    }

    /// <summary>
    /// CustomerSupport
    /// </summary>
    public void CustomerSupport ()
    {
        this.ButtonCloseOnclick();
        CreateInstance<CreateCustomerSupport>.Instance.Init();
    }

    public void UnbindFB()
    {
        FBManager.Instance.Logout();
    }


    void UpdateLocalize(object obj)
    {
        // Each label is the localized label text, a space, then the localized on or off word. The
        // control labels end in a literal " A" or " B".
        txtSoundOn.text = UILocalization.Instance.GetLocalizedValue("lbl_toggle_sound", txtSoundOn) + " " + UILocalization.Instance.GetLocalizedValue("lbl_on", null);
        txtSoundOff.text = UILocalization.Instance.GetLocalizedValue("lbl_toggle_sound", txtSoundOff) + " " + UILocalization.Instance.GetLocalizedValue("lbl_off", null);
        txtMusicOn.text = UILocalization.Instance.GetLocalizedValue("lbl_toggle_music", txtMusicOn) + " " + UILocalization.Instance.GetLocalizedValue("lbl_on", null);
        txtMusicOff.text = UILocalization.Instance.GetLocalizedValue("lbl_toggle_music", txtMusicOff) + " " + UILocalization.Instance.GetLocalizedValue("lbl_off", null);
        txtControlA.text = UILocalization.Instance.GetLocalizedValue("lbl_toggle_control", txtControlA) + " A";
        txtControlB.text = UILocalization.Instance.GetLocalizedValue("lbl_toggle_control", txtControlB) + " B";
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Removing the listener here pairs with its registration in OnEnable, so a hidden layer
        // gets no CHANGE_LANG updates.
        EventDispatcher.Instance.RemoveListener(EventID.CHANGE_LANG, UpdateLocalize);
    }
}
