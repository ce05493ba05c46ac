/// <summary>
/// A drone the player owns. The named constructor starts it at level 1 and evolve 0, with power
/// taken from Formula.
/// </summary>
public class DroneI
{
    public DRONE_NAME droneName;
    public int level;
    public int evolve;
    public int power;

    public DroneI()
    {
    }

    public DroneI(DRONE_NAME droneName)
    {
        this.droneName = droneName;
        this.level = 1;
        this.evolve = 0;
        this.power = (int)Formula.GetDronePower(level, evolve, GameData.Instance.drones[droneName].rarityMod);
    }
}
