/*
 * Drone data kept as a ScriptableObject array with lookup by DRONE_NAME; DroneUpgradeConfig holds
 * one such asset from its constructor and returns it unchanged.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[System.Serializable]
public class DroneInfo
{
	/// <summary>
	/// Hidden from the Inspector but still serialized.
	/// </summary>
	[HideInInspector]
	public int id;
	public DRONE_NAME drone_name;
	public Sprite imgDrone;
	public Sprite imgSlotDrone;
	public Sprite bgImgRarity;
	public ITEM_NAME drone_part;
	public int max_evolve;
	public SHIP_RARITY droneRatity;
}

public class InventoryDroneUpdate : ScriptableObject
{
	public DroneInfo[] listDroneInfo;

	public DroneInfo GetDroneInfo (DRONE_NAME droneName)
	{
		DroneInfo droneInfo = null;
		// Linear scan returns the first match, so duplicate names shadow later entries; returns
		// null when none match.
		for (int i = 0; i < listDroneInfo.Length; i++) {
			if (droneName == listDroneInfo [i].drone_name) {
				droneInfo = listDroneInfo [i];
				break;
			}
		}
		return droneInfo;
	}
}
public class DroneUpgradeConfig
{
	private InventoryDroneUpdate _inventoryDroneUpdate;
	public DroneUpgradeConfig (InventoryDroneUpdate inventoryDroneUpdate)
	{
		_inventoryDroneUpdate = inventoryDroneUpdate;
	}

	public InventoryDroneUpdate GetInventoryDroneUpdate ()
	{
		return _inventoryDroneUpdate;
	}
}

public class InventoryDroneUpdateCreate : MonoBehaviour
{
}
