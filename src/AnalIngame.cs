using System;

public class AnalIngame
{
    public int booster_gunupgrade;
    public int booster_shield;
    public int booster_overload;

    public void UseShip(int life, int shipId)
    {
        throw new NotImplementedException();
    }

    public void UseDrone(DRONE_NAME drone1, DRONE_NAME drone2)
    {
        throw new NotImplementedException();
    }

    public void Revive(bool isAds, bool isFree, int crystal)
    {
        throw new NotImplementedException();
    }
}
