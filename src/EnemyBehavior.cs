/*
 * Base class for enemy behaviors, whose subclasses override isFree and Action. baseEnemy is
 * fetched from this object each time it is enabled.
 */
using UnityEngine;

public class EnemyBehavior : MonoBehaviour
{
    protected BaseEnemy baseEnemy;

    protected virtual void Start()
    {
    }

    protected virtual void OnEnable()
    {
        baseEnemy = GetComponent<BaseEnemy>();
    }

    public virtual bool isFree()
    {
        return true;
    }

    public virtual void Action(params object[] args)
    {
    }
}
