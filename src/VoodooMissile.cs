using UnityEngine;

public class VoodooMissile : MonoBehaviour
{
    public Transform myTransform
    {
        get { throw new System.NotImplementedException(); }
    }

    public void Shoot(Transform target, Vector3 direction)
    {
        throw new System.NotImplementedException();
    }
}
