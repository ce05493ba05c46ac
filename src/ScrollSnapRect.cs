using System;
using UnityEngine;

public class ScrollSnapRect : MonoBehaviour
{
    public Action<int> CallBackSwipe;

    public void SetContent()
    {
        throw new NotImplementedException();
    }

    public void LerpToPage(int page)
    {
        throw new NotImplementedException();
    }
}
