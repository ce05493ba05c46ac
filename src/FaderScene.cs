using System;
using UnityEngine;

public class FaderScene : MonoBehaviour
{
    public static FaderScene Instance;

    public void GotoScreen(SCREEN_NAME screen)
    {
        throw new NotImplementedException();
    }

    public void RestartScene()
    {
        throw new NotImplementedException();
    }
}
