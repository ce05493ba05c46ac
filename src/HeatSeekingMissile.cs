using UnityEngine;

public class HeatSeekingMissile : MonoBehaviour
{
    public Transform myTransform
    {
        get { throw new System.NotImplementedException(); }
    }

    public void SetDamage(int shipLevel, float multiplier)
    {
        throw new System.NotImplementedException();
    }

    public void SetSpeed(float speed)
    {
        throw new System.NotImplementedException();
    }

    public void SetRotateSpeed(float rotateSpeed)
    {
        throw new System.NotImplementedException();
    }

    public void Shoot(Transform target, Vector2 direction, bool doSplashDamage = false)
    {
        throw new System.NotImplementedException();
    }
}
