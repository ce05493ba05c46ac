public static class VResources
{
    public static T Load<T>(string path) where T : UnityEngine.Object
    {
        throw new System.NotImplementedException();
    }
}
