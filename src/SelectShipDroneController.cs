using System;
using UnityEngine;
using UnityEngine.Events;

public class SelectShipDroneController : MonoBehaviour
{
    public void SetCallBackShipChoose(UnityAction action)
    {
        throw new NotImplementedException();
    }
}
