using System;
using UnityEngine;

public class PopupVictory : MonoBehaviour
{
    public void ShowPopupVictory(bool status1, bool status2, bool status3, params int[] goldReward)
    {
        throw new NotImplementedException();
    }

    public void BackMenu_OnClick()
    {
        throw new NotImplementedException();
    }
}
