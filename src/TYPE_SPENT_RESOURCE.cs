using UnityEngine;

/// <summary>
/// GOLD is 0, and UPGRADE and EVOLVE follow the two currencies at 2 and 3.
/// </summary>
public enum TYPE_SPENT_RESOURCE
{
    GOLD,
    CRYSTAL,
    UPGRADE, // ship upgrade - lv - nang cap
    EVOLVE, //ship evo - star - dot pha
}
