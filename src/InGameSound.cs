/*
 * Maps each in-game sound to a clip name under Sounds/ and hands it to SoundManager. One-shots go
 * through Play, loops through Loop, and music through PlayTrack, which remembers the clip so
 * StopSoundTrack can stop it. Every call loads its clip by path from Resources. Instance is set in
 * Awake, so the object must be in the scene before anything calls it.
 */
using UnityEngine;

/// <summary>
/// The play scenes' sounds, each a named clip from Resources/Sounds played through SoundManager;
/// the looping ones (engine, magnet, shield, lasers) run until stopped.
/// </summary>
public class InGameSound : MonoBehaviour
{
    public static InGameSound Instance;
    /// <summary>
    /// The clip StopSoundTrack passes to StopMusic; it is null until a track has played.
    /// </summary>
    AudioClip track;

    void Awake()
    {
        Instance = this;
    }

    static AudioClip Clip(string name)
    {
        return Resources.Load<AudioClip>("Sounds/" + name);
    }

    static void Play(string name)
    {
        SoundManager.Instance.PlaySound(Clip(name), 1f, 1f);
    }

    static void Loop(string name, bool on, float volume = 1f)
    {
        // Starting and stopping use the same clip name, so a loop is stopped by naming the clip it
        // was started with.
        if (on)
        {
            SoundManager.Instance.PlayLoop(Clip(name), volume);
        }
        else
        {
            SoundManager.Instance.StopSound(Clip(name));
        }
    }

    void PlayTrack(string name)
    {
        track = Clip(name);
        SoundManager.Instance.PlayMusic(track, 0.4f, 1f, true);
    }

    public void PlaySoundTrack() => PlayTrack("track_ingame");
    public void PlayBossSoundTrack() => PlayTrack("track_boss");
    public void StopSoundTrack() => SoundManager.Instance.StopMusic(track);
    public void PlayAmbienceWind() => Loop("ambience_wind", true);

    public void PlayShipEngine(float volume, bool loop = false)
    {
        // With loop set, the engine runs until StopShipEngine; otherwise it plays once at the
        // given volume.
        if (loop)
        {
            Loop("ship_engine", true, volume);
        }
        else
        {
            SoundManager.Instance.PlaySound(Clip("ship_engine"), volume, 1f);
        }
    }

    public void StopShipEngine() => Loop("ship_engine", false);
    public void ShipEngineWarp() => Play("ship_engine_warp");
    public void ShipWarpFlight() => Play("ship_warp_flight");
    public void ShipExplode() => Play("ship_explode");
    public void RocketLaunch() => Play("rocket_launch");
    /// <summary>
    /// True starts the shield-hit loop and false stops it; EliteLaser and LaserLaser work the same
    /// way.
    /// </summary>
    public void ShieldHitEffect(bool hit) => Loop("shield_hit", hit);
    public void ShieldDownEffect() => Play("shield_down");
    public void StopMagnetLoop() => Loop("item_magnet", false);

    /// <summary>
    /// item is "magnet", "missile", "overload" or "shield"; the magnet keeps sounding until
    /// StopMagnetLoop.
    /// </summary>
    public void GetItemSound(string item)
    {
        // Example: "missile" plays item_missile once, while "magnet" starts the item_magnet loop.
        if (item == "magnet")
        {
            Loop("item_magnet", true);
        }
        else
        {
            Play("item_" + item);
        }
    }

    public void CorvusSpawnClone() => Play("corvus_spawn_clone");
    public void FizardMissile() => Play("fizard_missile");
    public void ProximoTurret() => Play("proximo_turret");
    public void EnemyCharge() => Play("enemy_charge");
    public void EnemyShoot() => Play("enemy_shoot");
    /// <summary>
    /// The charge loop keeps running until EliteStopCharge.
    /// </summary>
    public void EliteCharge() => Loop("elite_charge", true);
    public void EliteStopCharge() => Loop("elite_charge", false);
    public void EliteShoot() => Play("elite_shoot");
    public void EliteLaser(bool on) => Loop("elite_laser", on);
    public void EliteTankGetHit() => Play("elite_tank_get_hit");
    public void LaserLaser(bool on) => Loop("laser", on);
    public void MiniBossGetHit() => Play("miniboss_get_hit");
    public void MiniBossDie() => Play("miniboss_die");
    public void MiniBossDive() => Play("miniboss_dive");
    public void MiniBossShootMedium() => Play("miniboss_shoot_medium");
    public void MiniBossTargetBomb() => Play("miniboss_target_bomb");
    public void PlayDefeat() => Play("defeat");
    public void ButtonClick() => Play("button_click");
    public void ButtonBack() => Play("button_back");
    public void ButtonMainMenu() => Play("button_main_menu");
    public void ButtonReplay() => Play("button_replay");
    public void ButtonRevive() => Play("button_revive");
}
