/*
 * An event hub that maps each EventID to one multicast callback taking a single object. Listeners
 * are combined with + and removed with -. PostEvent calls every listener for that ID in
 * registration order and does nothing when none remain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDispatcher : MonoBehaviour
{
    static EventDispatcher instance;

    Dictionary<EventID, Action<object>> listeners = new Dictionary<EventID, Action<object>>();

    // Made on first use when no scene has one.
    public static EventDispatcher Instance
    {
        get
        {
            if (instance == null)
            {
                // AddComponent runs Awake at once, which sets instance before the getter returns
                // it.
                new GameObject("EventDispatcher").AddComponent<EventDispatcher>();
            }
            return instance;
        }
    }

    void Awake()
    {
        // A second dispatcher destroys its own GameObject, so the first one stays in place.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
    }

    public void RegisterListener(EventID eventID, Action<object> callback)
    {
        Action<object> current;
        listeners.TryGetValue(eventID, out current);
        listeners[eventID] = current + callback;
    }

    public void RemoveListener(EventID eventID, Action<object> callback)
    {
        Action<object> current;
        if (listeners.TryGetValue(eventID, out current))
        {
            // Removing the last callback leaves a null entry, which PostEvent checks for.
            listeners[eventID] = current - callback;
        }
    }

    public void PostEvent(EventID eventID, object param = null)
    {
        Action<object> callbacks;
        if (listeners.TryGetValue(eventID, out callbacks) && callbacks != null)
        {
            callbacks(param);
        }
    }
}
