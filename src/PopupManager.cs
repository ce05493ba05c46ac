using System;
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    public static PopupManager Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowIndicator(bool show)
    {
        if (show)
        {
            Loader.Instance.Show(string.Empty);
        }
        else
        {
            Loader.Instance.Hide();
        }
    }

    /// <summary>
    /// Confirm asks yes or no (callback true or false); Inform only says OK (callback true). The
    /// popups have no button labels to set, so okText and cancelText are not shown.
    /// </summary>
    public void Show(string title, string message, PopupType type, string okText, string cancelText, Action<bool> callback)
    {
        if (type == PopupType.Confirm)
        {
            QuestionPopup.Instance.Show(title, message, true, callback);
        }
        else
        {
            ConfirmPopup.Instance.Show(title, message, true, () => callback(true));
        }
    }
}
