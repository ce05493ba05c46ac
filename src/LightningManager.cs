/*
 * Draws a single LineRenderer bolt and deals the same damage at every strike, walking from enemy
 * to enemy over GameController's enemy list; call SetDamage before ChainLightning, because damage
 * starts at zero.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chain lightning of the trained overload: strikes the target, then jumps to the enemy nearest to
/// the last one struck, chainCount strikes in all.
/// </summary>
public class LightningManager : MonoBehaviour
{
    [SerializeField]
    private LineRenderer lightning;
    private float damage;

    public void SetDamage(float damage)
    {
        this.damage = damage;
    }

    public void ChainLightning(Transform from, Transform target, int chainCount)
    {
        // Enemies already hit, so that a chain never strikes the same one twice.
        List<BaseEnemy> struck = new List<BaseEnemy>();
        lightning.enabled = true;
        lightning.SetPosition(0, from.position);
        // Ends after chainCount strikes or when no unstruck on-screen enemy is left; with
        // chainCount 3 at most three enemies are hit, and with 0 the bolt only flashes.
        for (int i = 0; i < chainCount && target != null; i++)
        {
            BaseEnemy enemy = target.GetComponent<BaseEnemy>();
            if (enemy == null)
            {
                break;
            }
            struck.Add(enemy);
            lightning.SetPosition(1, target.position);
            enemy.TakeDamage(damage);
            // Cleared so that the loop ends unless the search below finds another enemy.
            target = null;
            float nearest = float.MaxValue;
            foreach (BaseEnemy other in GameController.Instance.enemies)
            {
                // Squared distance ranks enemies the same way as distance and needs no square
                // root.
                float distance = (other.myTransform.position - enemy.myTransform.position).sqrMagnitude;
                if (other.inScreen && !struck.Contains(other) && distance < nearest)
                {
                    nearest = distance;
                    target = other.myTransform;
                }
            }
        }
        // Invoke finds the method by its name, so renaming HideLightning stops the hide; the bolt
        // stays visible for 0.2 s.
        Invoke("HideLightning", 0.2f);
    }

    void HideLightning()
    {
        lightning.enabled = false;
    }
}
