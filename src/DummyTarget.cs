using UnityEngine;

/// <summary>
/// Point above the screen that homing shots aim at when no enemy is left.
/// </summary>
public class DummyTarget : MonoBehaviour
{
    public static DummyTarget Instance;

    public Transform myTransform
    {
        get { return transform; }
    }

    void Awake()
    {
        Instance = this;
    }
}
