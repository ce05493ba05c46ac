/*
 * Holds a player's list of ships and list of drones, both empty at start.
 */
using System.Collections.Generic;

public class PlayerShip
{
    public List<ShipInfo> ships = new List<ShipInfo>();
    public List<DroneI> drones = new List<DroneI>();
}
