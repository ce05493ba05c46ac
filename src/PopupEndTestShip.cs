/*
 * Test-ship end popup: Quit and Replay stop all audio, play a button sound and go to the home or
 * test-ship screen.
 */
using UnityEngine;

public class PopupEndTestShip : MonoBehaviour
{
	/// <summary>
	/// Set by the first Quit or Replay and cleared on enable, so repeated taps cause only one
	/// screen change.
	/// </summary>
	private bool buttonClicked;

	void OnEnable()
	{
		buttonClicked = false;
	}

    public void Quit()
    {
		if (!buttonClicked)
		{
			SoundManager.Instance.StopAllSoundAndMusic();
			InGameSound.Instance.ButtonMainMenu();

		    if (UIPlayerInfor.Instance.CurrentTestDrone.Equals(DRONE_NAME.Empty))
		    {
		        UIPlayerInfor.Instance.curTab = TAB_TYPE.TAB_UPGRADE;
		    }
		    else
		    {
		        UIPlayerInfor.Instance.curTab = TAB_TYPE.TAB_UPGRADE;
		    }

            FaderScene.Instance.GotoScreen(SCREEN_NAME.HOME);

            buttonClicked = true;
        }
    }

    public void Replay()
    {
        if (!buttonClicked)
        {
			SoundManager.Instance.StopAllSoundAndMusic();
            InGameSound.Instance.ButtonReplay();
            FaderScene.Instance.GotoScreen(SCREEN_NAME.TESTSHIP);
            buttonClicked = true;
        }
    }
}
