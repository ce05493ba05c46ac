/*
 * Sets the title and message of the singleton info popup, then opens it with the given overlay
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPopup : TordeFen.SingletonPopup<InfoPopup>
{
	public Text title;
	public Text message;

	public void Show(string title, string message, bool overlay = true)
	{
		this.title.text = title;
		this.message.text = message;
		Show(null,overlay);
	}
}
