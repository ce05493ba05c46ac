using System.Collections.Generic;
using UnityEngine;

public class MinibossBehavior : MonoBehaviour
{
    protected Animator animator;
    protected Transform myTransform;
    protected BaseEnemy baseEnemy;
    protected MiniBossPhase currentPhase;
    protected int currentPhaseIndex;
    protected Dictionary<string, MiniBossHitBox> hitboxes;
    protected Dictionary<string, UbhBaseShot> guns;
    protected string bossExplodeDie1;
    protected string bossExplodeDie2;

    protected virtual void Start()
    {
        throw new System.NotImplementedException();
    }

    public virtual void SetMiniBossScaling(DifficultScaling difficultScaling, float myDifficult)
    {
        throw new System.NotImplementedException();
    }

    public virtual void StartBehavior()
    {
        throw new System.NotImplementedException();
    }

    public virtual void StartNewPhase()
    {
        throw new System.NotImplementedException();
    }

    public void StartPhase()
    {
        throw new System.NotImplementedException();
    }

    protected virtual void PhaseEnd()
    {
        throw new System.NotImplementedException();
    }

    public virtual void BossDie()
    {
        throw new System.NotImplementedException();
    }

    public virtual void TakeDamage(float damage)
    {
        throw new System.NotImplementedException();
    }

    protected Vector3[] PathFromOriginalPath(string pathName, Transform objTransform)
    {
        throw new System.NotImplementedException();
    }
}
