using System;
using UnityEngine;

public class LaserBeam : MonoBehaviour
{
    public Transform myTransform
    {
        get { throw new NotImplementedException(); }
    }

    public void ShootAtTarget(Transform target, float damage, float time)
    {
        throw new NotImplementedException();
    }

    public void ShootLaser(int damage, int duration, bool follow, float delay, Action onStart, Action onEnd)
    {
        throw new NotImplementedException();
    }

    public void CancelLaser()
    {
        throw new NotImplementedException();
    }
}
