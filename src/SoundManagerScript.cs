/*
 * Keeps a single audio manager that lives across scenes and is reached through GetInstance. Start
 * restores the saved mute choice from ObscuredPrefs and forces sound on at first launch. One-shot
 * effects go through the private Play overloads, which are silent while muted. MuteSound and
 * UnMute mute the two looping themes directly, save the choice and copy it to AppSettings.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class SoundManagerScript : MonoBehaviour
{

    public AudioClip giftOpen;
    public AudioClip trumpet;
    public AudioClip whistle;
    public AudioClip wooBooDoo;
    public AudioClip countdown;
    public AudioClip buttonClick;
    public AudioClip collision1;
    public AudioClip collision2;
    public AudioClip crowd;
    public AudioClip crowdAction;
    public AudioClip gameOver;
    public AudioClip touchdown;

    public AudioSource menuTheme;
    public AudioSource crowdTheme;
    private static SoundManagerScript instance;
    public bool muted = false;
    // Use this for initialization
    private void Awake()
    {
        AudioSettings.outputSampleRate = 44100;
        // Only the first instance is kept, and DontDestroyOnLoad carries it across scenes. A later
        // copy destroys its whole GameObject.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }
    void Start()
    {
        
        if (ObscuredPrefs.GetBool("sound"))
            UnMute();
        else
            MuteSound();


        // Until firstLaunchEver is stored as true, sound is unmuted whatever the saved sound flag
        // says. Setting the flag makes this happen only once.
        if (!(ObscuredPrefs.GetBool("firstLaunchEver")))
        {
            UnMute();
            ObscuredPrefs.SetBool("firstLaunchEver", true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // While a game runs, the menu theme is held at half volume, and this is reassigned every
        // frame.
        if (AppSettings.IsGameStarted)
        {
            menuTheme.volume = 0.5f;
        }
    }

    private void Play(AudioClip audioClip, float volume)
    {
        if (!muted)
        {
            // PlayClipAtPoint plays through a temporary source at the world origin. The whistle
            // and trumpet pass 0.35 as their volume.
            AudioSource.PlayClipAtPoint(audioClip, Vector3.zero, volume);
        }
    }

    private void Play(AudioClip audioClip)
    {
        if (!muted)
        {
            AudioSource.PlayClipAtPoint(audioClip, Vector3.zero);
        }
    }

    public static SoundManagerScript GetInstance()
    {
        return instance;
    }

    public void MuteSound()
    {
        // The themes are muted on their sources rather than stopped, so they keep their playback
        // position.
        menuTheme.mute = true;
        crowdTheme.mute = true;
        muted = true;
        AppSettings.IsSoundEnabled = false;
        ObscuredPrefs.SetBool("sound", false);
        ObscuredPrefs.Save();
    }

    public void UnMute()
    {
        menuTheme.mute = false;
        crowdTheme.mute = false;
        muted = false;
        ObscuredPrefs.SetBool("sound", true);
        ObscuredPrefs.Save();
        AppSettings.IsSoundEnabled = true;
    }

    public void PlayGiftOpen()
    {
        Play(giftOpen);
    }
    public void PlayWooBooDoo()
    {
        Play(wooBooDoo);
    }

    public void PlayWhistle()
    {
        Play(whistle, 0.35f);
    }

    public void PlayTrumpet()
    {
        Play(trumpet, 0.35f);
    }

    public void PlayCountdown()
    {
        Play(countdown);
    }

    public void PlayCrowd()
    {
        // The crowd loop does not check muted and relies on the mute flag set on its source.
        crowdTheme.Play();
    }

    public void StopCrowd()
    {
        crowdTheme.Stop();
    }

    public void PlayButtonClick()
    {
        Play(buttonClick);
    }

    public void PlayGameOver()
    {
        Play(gameOver);
    }

    public void PlayCollision1()
    {
        Play(collision1);
    }

    public void PlayCollision2()
    {
        Play(collision2);
    }

    public void PlayCrowdAction()
    {
        Play(crowdAction);
    }

    public void PlayTouchdown()
    {
        Play(touchdown);
    }

    public void StopMenuTheme()
    {
        menuTheme.Stop();
    }

    public void PlayMenuTheme()
    {
        menuTheme.Play();
    }

}
