using System;
using UnityEngine;

public class EventDispatcher : MonoBehaviour
{
    public static EventDispatcher Instance;

    public void RegisterListener(EventID eventID, Action<object> callback)
    {
        throw new NotImplementedException();
    }

    public void RemoveListener(EventID eventID, Action<object> callback)
    {
        throw new NotImplementedException();
    }

    public void PostEvent(EventID eventID, object param = null)
    {
        throw new NotImplementedException();
    }
}
