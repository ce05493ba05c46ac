/*
 * Lets any MonoBehaviour register or post events through the shared dispatcher, which is created
 * on first use.
 */
using System;
using UnityEngine;

public static class EventDispatcherExtension
{
    public static void RegisterListener(this MonoBehaviour listener, EventID eventID, Action<object> callback)
    {
        EventDispatcher.Instance.RegisterListener(eventID, callback);
    }

    public static void PostEvent(this MonoBehaviour sender, EventID eventID, object param = null)
    {
        EventDispatcher.Instance.PostEvent(eventID, param);
    }
}
