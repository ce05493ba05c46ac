/*
 * Update prompt panel: Show opens it and stores an optional callback, CloseButton hides it and
 * runs that callback, and UpdateButton opens the store page for this app's identifier without
 * closing.
 */
using UnityEngine;
public class UpdateVersionController : MonoBehaviour
{
	private System.Action closeAction;
	[SerializeField]
	private AudioClip buttonClickSound;
	
	public void Show(System.Action closeAction = null) {
		gameObject.SetActive(true);
		this.closeAction = closeAction;
	}
	
	public void CloseButton()
	{
		SoundManager.Instance.PlaySound(buttonClickSound, 1f, 1f);
		gameObject.SetActive(false);
		if(closeAction != null) 
			closeAction(); 
	}

	public void UpdateButton()
	{
		SoundManager.Instance.PlaySound(buttonClickSound, 1f, 1f);
		Application.OpenURL("https://play.google.com/store/apps/details?id="+Application.identifier);
	}
}
