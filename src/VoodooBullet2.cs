/*
 * Attack1 sets a unit direction and a delay. Update counts the delay down, then moves the bullet 5
 * units a second each frame. The bullet goes back to Pooling, keyed by its object name, when it
 * leaves the screen or touches the Ship.
 */
using UnityEngine;

/// <summary>
/// Ice shot that waits its delay, then flies straight until it hits the ship or leaves the screen.
/// </summary>
public class VoodooBullet2 : MonoBehaviour
{
    protected float speed = 5f;
    protected Vector3 direction;
    private float delay;

    public Transform myTransform
    {
        get { return transform; }
    }

    public void Attack1(Vector3 direction, float delay)
    {
        this.direction = direction.normalized;
        this.delay = delay;
    }

    protected virtual void Update()
    {
        delay -= Time.deltaTime;
        if (delay > 0)
        {
            return;
        }
        Fly();
    }

    protected void Fly()
    {
        Vector3 pos = myTransform.position + direction * speed * Time.deltaTime;
        myTransform.position = pos;
        // The bounds are mirrored about the origin, with 1 unit of margin past MaxX and MaxY.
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
