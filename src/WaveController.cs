using UnityEngine;

public class WaveController : MonoBehaviour
{
    public static WaveController Instance;

    public void StartWave(GameWave wave)
    {
        throw new System.NotImplementedException();
    }

    public void OnWaveEnd()
    {
        throw new System.NotImplementedException();
    }

    public void DifficultIncrease()
    {
        throw new System.NotImplementedException();
    }
}
