using UnityEngine;

public class MiniBossHitBox : MonoBehaviour
{
    public IHealth health;
}
