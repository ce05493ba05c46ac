using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float damage;
    public bool inPool;
    protected Vector3 direction;
    protected string bullletExplodeName;

    public Transform myTransform
    {
        get { throw new System.NotImplementedException(); }
    }

    protected virtual void FixedUpdate()
    {
        throw new System.NotImplementedException();
    }

    public virtual void Setup(Vector2 dir, float speed)
    {
        throw new System.NotImplementedException();
    }

    public virtual void Setup(Vector2 dir, float speed, float damage, params object[] args)
    {
        throw new System.NotImplementedException();
    }

    public virtual void HitEnemy(BaseEnemy enemy = null)
    {
        throw new System.NotImplementedException();
    }

    public void Floating(bool floating, float speed)
    {
        throw new System.NotImplementedException();
    }
}
