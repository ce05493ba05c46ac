/*
 * An empty MonoBehaviour that can be attached to a boss object.
 */
using UnityEngine;

public class BossMovement : MonoBehaviour
{
}
