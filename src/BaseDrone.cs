using System;
using UnityEngine;

public class BaseDrone : MonoBehaviour
{
    protected Transform motherShip;
    protected Transform gun;
    protected Vector3 offset;
    protected Action shootAction;
    protected ParticleSystem shootEffect;
    protected string bulletName;
    protected string droneExplodeName;
    protected bool limiting;
    protected bool shootable;
    protected float attackCoolDown;
    protected float attackSpeed;
    protected float bulletSpeed;
    protected float mainDamage;
    protected float secondaryDamage;
    protected float droneMaxSpeed;

    public Transform myTransform
    {
        get { throw new NotImplementedException(); }
    }

    public DRONE_NAME DroneName
    {
        get { throw new NotImplementedException(); }
    }

    protected virtual void Start()
    {
        throw new NotImplementedException();
    }

    protected virtual void FixedUpdate()
    {
        throw new NotImplementedException();
    }

    protected virtual void LateUpdate()
    {
        throw new NotImplementedException();
    }

    public virtual void SetupDrone(int evolve, int level)
    {
        throw new NotImplementedException();
    }

    public virtual void DroneDie()
    {
        throw new NotImplementedException();
    }

    public void SetMotherShip(Transform ship)
    {
        throw new NotImplementedException();
    }

    public void SetSide(bool left)
    {
        throw new NotImplementedException();
    }

    public void SpawnDrone()
    {
        throw new NotImplementedException();
    }

    public void SetDroneDamage(float multiplier)
    {
        throw new NotImplementedException();
    }

    public void SetDroneAttackSpeed(float multiplier)
    {
        throw new NotImplementedException();
    }

    public void SetMoving(bool moveable)
    {
        throw new NotImplementedException();
    }

    public void StartShoot()
    {
        throw new NotImplementedException();
    }

    public void StopShoot()
    {
        throw new NotImplementedException();
    }

    public void ToInfinityAndBeyond(float y, float speed)
    {
        throw new NotImplementedException();
    }
}
