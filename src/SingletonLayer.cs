using UnityEngine;

/// <summary>
/// Base of the screens and popups that LayerManager makes; instance is the live one.
/// </summary>
public class SingletonLayer<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    public static T GetInstance()
    {
        if (instance == null)
        {
            instance = LayerManager.CreateLayer<T>();
        }
        return instance;
    }

    public virtual void Awake()
    {
        instance = this as T;
    }

    protected virtual void OnDisable()
    {
    }

    public virtual void Update()
    {
    }

    public void Show(LAYER_TYPE layerType)
    {
        LayerManager.instance.ShowLayer(gameObject, layerType);
    }
}
