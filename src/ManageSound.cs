/*
 * Binds the sound-effect and music sliders, and their toggle buttons, to the SoundManager
 * singleton and to the PlayerPrefs keys "SFX" and "Music". Init loads the saved values, defaulting
 * to 1, into the sliders and applies them through the same change handlers the sliders use. Each
 * handler sets the matching on/off flag, saves the value, and tints its background green at
 * exactly 1 and red otherwise.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
using System.Collections;
using UnityEngine.UI;

public class ManageSound : MonoBehaviour
{
	public int SFXValue;
	public int Musicvalue;
	public Slider SFX;
	public Slider Music;
	public Image SfxBg;
	public Image MusicBg;
	// Use this for initialization
	IEnumerator Start()
	{
		// Init runs 0.1 s after the component starts rather than in the same frame.
		yield return new WaitForSeconds(0.1f);
		Init();
	}

	public void PlayMedia(AudioClip SoundEffect)
	{
		SoundManager.Instance.PlaySound(SoundEffect, transform.position);
	}

	public void Init()
	{
		SFX.value = PlayerPrefs.GetInt("SFX", 1);
		Music.value = PlayerPrefs.GetInt("Music", 1);
		SFXvaluechanged();
		Musicvaluechanged();
	}
	public void SFXvaluechanged()
	{
		// The cast truncates, so a slider value of 0.5 becomes 0 and turns effects off. Any
		// nonzero int turns them on.
		SFXValue = (int)SFX.value;
		Debug.Log(SFX.value);
		if (SFXValue == 0)
		{
			MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance.SfxOn = false;
		}
		else
		{
			MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance.SfxOn = true;
		}

		PlayerPrefs.SetInt("SFX", SFXValue);
		Debug.LogWarning(MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance.SfxOn);
		Color color = Color.red;
		if (SFX.value == 1)
		{
			color = Color.green;
		}
		if (SfxBg != null)
		{

			SfxBg.color = color;
		}


	}
	public void Musicvaluechanged()
	{
		// Returning here skips saving and tinting entirely when no SoundManager instance exists.
		if (MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance == null)
			return;
		Musicvalue = (int)Music.value;
		Debug.Log(Musicvalue);
		if (MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance._backgroundMusic == null)
		{
			// When no background source is set yet, it falls back to a scene object found by name;
			// if none is found the reference stays null.
			MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance._backgroundMusic = GameObject.Find("BgMusicUniformMotionVictory")?.GetComponent<AudioSource>();
		}
		if (MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance._backgroundMusic != null)
		{
			if (Musicvalue == 0)
			{
				MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance.MusicOn = false;
				MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance._backgroundMusic.Stop();
			}
			else
			{
				MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance.MusicOn = true;
				MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance._backgroundMusic.Play();
			}

			// The music preference is saved only when a background music source was found.
			PlayerPrefs.SetInt("Music", Musicvalue);
			Debug.LogWarning(MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance.MusicOn);
		}

		Color color = Color.red;
		if (Music.value == 1)
		{
			color = Color.green;
		}
		if (MusicBg != null)
		{
			MusicBg.color = color;
		}
		
	}
	public void OnMusicButton()
	{
		// Toggles from the cached Musicvalue rather than the slider, then reapplies through
		// Musicvaluechanged.
		if (Musicvalue == 1)
		{
			Musicvalue = 0;
			Music.value = 0;
		}
		else
		{
			Musicvalue = 1;
			Music.value = 1;
		}
		Musicvaluechanged();
	}

	public void OnSfxButton()
	{
		if (SFXValue == 1)
		{
			SFXValue = 0;
			SFX.value = 0;
		}
		else
		{
			SFXValue = 1;
			SFX.value = 1;
		}
		SFXvaluechanged();
	}

}
