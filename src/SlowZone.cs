using System;
using UnityEngine;

/// <summary>
/// Tells its owner true when the ship enters and false when it leaves.
/// </summary>
public class SlowZone : MonoBehaviour
{
    public Action<object> ActShipCollision;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Ship"))
        {
            ActShipCollision(true);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Ship"))
        {
            ActShipCollision(false);
        }
    }
}
