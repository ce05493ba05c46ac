using System;
using UnityEngine;

public class NotificationManager : MonoBehaviour
{
    public static NotificationManager Instance;

    public void AddNotificationLocal()
    {
        throw new NotImplementedException();
    }

    public void RemoveNotifyLocal()
    {
        throw new NotImplementedException();
    }
}
