using UnityEngine;

public class InventoryLevel : ScriptableObject
{
}
