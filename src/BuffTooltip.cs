using System;
using UnityEngine;

public class BuffTooltip : MonoBehaviour
{
    public void SetDelegateEvent(Action<int> show, Action<int> hide, int id = 0)
    {
        throw new NotImplementedException();
    }

    public void RemoveDelegate()
    {
        throw new NotImplementedException();
    }
}
