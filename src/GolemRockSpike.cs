/*
 * Sets up a spike that, when spawned, moves linearly to a point at the bottom edge, aimed at the
 * player's ship or at a random point. Touching the ship calls ShipGetHit, and touching a bullet
 * calls HitEnemy(null) on it. SpikeOff retracts the spike to where it started and then hides it.
 */
using UnityEngine;
using DG.Tweening;

public class GolemRockSpike : Flare
{
    float minY, minX;

    float spikeLength = 4.9f;

    bool spikeOn;

    Vector3 spikePosition, startPoint;

    protected override void Awake()
    {
        base.Awake();
        minY = Static.MinY + 0.5f;
        minX = Static.MinX;        
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        base.OnTriggerEnter2D(collision);
        if (collision.tag.Equals("Ship"))
        {
            collision.GetComponent<ShipController>().ShipGetHit();
        }
        else if (collision.tag.Equals("Bullet"))
        {
            collision.GetComponent<Bullet>().HitEnemy(null);
        }        
    }

    public void SpawnSpike(int side, float moveDuration, bool targetOnPlayerShip)
    {
        // X is drawn from minX to 0, the left half, and side 1 later mirrors it to the right.
        spikePosition = new Vector3(Random.Range(minX, 0f), minY, Random.Range(0.1f, 0.8f));

        Vector3 targetPos = targetOnPlayerShip ? 
            GameController.Instance.ShipTransform.position : new Vector3(Random.Range(minX, 0f), 0f, spikePosition.z);

        if (side == 1)
        {
            spikePosition.x *= -1;

            // The ship's position is already a real world point, so only the random target is
            // mirrored.
            if (!targetOnPlayerShip)
            {
                targetPos.x *= -1;
            }
        }

        Vector3 dir = (targetPos - spikePosition).normalized;

        startPoint = Static.GetPointFromPoint(spikeLength, -dir, spikePosition);

        myTransform.position = startPoint;

        Static.LookAtDirection2DMinus90(myTransform, targetPos);

        gameObject.SetActive(true);

        myTransform.DOMove(spikePosition, moveDuration).SetEase(Ease.Linear);

        spikeOn = true;
    }

    public void SpikeOff()
    {
        if (!spikeOn)
            return;

        // Killing the rising tween first stops it from fighting the retract tween.
        myTransform.DOKill();

        // The spike returns to its start over 0.5 seconds and is deactivated only once the tween
        // completes.
        myTransform.DOMove(startPoint, 0.5f).OnComplete(() =>
        {            
            gameObject.SetActive(false);
        });
    }
}
