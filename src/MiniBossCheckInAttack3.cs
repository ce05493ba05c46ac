/*
 * Static fields that hold one shared flag and two int counters, starting at false, 0 and 0.
 */
using UnityEngine;
public static class MiniBossCheckInAttack3
{
    public static bool inAttack3 = false;
    public static int COUNT_BULLET = 0;
    public static int SUM_BULLET = 0;
}
