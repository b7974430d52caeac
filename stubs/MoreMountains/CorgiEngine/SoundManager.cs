// Stand-in for the Corgi Engine's SoundManager (MoreMountains.CorgiEngine): the persistent switches for music and
// sound effects, the background music source, and sound effects each put on a temporary AudioSource (nothing is
// heard here; the sources keep their state).
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class SoundManager : PersistentSingleton<SoundManager>
    {
        public bool MusicOn = true;
        public bool SfxOn = true;
        public AudioSource _backgroundMusic;

        /// <summary>
        /// Makes the source the background music (stopping the one before) and plays it while music is on.
        /// </summary>
        public virtual void PlayBackgroundMusic(AudioSource musicAudioSource)
        {
            if (_backgroundMusic != null && _backgroundMusic != musicAudioSource)
            {
                _backgroundMusic.Stop();
            }
            _backgroundMusic = musicAudioSource;
            _backgroundMusic.loop = true;
            if (MusicOn)
            {
                _backgroundMusic.Play();
            }
        }

        /// <summary>
        /// Plays the clip at the location while sound effects are on; a clip that does not loop is played once and
        /// its source removed (at the end of the frame, as no clip length is known here).
        /// </summary>
        public virtual AudioSource PlaySound(AudioClip sfx, Vector3 location, bool loop = false)
        {
            if (!SfxOn)
            {
                return null;
            }
            GameObject temporaryAudioHost = new GameObject("TempAudio");
            temporaryAudioHost.transform.position = location;
            AudioSource audioSource = temporaryAudioHost.AddComponent<AudioSource>();
            audioSource.clip = sfx;
            audioSource.loop = loop;
            audioSource.Play();
            if (!loop)
            {
                Destroy(temporaryAudioHost);
            }
            return audioSource;
        }
    }
}
