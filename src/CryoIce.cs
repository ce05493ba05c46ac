using UnityEngine;

/// <summary>
/// Cryo turret shot: on hitting an enemy it bursts into scatterCount ice fragments flying out
/// evenly around the hit point.
/// </summary>
public class CryoIce : Bullet
{
    public int scatterCount;
    [SerializeField]
    private string fragmentName = "CryoIceFragment";

    public override void HitEnemy(BaseEnemy enemy = null)
    {
        if (enemy != null)
        {
            Vector2 scatter = Vector2.up;
            for (int i = 0; i < scatterCount; i++)
            {
                Flare fragment = Pooling.Instance.SpawnFlare(fragmentName);
                fragment.myTransform.position = myTransform.position;
                fragment.Setup(damage * 0.5f, enemy, scatter);
                scatter = Static.VectorByRotateAngle(360f / scatterCount, scatter);
            }
        }
        base.HitEnemy(enemy);
    }
}
