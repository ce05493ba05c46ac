/*
 * Declares a bullet type that adds nothing to the inherited Bullet behaviour.
 */
using UnityEngine;

public class CorsairBullet : Bullet
{

}
