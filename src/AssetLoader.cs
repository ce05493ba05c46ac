using UnityEngine;

public class AssetLoader : MonoBehaviour
{
    public static AssetLoader Instance;
    public bool isLoaded;
}
