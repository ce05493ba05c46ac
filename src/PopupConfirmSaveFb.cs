/*
 * Popup that asks to bind the account through Facebook login. Closing hides it; binding starts the
 * login, and the callback hides the popup on either result, after showing a toast and posting
 * LOGIN_FB_SUCCESS on success.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupConfirmSaveFb : SingletonLayer<PopupConfirmSaveFb>
{
    public void CloseButton()
    {
        gameObject.SetActive(false);

        OutGameSound.Instance.PlaySoundClickButton();
    }

    public void BindButton()
    {
        FaceBookLogin_OnClick();

        OutGameSound.Instance.PlaySoundClickButton();
    }

    public void FaceBookLogin_OnClick()
    {
        FBManager.Instance.Login((result) =>
        {
            if (result)
            {
                CreateToastMessage.Instance.ShowMessage("Account successfully bound!", 3);
                EventDispatcher.Instance.PostEvent(EventID.LOGIN_FB_SUCCESS, null);
                gameObject.SetActive(false);
            }
            else
            {
                // On failure the popup just closes, with no message and no event.
                gameObject.SetActive(false);
            }
        });
    }
}
