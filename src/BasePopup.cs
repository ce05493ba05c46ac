using System;
using UnityEngine;

public class BasePopup : MonoBehaviour
{
    public virtual void Awake()
    {
        throw new NotImplementedException();
    }

    public void Show(object data = null, bool overlay = true)
    {
        throw new NotImplementedException();
    }

    public void Hide()
    {
        throw new NotImplementedException();
    }
}
