using UnityEngine;

/// <summary>
/// Makes the popups of TordeFen.SingletonPopup from Resources/Popups/&lt;type name&gt;, kept under
/// this persistent object.
/// </summary>
public class PopupManagerAbi : MonoBehaviour
{
    public static PopupManagerAbi Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public T CheckInstancePopupPrebab<T>() where T : BasePopup
    {
        return Instantiate(Resources.Load<GameObject>("Popups/" + typeof(T).Name), transform).GetComponent<T>();
    }
}
