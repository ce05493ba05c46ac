using UnityEngine;

public class FizardMissile : Bullet
{
    public void SetRotateSpeed(float rotateSpeed)
    {
        throw new System.NotImplementedException();
    }

    public void SetPiercing(int piercing)
    {
        throw new System.NotImplementedException();
    }

    public void Shoot(Transform target, Vector3 direction, float delay, bool followShip)
    {
        throw new System.NotImplementedException();
    }
}
