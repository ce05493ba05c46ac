using System;
using UnityEngine;

public class SlowZone : MonoBehaviour
{
    public Action<object> ActShipCollision;
}
