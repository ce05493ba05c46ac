/*
 * Sets the message text of the singleton loader popup and opens it, with an overlay by default.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loader : TordeFen.SingletonPopup<Loader> {

	public Text message;

	public void Show(string message, bool overlay = true)
	{
		this.message.text = message;
		base.Show(null,overlay);
	}
}
