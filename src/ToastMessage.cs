using UnityEngine;

/// <summary>
/// The phone's own toast; here the message goes to the log.
/// </summary>
public class ToastMessage : MonoBehaviour
{
    public static ToastMessage Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void showToastOnUiThread(string message)
    {
        Debug.Log("Toast: " + message);
    }
}
