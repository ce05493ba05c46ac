/*
 * Fills the title and message of a singleton popup, keeps an optional callback, and on OK runs
 * that callback before hiding the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmPopup : TordeFen.SingletonPopup<ConfirmPopup>
{
	public Text title;
	public Text message;

	private System.Action OnOKClickCallback;

	public void Show(string title, string message, bool overlay = true, System.Action OnOKClickCallback = null)
	{
		// A null callback replaces any callback kept from an earlier Show, so OK then only hides
		// the popup.
		this.OnOKClickCallback = OnOKClickCallback;

		this.title.text = title;
		this.message.text = message;
		Show(null, overlay);
	}
	
	public void OnOKClick()
	{
		if(OnOKClickCallback != null)
		{
			OnOKClickCallback();
		}
		Hide();
	}
}
