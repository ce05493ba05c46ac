// Not a library type: runs a plug-in stand-in's callback on the next frame, since the real SDKs answer later, never inside the call.
using System;
using UnityEngine;

class NextFrame : MonoBehaviour
{
    Action action;

    public static void Run(Action action)
    {
        GameObject go = new GameObject("NextFrame");
        DontDestroyOnLoad(go);
        go.AddComponent<NextFrame>().action = action;
    }

    void Update()
    {
        Destroy(gameObject);
        action();
    }
}
