using System;
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    public static PopupManager Instance;

    public void ShowIndicator(bool show)
    {
        throw new NotImplementedException();
    }

    public void Show(string title, string message, PopupType type, string okText, string cancelText, Action<bool> callback)
    {
        throw new NotImplementedException();
    }
}
