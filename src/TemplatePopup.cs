using UnityEngine;
using UnityEngine.UI;
using TordeFen;

/// <summary>
/// Do not inherit your popup from BasePopup, use SingletonPopup
/// </summary>
public class TemplatePopup : SingletonPopup<TemplatePopup>
{
	// Add any variables here

	/// <summary>
	/// Use this method to add delegations or send messages or inject any variables you need to this popup.
	/// </summary>
	public void Show(object anyType1, object anyType2, object anyTypeN, bool overlay = true)
	{
		// None of the three object parameters is read; only overlay is forwarded. A copy of this
		// template must use them before this call.
		Show(null,overlay);
	}

	// That is really it. Now, if you want to display it from another place - call it like this
	// TemplatePopup.Instance.Show
	// For more examples look at the WinPopup and LosePopup ;)
}
