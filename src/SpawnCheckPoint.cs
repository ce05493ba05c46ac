/*
 * Tags a Unity scene object with an integer index.
 */
using UnityEngine;

public class SpawnCheckPoint : MonoBehaviour
{
    public int indexID;
}
