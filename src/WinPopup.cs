/*
 * Writes the given score as text into the singleton win popup, then opens it, with an overlay by
 * default.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinPopup : TordeFen.SingletonPopup<WinPopup> {

    public Text yourScore;
    public void Show(int yourScore, bool overlay = true)
    {
        this.yourScore.text = yourScore.ToString();
		Show(null,overlay);
    }
}
