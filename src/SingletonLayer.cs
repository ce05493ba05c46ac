using System;
using UnityEngine;

public class SingletonLayer<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    public static T GetInstance()
    {
        throw new NotImplementedException();
    }

    public virtual void Awake()
    {
        throw new NotImplementedException();
    }

    protected virtual void OnDisable()
    {
        throw new NotImplementedException();
    }

    public virtual void Update()
    {
        throw new NotImplementedException();
    }

    public void Show(LAYER_TYPE layerType)
    {
        throw new NotImplementedException();
    }
}
