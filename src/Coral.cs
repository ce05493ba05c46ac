/*
 * Mini boss subclass whose Awake and Start only defer to the base class.
 */
using UnityEngine;

public class Coral : MiniBoss
{
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }
}
