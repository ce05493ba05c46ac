using System;
using UnityEngine;

public class TutFocusController : MonoBehaviour
{
    public void ChangeTutorialStep()
    {
        throw new NotImplementedException();
    }
}
