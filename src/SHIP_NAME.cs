/*
 * Eight constants numbered 0 to 7, with VALIANT first and CRYO last.
 */
using UnityEngine;

public enum SHIP_NAME
{
    VALIANT,
    SPITFIRE,
    REDTAIL,
    FIZARD,
    PROXIMO,
    TEMPEST,
    CORVUS,
    CRYO
}
