using System;
using UnityEngine;

public class LayerManager : MonoBehaviour
{
    public static LayerManager instance;

    public static T CreateLayer<T>() where T : MonoBehaviour
    {
        throw new NotImplementedException();
    }

    public void RemoveLayer<T>() where T : MonoBehaviour
    {
        throw new NotImplementedException();
    }
}
