using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The phone's local notifications; here they are kept in a list and written to the log.
/// </summary>
public static class UniLocalNotification
{
    static readonly List<string> pending = new List<string>();

    public static void Initialize()
    {
        pending.Clear();
    }

    public static void Register(int delaySeconds, string message)
    {
        pending.Add(message);
        Debug.Log("Local notification in " + delaySeconds + " s: " + message);
    }

    public static void CancelAll()
    {
        pending.Clear();
    }
}
