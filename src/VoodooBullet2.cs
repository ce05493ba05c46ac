using UnityEngine;

public class VoodooBullet2 : MonoBehaviour
{
    public Transform myTransform
    {
        get { throw new System.NotImplementedException(); }
    }

    public void Attack1(Vector3 direction, float delay)
    {
        throw new System.NotImplementedException();
    }
}
