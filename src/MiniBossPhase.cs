/*
 * Serializable per-phase settings for a mini-boss, plus a count of broken hit boxes that
 * StartPhase sets back to zero.
 */
using System.Collections.Generic;

[System.Serializable]
public class MiniBossPhase
{
    public List<string> hitBoxNames = new List<string>();
    public List<string> phaseGuns = new List<string>();
    public List<DamagedPart> damagedParts = new List<DamagedPart>();
    public float phaseHealthPercento;
    public float invulnerableHitBoxDelay;
    int brokenPartCount;
    public bool ableToSummonMob;
    public string summonWaveId;
    public string[] pathNames;

    public void StartPhase()
    {
        brokenPartCount = 0;
    }

    /// <summary>
    /// Returns true once the count reaches hitBoxNames.Count, whichever box is passed in. With an
    /// empty list, the first call returns true.
    /// </summary>
    public bool HitBoxBroken(MiniBossHitBox hitBox)
    {
        brokenPartCount++;
        if (brokenPartCount >= hitBoxNames.Count)
        {
            return true;
        }
        return false;
    }
}
