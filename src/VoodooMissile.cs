using UnityEngine;

/// <summary>
/// Missile that turns toward its target as it flies, until it hits the ship or leaves the screen.
/// </summary>
public class VoodooMissile : MonoBehaviour
{
    private float speed = 5f;
    private float turnRate = 2f;
    private Transform target;
    private Vector3 direction;

    public Transform myTransform
    {
        get { return transform; }
    }

    public void Shoot(Transform target, Vector3 direction)
    {
        this.target = target;
        this.direction = direction.normalized;
    }

    void Update()
    {
        if (target)
        {
            direction = Vector3.Lerp(direction, (target.position - myTransform.position).normalized, turnRate * Time.deltaTime).normalized;
        }
        Vector3 pos = myTransform.position + direction * speed * Time.deltaTime;
        myTransform.position = pos;
        if (Mathf.Abs(pos.x) > Static.MaxX + 1f || Mathf.Abs(pos.y) > Static.MaxY + 1f)
        {
            Pooling.Instance.ReturnObject(gameObject.name, gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Ship"))
        {
            collision.GetComponent<ShipController>().ShipGetHit();
            Pooling.Instance.ReturnObject(gameObject.name, gameObject);
        }
    }
}
