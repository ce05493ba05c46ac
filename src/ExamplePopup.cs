using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Do not inherit your popup from BasePopup, use SingletonPopup
/// </summary>
public class ExamplePopup : TordeFen.SingletonPopup<ExamplePopup>
{
	// Add any variables here
	public Text content;

	/// <summary>
	/// The text is set before showing, so the popup opens with it.
	/// </summary>
	public void Show(string content)
	{
		this.content.text = content;
		Show();
	}
}
