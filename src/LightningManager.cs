using UnityEngine;

public class LightningManager : MonoBehaviour
{
    public void SetDamage(float damage)
    {
        throw new System.NotImplementedException();
    }

    public void ChainLightning(Transform from, Transform target, int chainCount)
    {
        throw new System.NotImplementedException();
    }
}
