using System.Collections;
using UnityEngine;

/// <summary>
/// Drifts until its delay ends, then, when set to explode, hurts the ship inside it for the
/// duration and goes back to the pool.
/// </summary>
public class ToxicZone : MonoBehaviour
{
    private bool exploding;

    public Transform myTransform
    {
        get { return transform; }
    }

    public void StartFloating(Vector2 direction, int speed, bool explode, float delay, float duration)
    {
        StartCoroutine(Floating(direction, speed, explode, delay, duration));
    }

    private IEnumerator Floating(Vector2 direction, int speed, bool explode, float delay, float duration)
    {
        for (float time = 0; time < delay; time += Time.deltaTime)
        {
            myTransform.position += (Vector3)direction * speed * Time.deltaTime;
            yield return null;
        }
        exploding = explode;
        yield return new WaitForSeconds(duration);
        exploding = false;
        Pooling.Instance.ReturnObject(gameObject.name, gameObject);
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (exploding && collision.tag.Equals("Ship"))
        {
            // One hit per blast.
            exploding = false;
            collision.GetComponent<ShipController>().ShipGetHit();
        }
    }
}
