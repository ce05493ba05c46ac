using System;
using UnityEngine;

public class InGameSound : MonoBehaviour
{
    public static InGameSound Instance;

    public void PlaySoundTrack()
    {
        throw new NotImplementedException();
    }

    public void PlayBossSoundTrack()
    {
        throw new NotImplementedException();
    }

    public void StopSoundTrack()
    {
        throw new NotImplementedException();
    }

    public void PlayAmbienceWind()
    {
        throw new NotImplementedException();
    }

    public void PlayShipEngine(float volume, bool loop = false)
    {
        throw new NotImplementedException();
    }

    public void StopShipEngine()
    {
        throw new NotImplementedException();
    }

    public void ShipEngineWarp()
    {
        throw new NotImplementedException();
    }

    public void ShipWarpFlight()
    {
        throw new NotImplementedException();
    }

    public void ShipExplode()
    {
        throw new NotImplementedException();
    }

    public void RocketLaunch()
    {
        throw new NotImplementedException();
    }

    public void ShieldHitEffect(bool hit)
    {
        throw new NotImplementedException();
    }

    public void ShieldDownEffect()
    {
        throw new NotImplementedException();
    }

    public void StopMagnetLoop()
    {
        throw new NotImplementedException();
    }

    public void GetItemSound(string item)
    {
        throw new NotImplementedException();
    }

    public void CorvusSpawnClone()
    {
        throw new NotImplementedException();
    }

    public void FizardMissile()
    {
        throw new NotImplementedException();
    }

    public void ProximoTurret()
    {
        throw new NotImplementedException();
    }

    public void EnemyCharge()
    {
        throw new NotImplementedException();
    }

    public void EnemyShoot()
    {
        throw new NotImplementedException();
    }

    public void EliteCharge()
    {
        throw new NotImplementedException();
    }

    public void EliteStopCharge()
    {
        throw new NotImplementedException();
    }

    public void EliteShoot()
    {
        throw new NotImplementedException();
    }

    public void EliteLaser(bool on)
    {
        throw new NotImplementedException();
    }

    public void EliteTankGetHit()
    {
        throw new NotImplementedException();
    }

    public void LaserLaser(bool on)
    {
        throw new NotImplementedException();
    }

    public void MiniBossGetHit()
    {
        throw new NotImplementedException();
    }

    public void MiniBossDie()
    {
        throw new NotImplementedException();
    }

    public void MiniBossDive()
    {
        throw new NotImplementedException();
    }

    public void MiniBossShootMedium()
    {
        throw new NotImplementedException();
    }

    public void MiniBossTargetBomb()
    {
        throw new NotImplementedException();
    }

    public void PlayDefeat()
    {
        throw new NotImplementedException();
    }

    public void ButtonClick()
    {
        throw new NotImplementedException();
    }

    public void ButtonBack()
    {
        throw new NotImplementedException();
    }

    public void ButtonMainMenu()
    {
        throw new NotImplementedException();
    }

    public void ButtonReplay()
    {
        throw new NotImplementedException();
    }

    public void ButtonRevive()
    {
        throw new NotImplementedException();
    }
}
