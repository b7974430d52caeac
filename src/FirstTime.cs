/*
 * Seeds first-run player data and drives the EULA, terms and privacy panels. On Awake a stored
 * FirstTime of 0, which is also what a missing key reads as, triggers Init; Init grants 10 uses of
 * each power-up, marks the first run done and signs in to Google Play Games if needed. The toggle
 * methods flip each panel and mirror its state in static flags other code can read.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms; 
using GooglePlayGames;
using GooglePlayGames.BasicApi;


public class FirstTime : MonoBehaviour
{
	
	public GameObject EulaWindow, TermsDecribe, EulaDescribe, PpDescribe;
    public static bool TermsActive;
    public static bool EulaActive;
    public static bool ppActive;








    void Awake()
	{
		// Once Init stores 1 here, later launches skip the seeding.
		if (PlayerPrefs.GetInt ("FirstTime") == 0) {
			Init ();
		}
	}

	void Init()
	{
		
        PlayerPrefs.SetInt("Fly", 10);
		PlayerPrefs.SetInt("Throw", 10);
		PlayerPrefs.SetInt("Dash", 10);
		PlayerPrefs.SetInt("FirstTime", 1);

        if (!Social.localUser.authenticated)
        {
            PlayGamesPlatform.Activate();
            // The sign-in result is ignored, so a failed login leaves the game running
            // unauthenticated.
            Social.Active.Authenticate(Social.localUser, (bool success) => { });
        }
        

	}

	void Clear()
	{
		PlayerPrefs.SetInt("HighScore", 0);
		PlayerPrefs.SetInt("Carrots", 0);
	}
    void Update()
    {
    }

    void ShowEula()
    {
		EulaWindow.SetActive (true);
        EulaActive = true;
     
    }

	public void AcceptEula()
	{
        // Calling Init again resets all three power-up counts to 10, whatever they were before.
        Init ();
		EulaWindow.SetActive (false);
        EulaActive = false;
	}

    public void ToggleEulaDescribe()
    {
        // activeInHierarchy is also false while a parent is inactive, and then this call activates
        // the panel.
        if (!EulaDescribe.activeInHierarchy)
        {
            EulaDescribe.SetActive(true);

        }
        else
        {
            EulaDescribe.SetActive(false);
        }
    }

    public void ToggleTermsWindow()
    {
        if (!TermsDecribe.activeInHierarchy)
        {
            TermsDecribe.SetActive(true);
            TermsActive = true;

        }
        else
        {
            TermsDecribe.SetActive(false);
            TermsActive = false;
        }
    }

    public void TogglePpWindow()
    {
        if (!PpDescribe.activeInHierarchy)
        {
            PpDescribe.SetActive(true);
            ppActive = true;

        }
        else
        {
            PpDescribe.SetActive(false);
            ppActive = false;
        }
    }

    void OnApplicationQuit()
    {
    }
}
