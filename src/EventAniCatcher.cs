using System;
using UnityEngine;

/// <summary>
/// Sits on the model; its animation events call DoAction1.
/// </summary>
public class EventAniCatcher : MonoBehaviour
{
    public Action CallBackDoAction1;

    public void DoAction1()
    {
        if (CallBackDoAction1 != null)
        {
            CallBackDoAction1();
        }
    }
}
