// Stand-in for Unity's UnityEditor.AssetDatabase: CreateAsset writes the asset as JSON into the data folder.
using System.IO;
using UnityEngine;

namespace UnityEditor
{
    public static class AssetDatabase
    {
        public static void CreateAsset(Object asset, string path)
        {
            string file = Path.Combine(Application.persistentDataPath, Path.GetFileNameWithoutExtension(path) + ".json");
            File.WriteAllText(file, JsonUtility.ToJson(asset, true));
            Debug.Log("AssetDatabase.CreateAsset: " + path + " -> " + file);
        }

        public static void SaveAssets() { }
        public static void Refresh() { }
    }
}
