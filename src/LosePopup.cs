/*
 * Writes the given score as text into the singleton lose popup, then opens it, with an overlay by
 * default.
 */
using UnityEngine;
using UnityEngine.UI;

public class LosePopup : TordeFen.SingletonPopup<LosePopup> {
    

    public Text yourScore;
    public void Show(int yourScore, bool overlay = true)
    {
        this.yourScore.text = yourScore.ToString();
		Show(null,overlay);
    }
}
