/// <summary>
/// What one play used: ship and lives, drones, boosters and revives.
/// </summary>
public class AnalIngame
{
    public int booster_gunupgrade;
    public int booster_shield;
    public int booster_overload;
    public int life;
    public int shipId;
    public DRONE_NAME drone1;
    public DRONE_NAME drone2;
    public int reviveAds;
    public int reviveGem;

    /// <summary>
    /// Records the ship chosen for the play and the number of lives it starts with.
    /// </summary>
    public void UseShip(int life, int shipId)
    {
        this.life = life;
        this.shipId = shipId;
    }

    public void UseDrone(DRONE_NAME drone1, DRONE_NAME drone2)
    {
        this.drone1 = drone1;
        this.drone2 = drone2;
    }

    /// <summary>
    /// Each call is one revive. An ad revive adds one to reviveAds, and the crystal cost is added
    /// to reviveGem for either kind, so passing 0 adds nothing.
    /// </summary>
    public void Revive(bool isAds, bool isFree, int crystal)
    {
        if (isAds)
        {
            reviveAds++;
        }
        reviveGem += crystal;
    }
}
