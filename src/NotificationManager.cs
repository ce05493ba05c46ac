using UnityEngine;

/// <summary>
/// Reminds the player a day after the start; the reminder is taken back while the game runs.
/// </summary>
public class NotificationManager : MonoBehaviour
{
    public static NotificationManager Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void AddNotificationLocal()
    {
        UniLocalNotification.Register(86400, "Your squadron is waiting for you, pilot!");
    }

    public void RemoveNotifyLocal()
    {
        UniLocalNotification.CancelAll();
    }
}
