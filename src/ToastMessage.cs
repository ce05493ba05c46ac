using System;
using UnityEngine;

public class ToastMessage : MonoBehaviour
{
    public static ToastMessage Instance;

    public void showToastOnUiThread(string message)
    {
        throw new NotImplementedException();
    }
}
