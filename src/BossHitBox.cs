using UnityEngine;

public class BossHitBox : MonoBehaviour
{
    public bool invulnerable;

    public void Init(MobBehavior mobBehavior)
    {
        throw new System.NotImplementedException();
    }

    public void HitBoxExplode()
    {
        throw new System.NotImplementedException();
    }
}
