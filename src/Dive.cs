using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Dives through the ship's x past the bottom edge, then comes back from the top to its slot.
/// </summary>
public class Dive : EnemyBehavior
{
    private bool diving;

    public override bool isFree()
    {
        return !diving;
    }

    public override void Action(params object[] args)
    {
        StartCoroutine(Diving());
    }

    private IEnumerator Diving()
    {
        diving = true;
        Transform t = baseEnemy.myTransform;
        Vector3 slot = t.position;
        baseEnemy.Action(ActionType.Dive);
        t.DOMove(new Vector3(GameController.Instance.ShipTransform.position.x, Static.MinY - 1f, slot.z), 2f);
        yield return new WaitForSeconds(2f);
        t.position = new Vector3(slot.x, Static.MaxY + 1f, slot.z);
        t.DOMove(slot, 1f);
        yield return new WaitForSeconds(1f);
        diving = false;
        baseEnemy.ActionEnd(ActionType.Dive);
    }
}
