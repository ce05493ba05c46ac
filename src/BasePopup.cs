using UnityEngine;

/// <summary>
/// A popup made by PopupManagerAbi; Show opens it, Hide closes it. Show's overlay (the dark
/// backdrop) is not used.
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
