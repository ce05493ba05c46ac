/*
 * Evolve data: serializable DroneEvolve rows stored in an array on a ScriptableObject asset, and a
 * plain wrapper whose constructor keeps a reference to one asset in a public field.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[System.Serializable]
public class DroneEvolve
{
	public int evolve;
	public int drone_part;
	public int max_upgrade_lv;
}

public class IventoryDroneEvolve : ScriptableObject
{
	public DroneEvolve[] listDroneEvolve;
}

public class DroneEvolveConfig
{
	public  IventoryDroneEvolve _inventoryDroneEvolve;

	public DroneEvolveConfig (IventoryDroneEvolve inventoryDroneEvolve)
	{
		_inventoryDroneEvolve = inventoryDroneEvolve;
	}
}

public class IventoryDroneEvolveCreate : MonoBehaviour
{
}
