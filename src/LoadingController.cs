using System;
using UnityEngine;

public class LoadingController : MonoBehaviour
{
    public void StartRunAniloading()
    {
        throw new NotImplementedException();
    }

    public void StartLoadingScreen(SCREEN_NAME screen)
    {
        throw new NotImplementedException();
    }
}
