/*
 * Keeps the scene's full set of drones, chooses two of them as the active left and right drones,
 * and forwards each command to the drones. InitDroneController must run first. It allocates the
 * two-slot currentDrones array that SpawnDrone, ToInfinityAndBeyond and SwitchDrone index into,
 * deactivates every drone matching neither chosen name, and spawns them all. Slot 0 is the left
 * side and slot 1 the right. SwitchDrone keeps that mapping when a drone is swapped in or moved
 * between sides. Most other methods loop over the whole serialized array, including the inactive
 * drones.
 */
using UnityEngine;

public class DroneController : MonoBehaviour
{
    /// <summary>
    /// Every drone the controller can manage; the loops below run over all of them, not just the
    /// two active ones.
    /// </summary>
    [SerializeField]
    private BaseDrone[] drones;

    /// <summary>
    /// Two slots, index 0 for left and 1 for right; a slot stays null when no drone in the array
    /// matches the requested name.
    /// </summary>
    private BaseDrone[] currentDrones;

    public BaseDrone[] CurrentDrones { get => currentDrones; }

    public void InitDroneController(Transform motherShip, DRONE_NAME leftDroneName, DRONE_NAME rightDroneName)
    {
        // A fresh array is made on each call, so earlier choices are dropped. If both names are
        // equal, the else-if means only slot 0 is filled.
        currentDrones = new BaseDrone[2];
        for (int i = 0; i < drones.Length; i++)
        {
            drones[i].SetMotherShip(motherShip);
            if (drones[i].DroneName.Equals(leftDroneName))
            {
                currentDrones[0] = drones[i];
                currentDrones[0].SetSide(true);
            }
            else if (drones[i].DroneName.Equals(rightDroneName))
            {
                currentDrones[1] = drones[i];
                currentDrones[1].SetSide(false);
            }
            else
            {
                drones[i].gameObject.SetActive(false);
            }
            // Spawned even when it was deactivated just above.
            drones[i].SpawnDrone();
        }
    }

    public void ChangeMotherShip(Transform motherShip)
    {
        for (int i = 0; i < drones.Length; i++)
        {
            drones[i].SetMotherShip(motherShip);
        }
    }

    public void SetupDrone(int evolve, int level)
    {
        for (int i = 0; i < drones.Length; i++)
        {
            drones[i].SetupDrone(evolve, level);
        }
    }
    
    /// <summary>
    /// Reads each drone's saved evolve (0-based, while drones count evolves from 1) and level; a drone
    /// with no saved record falls back to evolve 1, level 1.
    /// </summary>
    public void SetupDrone()
    {
        for (int i = 0; i < drones.Length; i++)
        {
            DroneI drone = GameData.Instance.dataKeeper.GetDroneI(drones[i].DroneName);
            if (drone != null)
            {
                drones[i].SetupDrone(drone.evolve + 1, drone.level);
            }
            else
            {
                drones[i].SetupDrone(1, 1);
            }
        }
    }

    public void SetDroneDamage(float multiplier)
    {
        for (int i = 0; i < drones.Length; i++)
        {
            drones[i].SetDroneDamage(multiplier);
        }
    }

    public void SetDroneAS(float multiplier)
    {
        for (int i = 0; i < drones.Length; i++)
        {
            drones[i].SetDroneAttackSpeed(multiplier);
        }
    }

    public void MoveDrone(bool moveable)
    {
        for (int i = 0; i < drones.Length; i++)
        {
            drones[i].SetMoving(moveable);
        }
    }

    public void SpawnDrone()
    {
        for (int i = 0; i < drones.Length; i++)
        {
            drones[i].SpawnDrone();
        }
        // Spawning every drone does not reactivate the two chosen ones, so they are turned back on
        // here; a slot still null is skipped.
        if (currentDrones[0] != null)
        {
            currentDrones[0].gameObject.SetActive(true);
        }
        if (currentDrones[1] != null)
        {
            currentDrones[1].gameObject.SetActive(true);
        }
    }

    public void SetShooting(bool shooting)
    {
        for (int i = 0; i < drones.Length; i++)
        {
            if (shooting)
                drones[i].StartShoot();
            else
                drones[i].StopShoot();
        }
    }

    public void DroneDie()
    {
        for (int i = 0; i < drones.Length; i++)
        {
            drones[i].DroneDie();
        }
    }

    public void ToInfinityAndBeyond(float y, float speed)
    {
        if (currentDrones[0] != null)
        {
            currentDrones[0].ToInfinityAndBeyond(y, speed);
        }
        if (currentDrones[1] != null)
        {
            currentDrones[1].ToInfinityAndBeyond(y, speed);
        }
    }

    public void SwitchDrone(DRONE_NAME droneName, int side)
    {
        // Nothing happens when the requested drone already holds this side. side must be 0 or 1,
        // since 1 - side addresses the other slot.
        if (currentDrones[side] == null || !droneName.Equals(currentDrones[side].DroneName))
        {
            for (int i = 0; i < drones.Length; i++)
            {

                if (drones[i].DroneName.Equals(droneName))
                {
                    if (currentDrones[1 - side] == drones[i])
                    {
                        // Taken from the other side, the drone leaves it this side's drone: both
                        // fly over to their new places.
                        currentDrones[1 - side] = currentDrones[side];
                        currentDrones[side] = null;
                        if (currentDrones[1 - side] != null)
                        {
                            // SetSide takes true for left; the drone now in slot 1 - side gets
                            // side != 0, which is true exactly when it lands in slot 0.
                            currentDrones[1 - side].SetSide(side != 0);
                        }
                    }
                    // The outgoing drone hands its position to the incoming one before being
                    // hidden, so the replacement appears where it stood.
                    if (currentDrones[side] != null)
                    {
                        drones[i].myTransform.position = currentDrones[side].myTransform.position;
                        currentDrones[side].gameObject.SetActive(false);
                    }
                    drones[i].gameObject.SetActive(true);
                    currentDrones[side] = drones[i];
                    // Example: side 1 gives SetSide(false), marking the incoming drone as the
                    // right one.
                    currentDrones[side].SetSide(side == 0);
                }
            }
        }
    }
}
