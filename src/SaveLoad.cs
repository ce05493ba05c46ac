/*
 * Reads bundled text assets, and reads or writes plain files under a given folder.
 */
using System.IO;
using UnityEngine;

public static class SaveLoad
{
    // A text asset under Resources, e.g. ("/SaveData/", "01.txt") reads Resources/SaveData/01.
    public static string LoadJSON(string folder, string fileName)
    {
        TextAsset asset = Resources.Load<TextAsset>(folder.Trim('/') + "/" + System.IO.Path.GetFileNameWithoutExtension(fileName));
        return asset == null ? string.Empty : asset.text;
    }

    public static string LoadText(string folder, string fileName)
    {
        // Folder and file name are joined as they are, so the folder must end with a slash, as
        // Static's save paths do; a missing file reads as an empty string.
        return File.Exists(folder + fileName) ? File.ReadAllText(folder + fileName) : string.Empty;
    }

    public static void SaveText(string folder, string fileName, string text)
    {
        // Overwrites the whole file; File.WriteAllText throws if the folder does not exist.
        File.WriteAllText(folder + fileName, text);
    }
}
