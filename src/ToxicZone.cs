using UnityEngine;

public class ToxicZone : MonoBehaviour
{
    public Transform myTransform
    {
        get { throw new System.NotImplementedException(); }
    }

    public void StartFloating(Vector2 direction, int speed, bool explode, float delay, float duration)
    {
        throw new System.NotImplementedException();
    }
}
