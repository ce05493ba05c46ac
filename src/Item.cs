using UnityEngine;

/// <summary>
/// Dropped power-up: drifts down the screen and takes effect when it touches the ship, then goes
/// back to the pool.
/// </summary>
public class Item : MonoBehaviour
{
    protected Transform myTransform;
    protected ShipController shipController;
    [SerializeField]
    private float fallSpeed = 1.5f;

    protected virtual void Start()
    {
        myTransform = transform;
        shipController = GameController.Instance.PlayerShip;
    }

    void FixedUpdate()
    {
        myTransform.position += Vector3.down * fallSpeed * Time.fixedDeltaTime;
        if (myTransform.position.y < Static.MinY - 1f)
        {
            Pooling.Instance.ReturnObject(gameObject.name, gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Ship"))
        {
            ItemEffect();
        }
    }

    protected virtual void ItemEffect()
    {
        Pooling.Instance.ReturnObject(gameObject.name, gameObject);
    }
}
