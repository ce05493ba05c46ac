/*
 * Two enums: EntryType has four values starting at None = 0, and EntryLocation has eight, starting
 * at TopRight = 0.
 */
using UnityEngine;

public enum EntryType
{
    None,
    LeapEntry,
    CarrierEntry,
    InLoopEntry
}

public enum EntryLocation
{
    TopRight,
    TopCenter,
    TopLeft,

    BotRight,
    BotCenter,
    BotLeft,

    RightCenter,
    LeftCenter
}
