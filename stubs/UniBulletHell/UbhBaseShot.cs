// Stand-in for Uni Bullet Hell's UbhBaseShot: Shot() fires _BulletNum bullets at once through the game's Pooling, fanned _BetweenAngle apart around the aim (down the gun).
using System;
using UnityEngine;

public class UbhBaseShot : MonoBehaviour
{
    // Pooling.SpawnBullet name, under Prefabs/Bullets/
    public string _BulletName = "BossBullet/EnemyBullet";
    public int _BulletNum = 5;
    public float _BulletSpeed = 2f;
    public float _BetweenAngle = 15f;

    // The volley is fired whole inside Shot, so a shot is never still going.
    public bool IsShooting { get; }

    public void SetShotCtrl(UbhShotCtrl shotCtrl)
    {
    }

    public void Shot()
    {
        // The game's own classes are not visible from here, so Pooling and Bullet are reached at run time
        dynamic pooling = Type.GetType("Pooling, Game").GetProperty("Instance").GetValue(null);
        Vector3 aim = Aim();
        for (int i = 0; i < _BulletNum; i++)
        {
            dynamic bullet = pooling.SpawnBullet(_BulletName, "");
            ((Component)bullet).transform.position = transform.position;
            bullet.Setup((Vector2)(Quaternion.Euler(0, 0, (i - (_BulletNum - 1) / 2f) * _BetweenAngle) * aim), _BulletSpeed);
        }
    }

    protected virtual Vector3 Aim()
    {
        return -transform.up;
    }
}
