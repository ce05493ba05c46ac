// Stand-in for Uni Bullet Hell's UbhLinearLockOnShot: a shot aimed at _TargetTransform.
using UnityEngine;

public class UbhLinearLockOnShot : UbhBaseShot
{
    public Transform _TargetTransform;

    protected override Vector3 Aim()
    {
        return _TargetTransform ? (_TargetTransform.position - transform.position).normalized : base.Aim();
    }
}
