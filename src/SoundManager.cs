using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public bool MusicOn
    {
        get { throw new NotImplementedException(); }
    }

    public bool SoundOn
    {
        get { throw new NotImplementedException(); }
    }

    public void Init()
    {
        throw new NotImplementedException();
    }

    public void PlayMusic(AudioClip clip, float volume, float pitch, bool loop)
    {
        throw new NotImplementedException();
    }

    public void FadeInMusic(AudioClip clip, float time)
    {
        throw new NotImplementedException();
    }

    public void FadeOutMusic(AudioClip clip, float time, Action callback)
    {
        throw new NotImplementedException();
    }

    public void StopMusic(AudioClip clip)
    {
        throw new NotImplementedException();
    }

    public void PlaySound(AudioClip clip, float volume, float pitch)
    {
        throw new NotImplementedException();
    }

    public void StopSound(AudioClip clip)
    {
        throw new NotImplementedException();
    }

    public void SetMusicState(bool on)
    {
        throw new NotImplementedException();
    }

    public void SetSoundState(bool on)
    {
        throw new NotImplementedException();
    }

    public void MuteMusic(bool mute)
    {
        throw new NotImplementedException();
    }

    public void MuteSound(bool mute)
    {
        throw new NotImplementedException();
    }

    public void MuteLoopSound()
    {
        throw new NotImplementedException();
    }

    public void UnMuteLoopSound()
    {
        throw new NotImplementedException();
    }

    public void StopAllEffectSound()
    {
        throw new NotImplementedException();
    }

    public void StopAllSoundAndMusic()
    {
        throw new NotImplementedException();
    }
}
