using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class MakeInventoryItem :MonoBehaviour {

#if UNITY_EDITOR
    public static void CreateMyAsset()
    {
        var mInventoryItem = FindAll.Instance.AllInventoryItem;
        
        string path = "Assets/ScriptableObject/InventoryItem.asset";
        AssetDatabase.CreateAsset(mInventoryItem, path);
        AssetDatabase.SaveAssets();
        AssetDatabase.Refresh();
    }
#endif
}
