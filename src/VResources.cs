/// <summary>
/// Forwards to Unity's Resources.Load, which returns null when no T is at the path.
/// </summary>
public static class VResources
{
    public static T Load<T>(string path) where T : UnityEngine.Object
    {
        return UnityEngine.Resources.Load<T>(path);
    }
}
