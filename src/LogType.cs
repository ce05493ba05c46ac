/*
 * Three severity constants: Default = 0, Warning = 1 and Error = 2.
 */
using UnityEngine;

public enum LogType
{
    Default,
    Warning,
    Error
}
