using UnityEngine;

public class CorvusShuriken : MonoBehaviour
{
    public Transform myTransform
    {
        get { throw new System.NotImplementedException(); }
    }

    public void Setup(Vector2 dir, float speed, float damage, bool flying)
    {
        throw new System.NotImplementedException();
    }

    public void Shoot(ShipCorvus ship)
    {
        throw new System.NotImplementedException();
    }

    public void HitEnemy(BaseEnemy enemy)
    {
        throw new System.NotImplementedException();
    }
}
