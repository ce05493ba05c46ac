/*
 * Moves a pooled ice shard along a scatter direction with decaying speed, lets it deal one hit,
 * and fades it out before returning it to the pool. Setup starts the motion and the Disappear
 * coroutine. The trigger handler can end that lifetime early through FlareExplode. The collider
 * stays off for the first 0.1 s after Setup.
 */
using UnityEngine;
using System.Collections;

public class CryoIceFragment : Flare
{
    bool hitable;
    float minSpeed = 0.3f;
    float speed = 10f;
    float duration = 3f;
    Vector2 scatterDirection = Vector2.zero;
    /// <summary>
    /// Turned off so a recycled shard can't collide until Disappear re-enables it.
    /// </summary>
    private void OnEnable()
    {
        boxCollider.enabled = false;
    }
    protected override void FixedUpdate()
    {
        Vector2 newPosition = myTransform.position;
        newPosition += scatterDirection * speed * Time.fixedDeltaTime;
        myTransform.position = newPosition;

        // Decays by 4% per fixed step: from 5 it takes about 69 steps to drop to or below 0.3,
        // then it holds there.
        if (speed > minSpeed)
        {
            speed *= 0.96f;
        }
    }
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (hitable)
        {
            // Cleared before handling so only the first contact counts.
            hitable = false;
            if (collision.tag.Equals("Bullet"))
            {
                Bullet bullet = collision.GetComponent<Bullet>();
                if (bullet != null)
                {
                    bullet.HitEnemy();
                }
            }
            else if (collision.tag.Equals("Enemy"))
            {
                BaseEnemy enemy = collision.GetComponent<BaseEnemy>();
                enemy.TakeDamage(damage);
            }
            // Stops Disappear so it cannot return the shard to the pool a second time after
            // FlareExplode has returned it.
            StopAllCoroutines();
            FlareExplode();
        }
    }
    public override void Setup(float damage, object[] pars)
    {
        base.Setup(damage, pars);
        spr.color = Color.white;
        speed = 5f;
        // Only pars[1] is read here, as the travel direction.
        scatterDirection = (Vector2)pars[1];
        Static.LookAtDirection2DMinus90(myTransform, myTransform.position + (Vector3)scatterDirection);
        StartCoroutine(Disappear());
        hitable = true;
    }
    IEnumerator Disappear()
    {
        yield return new WaitForSeconds(0.1f);
        boxCollider.enabled = true;
        float fadeOutTime = 0.5f;
        // With duration 3 this waits 2.4 s, so the fade ends the shard's roughly 3 s life.
        yield return new WaitForSeconds(duration - fadeOutTime - 0.1f);
        Color color = spr.color;
        float fadeSpeed = 1f / fadeOutTime;
        // Alpha drops by 2 per second, so from 1 it passes 0.1 in about 0.45 s.
        do
        {
            color.a -= fadeSpeed * Time.deltaTime;
            spr.color = color;
            yield return null;
        } while (color.a > 0.1f);
        Pooling.Instance.ReturnFlare(this);
    }
}
