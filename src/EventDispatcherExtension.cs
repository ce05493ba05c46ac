using System;
using UnityEngine;

public static class EventDispatcherExtension
{
    public static void RegisterListener(this MonoBehaviour listener, EventID eventID, Action<object> callback)
    {
        throw new NotImplementedException();
    }

    public static void PostEvent(this MonoBehaviour sender, EventID eventID, object param = null)
    {
        throw new NotImplementedException();
    }
}
