using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the screen layers side by side under this object. A layer is made once from its prefab,
/// Resources/Layers/&lt;type name&gt;, and kept until RemoveLayer; the layers that the code looks
/// up by name get the name of the game's own prefab.
/// </summary>
public class LayerManager : MonoBehaviour
{
    public static LayerManager instance;
    static readonly Dictionary<Type, string> prefabNames = new Dictionary<Type, string>
    {
        { typeof(UISettingController), "Tab_Setting" },
        { typeof(PopupAnnounce), "PopupAnnouncement" },
        { typeof(PopupOpen5Box), "PopupOpen5Boxes" },
        { typeof(QuitPopup), "PopupQuitConfirm" }
    };
    GameObject belowNavigator;

    void Awake()
    {
        instance = this;
    }

    public static T CreateLayer<T>() where T : MonoBehaviour
    {
        if (instance == null)
        {
            new GameObject("LayerManager").AddComponent<LayerManager>();
        }
        T layer = instance.GetComponentInChildren<T>(true);
        if (layer == null)
        {
            layer = Instantiate(Resources.Load<GameObject>("Layers/" + typeof(T).Name), instance.transform).GetComponent<T>();
            string name;
            if (prefabNames.TryGetValue(typeof(T), out name))
            {
                layer.name = name + "(Clone)";
            }
        }
        return layer;
    }

    /// <summary>
    /// The layer below the navigator (a tab's screen) replaces the one shown there before; the
    /// others (popups) stack.
    /// </summary>
    public void ShowLayer(GameObject layer, LAYER_TYPE layerType)
    {
        if (layerType == LAYER_TYPE.BELOW_NAVIGATOR)
        {
            if (belowNavigator != null && belowNavigator != layer)
            {
                Destroy(belowNavigator);
            }
            belowNavigator = layer;
        }
        layer.SetActive(true);
    }

    public void RemoveLayer<T>() where T : MonoBehaviour
    {
        T layer = GetComponentInChildren<T>(true);
        if (layer != null)
        {
            layer.transform.SetParent(null);
            Destroy(layer.gameObject);
        }
    }
}
