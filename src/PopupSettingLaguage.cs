/*
 * Shows the language picker as a list of toggles whose index matches the language number from
 * LocalizationManager. Start marks the saved language's toggle and then allows clicks. A click on
 * a different toggle switches the language, refreshes the scene's text, posts CHANGE_LANG and
 * re-syncs the toggles. Escape or Done removes the layer.
 */
using UnityEngine;
using Localization;
using UnityEngine.UI;
using System.Collections.Generic;

public class PopupSettingLaguage : SingletonLayer<PopupSettingLaguage>
{
	[SerializeField]
	private List<Toggle> listToggle;

	/// <summary>
	/// Gates ChangeStatus_OnClick: false until Start has set the toggles, and false again while
	/// UpdateStatus rewrites them.
	/// </summary>
	private bool isContentloaded = false;
	/// <summary>
	/// Index of the toggle and language currently selected; compared with each click's id.
	/// </summary>
	int curId;
	// Use this for initialization
	void Start ()
	{
		LoadContent ();
		isContentloaded = true;
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		base.Update ();
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Done_OnClick ();
		}

	}

	void LoadContent ()
	{
		int language = LocalizationManager.Instance.GetLanguage ();
		for (int i = 0; i < listToggle.Count; i++) {
			if (i == language) {
				listToggle [language].isOn = true;
                curId = language;
            } else {
				listToggle [i].isOn = false;
			}
		}
	}

	/// <summary>
	/// change after click 
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void ChangeStatus_OnClick (int id)
	{
		if (!isContentloaded)
			return;
		LanguageSetting setting = LanguageSetting.English;
		switch (id) {
		case 0:
			setting = LanguageSetting.English;
			break;
		case 1:
			setting = LanguageSetting.Vietnamese;
			break;
		case 2:
			setting = LanguageSetting.Russian;
			break;
		case 3:
			setting = LanguageSetting.Korean;
			break;
		case 4:
			setting = LanguageSetting.Japanese;
			break;
		case 5:
			setting = LanguageSetting.Spanish;
			break;
        case 6:
            setting = LanguageSetting.Portuguese;
            break;
        default:
			break;
		}
		// A click on the already selected toggle switches it back on, so one toggle always stays
		// on.
		if (id != curId) {
			curId = id;
			Debug.Log ("Set language: " + setting);
            UILocalization.Instance.SetLanguage ((LanguageSetting)curId);
			UILocalization.Instance.GetSceneUIText ();
			EventDispatcher.Instance.PostEvent (EventID.CHANGE_LANG, null);
			UpdateStatus ();
		} else {
			//reset to current
			listToggle [id].isOn = true;
		}
	}

	void UpdateStatus ()
	{
		// Setting isOn raises each toggle's value-changed event; with the flag cleared, any of
		// those events reaching ChangeStatus_OnClick returns at once.
		isContentloaded = false;
		int language = LocalizationManager.Instance.GetLanguage ();
		for (int i = 0; i < listToggle.Count; i++) {
			if (i == language) {
				listToggle [language].isOn = true;
			} else {
				listToggle [i].isOn = false;
			}
		}	
		isContentloaded = true;
	}

	public void Done_OnClick ()
	{
		LayerManager.instance.RemoveLayer<PopupSettingLaguage> (); 
	}
}
