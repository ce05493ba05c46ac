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
        throw new System.NotImplementedException();
    }
}
