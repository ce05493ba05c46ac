/*
 * Exposes the scene's InventoryItem reference through a static Instance set in Awake.
 */
using UnityEngine;

public class FindAll : MonoBehaviour
{
    public static FindAll Instance;
    public InventoryItem AllInventoryItem;

    void Awake()
    {
        Instance = this;
    }
}
