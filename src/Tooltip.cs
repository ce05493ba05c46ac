using System;
using UnityEngine;
using UnityEngine.UI;

public class Tooltip : MonoBehaviour
{
    public Text TextContent;

    public bool IsShowing()
    {
        throw new NotImplementedException();
    }

    public void SetContent(string content)
    {
        throw new NotImplementedException();
    }

    public void SetDelayHide(float delay)
    {
        throw new NotImplementedException();
    }

    public void SetHideSelf()
    {
        throw new NotImplementedException();
    }

    public void SetHideTouchOut()
    {
        throw new NotImplementedException();
    }

    public void Show(Vector3 position)
    {
        throw new NotImplementedException();
    }
}
