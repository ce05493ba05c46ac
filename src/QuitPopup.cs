using UnityEngine;
using DG.Tweening;
/// <summary>
/// Quit popup is a popup that confirms the player wants to leave the game.
/// </summary>
public class QuitPopup : SingletonLayer<QuitPopup>
{
    /// <summary>
    /// Unity maps the Android back button to KeyCode.Escape, so back dismisses the popup like "No".
    /// </summary>
    public override void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            No();
        }
    }
    /// <summary>
    /// Dismiss the popup when the player press "No"
    /// </summary>
    public void No()
    {
        LayerManager.instance.RemoveLayer<QuitPopup>();
    }

    /// <summary>
    /// Close the game when the player press "Yes"
    /// </summary>
    public void Yes()
    {
        // Application.Quit is ignored in the editor.
        Application.Quit();
    }
}
