using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// On start, instantiates and plays a looping background music clip
	/// </summary>
	public class BackgroundMusic : PersistentHumbleSingleton<BackgroundMusic>
	{
		/// the sound clip to play
		public AudioClip SoundClip;
		protected AudioSource _source;

		/// <summary>
		/// Creates an audio source, sets it up and plays it
		/// </summary>
		protected virtual void Start()
		{
			// we add an audio source to the gameobject as we don't know which gameobject will get that component looking at it from the editor
			_source = gameObject.AddComponent<AudioSource>();
			// Playback is started by SoundManager, not on awake.
			_source.playOnAwake = false;
			// A spatialBlend of 0 makes the music fully 2D, so its volume does not depend on where
			// the listener is.
			_source.spatialBlend = 0f; // 2D sound
			_source.rolloffMode = AudioRolloffMode.Logarithmic;
			_source.loop = true;
			// The clip must be set before the source is handed to SoundManager.
			_source.clip = SoundClip; 

			// we start playing the theme song
            PersistentSingleton<SoundManager>.Instance.PlayBackgroundMusic(_source);
		}
	}    
}
