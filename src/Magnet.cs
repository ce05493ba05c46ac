using UnityEngine;

public class Magnet : MonoBehaviour
{
    public float magnetRange;
    public bool useMaxRange;

    public void CheckItem()
    {
        throw new System.NotImplementedException();
    }

    public void CancelPull()
    {
        throw new System.NotImplementedException();
    }
}
