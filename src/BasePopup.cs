using UnityEngine;

/// <summary>
/// A popup made by PopupManagerAbi; Show opens it, Hide closes it. Nothing is drawn, so overlay
/// (the dark backdrop) changes nothing here.
/// </summary>
public class BasePopup : MonoBehaviour
{
    public virtual void Awake()
    {
    }

    public void Show(object data = null, bool overlay = true)
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
