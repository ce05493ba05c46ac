using UnityEngine;

/// <summary>
/// Pooled bullet that flies straight along its direction, back to the pool when it hits or leaves
/// the screen.
/// </summary>
public class Bullet : MonoBehaviour
{
    public float damage;
    public bool inPool;
    protected Vector3 direction;
    [SerializeField]
    protected string bullletExplodeName = "BulletExplode";
    protected float moveSpeed;
    private bool floating;
    private float floatSpeed;

    public Transform myTransform
    {
        get { return transform; }
    }

    protected virtual void FixedUpdate()
    {
        Vector3 tempPos = myTransform.position;
        tempPos += direction * moveSpeed * Time.fixedDeltaTime;
        // A floating bullet also drifts down with the wave it was shot from.
        if (floating)
        {
            tempPos += Vector3.down * floatSpeed * Time.fixedDeltaTime;
        }
        myTransform.position = tempPos;
    }

    void LateUpdate()
    {
        if (Mathf.Abs(myTransform.position.x) > Static.MaxX + 1f || Mathf.Abs(myTransform.position.y) > Static.MaxY + 1f)
        {
            Pooling.Instance.ReturnBullet(this, 0);
        }
    }

    public virtual void Setup(Vector2 dir, float speed)
    {
        direction = dir;
        moveSpeed = speed;
        floating = false;
    }

    public virtual void Setup(Vector2 dir, float speed, float damage, params object[] args)
    {
        Setup(dir, speed);
        this.damage = damage;
    }

    public virtual void HitEnemy(BaseEnemy enemy = null)
    {
        Pooling.Instance.ReturnBulletExplode(Pooling.Instance.SpawnBulletExplode(bullletExplodeName, myTransform.position), 1);
        Pooling.Instance.ReturnBullet(this, 0);
    }

    public void Floating(bool floating, float speed)
    {
        this.floating = floating;
        floatSpeed = speed;
    }
}
