/*
 * A miniboss that leaves Awake and Start to MiniBoss and ignores every 2D trigger entry.
 */
using UnityEngine;

using DG.Tweening;

public class SuperShooter : MiniBoss
{
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        return;
    }
}
