/*
 * Serializable per-phase data for MobBehavior, holding hit box and gun names, damaged-part
 * objects, a health percentage, and a running health pool that SetPhaseHealth fills and TakeDamage
 * drains.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MobPhase
{
    public List<string> hitBoxNames = new List<string>();
    public List<string> phaseGuns = new List<string>();
    public List<DamagedPart> damagedParts = new List<DamagedPart>();
    public float phaseHealthPercento;
    public float invulnerableHitBoxDelay;
    float currentPhaseHealth;
    float phaseHealth;

    public void StartPhase()
    {
    }

    public float PhaseHealth { get { return phaseHealth; } }

    public void SetPhaseHealth(float health)
    {
        currentPhaseHealth = health;
        phaseHealth = health;
    }

    /// <summary>
    /// Returns the remaining fraction, for example 0.75 after 100 of 400. Before SetPhaseHealth
    /// runs, phaseHealth is 0, so the float division gives NaN or an infinity.
    /// </summary>
    public float TakeDamage(float damage)
    {
        currentPhaseHealth -= damage;
        return currentPhaseHealth / phaseHealth;
    }

    public bool IsPhaseOver
    {
        get
        {
            // Zero counts as over, so a hit that lands exactly on the remaining health ends the
            // phase.
            return (currentPhaseHealth <= 0);
        }
    }

    /// <summary>
    /// Hides every damaged object in every DamagedPart of this phase.
    /// </summary>
    public void DisableAllDamagedPart()
    {
        for (int j = 0; j < damagedParts.Count; j++)
        {
            for (int i = 0; i < damagedParts[j].damaged.Count; i++)
            {
                damagedParts[j].damaged[i].SetActive(false);
            }
        }
    }
}
