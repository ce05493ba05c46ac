using System;
using UnityEngine;
using UnityEngine.UI;

public class ButtonPressed : MonoBehaviour
{
    public TAB_TYPE tabType;
    public bool notActive;

    public void SetEventButtonUp(Action<Button> action)
    {
        throw new NotImplementedException();
    }

    public void SetEventButtonDisable(Action<TAB_TYPE> action)
    {
        throw new NotImplementedException();
    }
}
