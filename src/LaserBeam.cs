using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Beam from this transform. A drone's beam hurts its target once; an enemy's beam fires down its
/// -up after its delay and hits the ship whenever the ship lies along it, until cancelled or its
/// duration (a negative one never ends) runs out.
/// </summary>
public class LaserBeam : MonoBehaviour
{
    [SerializeField]
    private LineRenderer line;
    private Action onEnd;

    public Transform myTransform
    {
        get { return transform; }
    }

    public void ShootAtTarget(Transform target, float damage, float time)
    {
        BaseEnemy enemy = target.GetComponent<BaseEnemy>();
        if (enemy != null)
        {
            enemy.TakeDamage(damage);
        }
        else if (target.GetComponent<Bullet>() != null)
        {
            target.GetComponent<Bullet>().HitEnemy();
        }
        line.enabled = true;
        line.SetPosition(0, myTransform.position);
        line.SetPosition(1, target.position);
        CancelInvoke();
        Invoke("HideLine", time);
    }

    public void ShootLaser(int damage, int duration, bool follow, float delay, Action onStart, Action onEnd)
    {
        CancelLaser();
        this.onEnd = onEnd;
        StartCoroutine(Laser(duration, delay, onStart));
    }

    IEnumerator Laser(float duration, float delay, Action onStart)
    {
        yield return new WaitForSeconds(delay);
        line.enabled = true;
        if (onStart != null) onStart();
        float distance = Static.MaxY * 2;
        int shipMask = 1 << LayerMask.NameToLayer("Ship");
        while (duration < 0 || (duration -= Time.deltaTime) > 0)
        {
            line.SetPosition(0, myTransform.position);
            line.SetPosition(1, myTransform.position - myTransform.up * distance);
            RaycastHit2D hit = Physics2D.Raycast(myTransform.position, -myTransform.up, distance, shipMask);
            if (hit)
            {
                hit.collider.GetComponent<ShipController>().ShipGetHit();
            }
            yield return null;
        }
        CancelLaser();
    }

    public void CancelLaser()
    {
        StopAllCoroutines();
        HideLine();
        if (onEnd != null)
        {
            Action end = onEnd;
            onEnd = null;
            end();
        }
    }

    void HideLine()
    {
        line.enabled = false;
    }
}
