/*
 * Empty MonoBehaviour that adds no fields or behavior when attached.
 */
using UnityEngine;

public class Test : MonoBehaviour
{

}
