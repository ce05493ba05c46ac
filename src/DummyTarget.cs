using UnityEngine;

public class DummyTarget : MonoBehaviour
{
    public static DummyTarget Instance;

    public Transform myTransform
    {
        get { throw new System.NotImplementedException(); }
    }
}
