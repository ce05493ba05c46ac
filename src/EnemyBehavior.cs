using UnityEngine;

public class EnemyBehavior : MonoBehaviour
{
    protected BaseEnemy baseEnemy;

    protected virtual void Start()
    {
        throw new System.NotImplementedException();
    }

    protected virtual void OnEnable()
    {
        throw new System.NotImplementedException();
    }

    public virtual bool isFree()
    {
        throw new System.NotImplementedException();
    }

    public virtual void Action(params object[] args)
    {
        throw new System.NotImplementedException();
    }
}
