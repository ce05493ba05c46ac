/*
 * Shows a singleton yes/no popup with a title and message; Yes passes true and No passes false to
 * the callback given to Show, then the popup hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestionPopup : TordeFen.SingletonPopup<QuestionPopup>
{
	public Text title;
	public Text message;

	private System.Action<bool> OnButtonClickCallback;
	public void Show(string title, string message, bool overlay = true, System.Action<bool> OnButtonClickCallback = null)
	{
		// Each Show replaces the stored callback; a null callback makes both buttons only hide the
		// popup.
		this.OnButtonClickCallback = OnButtonClickCallback;

		this.title.text = title;
		this.message.text = message;
		Show(null,overlay);
	}
	
	public void OnYesClick()
	{
		if(OnButtonClickCallback != null)
		{
			OnButtonClickCallback(true);
		}
		Hide();
	}
	
	public void OnNoClick()
	{
		if(OnButtonClickCallback != null)
		{
			OnButtonClickCallback(false);
		}
		Hide();
	}
}
