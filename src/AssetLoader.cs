using UnityEngine;

/// <summary>
/// Loads what the start waits for, the config tables (UIConfig.Init, which UIPlayerInfor.Init
/// needs); isLoaded tells StartingScene it is done.
/// </summary>
public class AssetLoader : MonoBehaviour
{
    public static AssetLoader Instance;
    public bool isLoaded;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        UIConfig.Instance.Init();
        isLoaded = true;
    }
}
