using UnityEngine;

/// <summary>
/// The phone's local notifications; here they are written to the log.
/// </summary>
public static class UniLocalNotification
{
    public static void Initialize()
    {
    }

    public static void Register(int delaySeconds, string message)
    {
        Debug.Log("Local notification in " + delaySeconds + " s: " + message);
    }

    public static void CancelAll()
    {
    }
}
