using System;
using UnityEngine;

public class EventAniCatcher : MonoBehaviour
{
    public Action CallBackDoAction1;
}
