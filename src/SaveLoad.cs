public static class SaveLoad
{
    public static string LoadJSON(string folder, string fileName)
    {
        throw new System.NotImplementedException();
    }

    public static string LoadText(string folder, string fileName)
    {
        throw new System.NotImplementedException();
    }

    public static void SaveText(string folder, string fileName, string text)
    {
        throw new System.NotImplementedException();
    }
}
