/*
 * The settings live in PlayerPrefs, while musicAllowed, soundAllowed and loopAllowed are temporary
 * gates. Apply combines them into each source's mute flag, and every setter and every Play call
 * runs it. Muting never stops playback, so sources that are unmuted are still at the point where
 * they were playing. Effects get one AudioSource per clip, created on first use and then reused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the music on one source and each effect clip on its own source. The settings keep
/// "MusicOn" and "SoundOn" (1 on, 0 off) in PlayerPrefs; MuteMusic/MuteSound(false) silence them
/// for a while (an ad, a pause menu) and (true) lets them play again.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    AudioSource music;
    readonly List<AudioSource> sounds = new List<AudioSource>();
    /// <summary>
    /// A source plays aloud only when both its setting and its gate are on; looping effects also
    /// need loopAllowed.
    /// </summary>
    bool musicAllowed = true, soundAllowed = true, loopAllowed = true;

    public bool MusicOn
    {
        // A missing key counts as on.
        get { return PlayerPrefs.GetInt("MusicOn", 1) == 1; }
    }

    public bool SoundOn
    {
        get { return PlayerPrefs.GetInt("SoundOn", 1) == 1; }
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        music = gameObject.AddComponent<AudioSource>();
    }

    public void Init()
    {
        Apply();
    }

    void Apply()
    {
        music.mute = !(MusicOn && musicAllowed);
        foreach (AudioSource s in sounds)
        {
            // With loopAllowed false only the looping effects are muted, and one-shot effects keep
            // playing.
            s.mute = !(SoundOn && soundAllowed && (loopAllowed || !s.loop));
        }
    }

    public void PlayMusic(AudioClip clip, float volume, float pitch, bool loop)
    {
        // Cancels any running fade, which would otherwise keep rewriting the new music's volume.
        StopAllCoroutines();
        music.clip = clip;
        music.volume = volume;
        music.loop = loop;
        music.Play();
    }

    public void FadeInMusic(AudioClip clip, float time)
    {
        // Starts at volume 0 and rises to 1; PlayMusic must run first because it stops all
        // coroutines, which would cancel the fade.
        PlayMusic(clip, 0f, 1f, true);
        StartCoroutine(Fade(1f, time, null));
    }

    public void FadeOutMusic(AudioClip clip, float time, Action callback)
    {
        StopAllCoroutines();
        StartCoroutine(Fade(0f, time, () =>
        {
            // Stops only if the music clip is still the one given, so a newer track is left
            // playing.
            StopMusic(clip);
            if (callback != null)
            {
                callback();
            }
        }));
    }

    IEnumerator Fade(float to, float time, Action done)
    {
        float from = music.volume;
        // Linear in unscaled time, so it also runs during a pause: from 0 to 1 over 2 s, the
        // volume is 0.5 at 1 s. A time of 0 or less sets the end volume at once.
        for (float t = 0f; t < time; t += Time.unscaledDeltaTime)
        {
            music.volume = Mathf.Lerp(from, to, t / time);
            yield return null;
        }
        music.volume = to;
        if (done != null)
        {
            done();
        }
    }

    public void StopMusic(AudioClip clip)
    {
        if (music.clip == clip)
        {
            music.Stop();
        }
    }

    public void PlaySound(AudioClip clip, float volume, float pitch)
    {
        Play(clip, volume, false);
    }

    public void PlayLoop(AudioClip clip, float volume)
    {
        Play(clip, volume, true);
    }

    void Play(AudioClip clip, float volume, bool loop)
    {
        // Replaying a clip restarts its single source instead of layering a second copy.
        AudioSource source = sounds.Find(s => s.clip == clip);
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = clip;
            sounds.Add(source);
        }
        source.volume = volume;
        source.loop = loop;
        source.Play();
        // Applied after Play so that a new source picks up the current mute.
        Apply();
    }

    public void StopSound(AudioClip clip)
    {
        AudioSource source = sounds.Find(s => s.clip == clip);
        if (source != null)
        {
            source.Stop();
        }
    }

    public void SetMusicState(bool on)
    {
        PlayerPrefs.SetInt("MusicOn", on ? 1 : 0);
        Apply();
    }

    public void SetSoundState(bool on)
    {
        PlayerPrefs.SetInt("SoundOn", on ? 1 : 0);
        Apply();
    }

    public void MuteMusic(bool on)
    {
        musicAllowed = on;
        Apply();
    }

    public void MuteSound(bool on)
    {
        soundAllowed = on;
        Apply();
    }

    public void MuteLoopSound()
    {
        loopAllowed = false;
        Apply();
    }

    public void UnMuteLoopSound()
    {
        loopAllowed = true;
        Apply();
    }

    public void StopAllEffectSound()
    {
        foreach (AudioSource s in sounds)
        {
            s.Stop();
        }
    }

    public void StopAllSoundAndMusic()
    {
        StopAllEffectSound();
        // Stops playback but keeps the clips, so later Play calls restart them.
        music.Stop();
    }
}
