/*
 * Holds a ShipInfo and a DroneI reference together, with no behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShipDroneItemSelect : MonoBehaviour {

    public ShipInfo shipInfo;
    public DroneI droneInfo;
}
