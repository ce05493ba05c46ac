// Stand-in for Uni Bullet Hell's UbhShotCtrl: the component that owns a boss's shots; nothing here reads it.
using UnityEngine;

public class UbhShotCtrl : MonoBehaviour
{
}
