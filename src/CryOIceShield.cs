using UnityEngine;

public class CryOIceShield : MonoBehaviour
{
    public void SetupShield(float damage)
    {
        throw new System.NotImplementedException();
    }

    public void RestoreShield()
    {
        throw new System.NotImplementedException();
    }
}
