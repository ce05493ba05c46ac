// Stand-in for Unity's AudioSource and AudioClip: playback state only, no sound.
namespace UnityEngine
{
    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = true;
        /// <summary>
        /// Ignored here; Unity plays the clip once.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }
}
