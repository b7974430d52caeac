/*
 * Runs the dash boost. CallBoost counts the use for missions, reads the duration in seconds from
 * the Dash PlayerPrefs key and starts Boost. Boost calls SetOn, then Dash once per frame until the
 * timer runs out, then SetOff. SetOn and SetOff change shared static state: level and background
 * speed, spawn frequencies, and flags on Tak, MyEnemy and PowerupSpawner. The two must stay paired
 * so that every change is undone, and IsBoostOn keeps a second boost from starting its own cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

public class Carrot_o_Meter : MonoBehaviour
{
    [SerializeField] private PowerUp ScriptCollection;
    [SerializeField] private Image BoostButton;
    public GameObject RedFlash;
    public GameObject PowerupSpawnerRefernce;
    public GameObject TikRef;
    public GameObject TakRef;
    /// <summary>
    /// Static, so other scripts can read it; it is true from SetOn until SetOff.
    /// </summary>
    public static bool IsBoostOn = false;
    /// <summary>
    /// Seconds left, rounded up: a timer of 2.3 gives 3; CharacterExpression reads it.
    /// </summary>
    public static int currentcarrots = 0;
    public AudioClip DashSound;
    /// <summary>
    /// Level speed saved by SetOn and restored by SetOff.
    /// </summary>
    private float levelinitfactor;
    private float timer;
    // Use this for initialization
    void Start()
    {
        TikRef = GameObject.Find("tik");
    }
    public void CallBoost()
    {
        var trackers = GameMissionManager.Instance.GetActiveMissionTrackersByType<UsePowerupTimesTracker>();
        if (null != trackers && trackers.Count > 0)
        {
            foreach (UsePowerupTimesTracker item in trackers)
            {
                item.UpdateTracker(1, PowerUp.CurrentPowerupType.Dash);
            }
        }
        PowerupSpawner.shouldspawn = false;
        PowerupSpawnerRefernce.GetComponent<PowerupSpawner>().DeactivatePowerup();
        // The timer is reset before Boost checks IsBoostOn, so a call during a running boost
        // refills the running loop's timer even though the new coroutine does nothing; a missing
        // key gives 0, so SetOn and SetOff run in the same frame.
        timer = PlayerPrefs.GetInt("Dash");
        StartCoroutine(Boost());
    }

    public IEnumerator Boost()
    {
        if (!IsBoostOn)
        {
            SetOn();
            while (timer > 0)
            {
                Dash();
                yield return 0;
            }
            SetOff();
        }
    }

    public void SetOn()
    {
        PersistentSingleton<SoundManager>.Instance.PlaySound(DashSound, transform.position);
        TikRef.GetComponentInChildren<ParticleSystem>().Play();
        RedFlash.SetActive(true);
        BoostButton = ScriptCollection.GetActivePowerUp();
        TikRef.GetComponent<Animator>().speed = 1.5f;
        IsBoostOn = true;
        Tak.shouldcallzoom = false;
        ScriptCollection.BlockPowerup();
        if (MyEnemy.shouldcalltak && !Tak.hasbeenhit)
        {
            TakRef.gameObject.GetComponent<Tak>().StopAllCoroutines();
        }
        TakRef.gameObject.GetComponent<Tak>().CallGoAway(0.5f);
        // The speed is saved before being changed so that SetOff can restore it. SetValues divides
        // both spawn frequencies by 1.5 and SetOff multiplies them back, so 3 becomes 2 and
        // returns to 3.
        levelinitfactor = LevelMover.factor;
        SetValues(1.5f, 1.5f);
        MyEnemy.shouldcalltak = false;
        LevelMover.factor = levelinitfactor * 1.5f;
        // The background is kept at 1.42 times the level speed, the same ratio SetOff restores.
        BgMover.factor = (LevelMover.factor) * 1.42f;
        var trackers = GameMissionManager.Instance.GetActiveMissionTrackersByType<PowerupDistanceTracker>();
        if (null != trackers && trackers.Count > 0)
        {
            foreach (PowerupDistanceTracker item in trackers)
            {
                item.InitTracker((long)LevelHandler.DistanceCovered, PowerUp.CurrentPowerupType.Dash);
            }
        }
    }

    /// <summary>
    /// Called every frame of the boost. It re-applies invulnerability and sets the fill to timer
    /// divided by the full duration: with a 5-second dash and 2.5 seconds left, the fill is 0.5.
    /// </summary>
    public void Dash()
    {
        LevelManager.Instance.Players[0].GetComponent<Health>().Invulnerable = true;
        timer -= Time.deltaTime;
        BoostButton.rectTransform.GetChild(0).GetComponent<Image>().fillAmount = timer / PlayerPrefs.GetInt("Dash");
        SetFlash();
        currentcarrots = (int)Math.Ceiling(timer);
        var trackers = GameMissionManager.Instance.GetActiveMissionTrackersByType<PowerupDistanceTracker>();
        if (null != trackers && trackers.Count > 0)
        {
            foreach (PowerupDistanceTracker item in trackers)
            {
                item.UpdateTracker((long)LevelHandler.DistanceCovered, PowerUp.CurrentPowerupType.Dash);
            }
        }
    }

    /// <summary>
    /// Invulnerability is cleared two seconds later by a coroutine, not here, so the player stays
    /// protected briefly after normal speed returns.
    /// </summary>
    public void SetOff()
    {
        RedFlash.SetActive(false);
        SpawnerParent.bgspawnfrequency *= 1.5f;
        SpawnerParent.platformspawnfrequency *= 1.5f;
        LevelMover.factor = levelinitfactor;
        BgMover.factor = (LevelMover.factor) * 1.42f;
        ScriptCollection.ReleasePowerup();
        ScriptCollection.SetPowerup(PowerUp.CurrentPowerupType.None);
        MyEnemy.shouldcalltak = true;
        PowerupSpawner.shouldspawn = true;
        StartCoroutine(SetOffInvulenrable());
        IsBoostOn = false;
        TikRef.GetComponent<Animator>().speed = 1f;
        Tak.shouldcallzoom = true;
        TakRef.gameObject.GetComponent<Tak>().ZoomIn();
        TikRef.GetComponentInChildren<ParticleSystem>().Stop();
    }

    IEnumerator SetOffInvulenrable()
    {
        yield return new WaitForSeconds(2f);
        LevelManager.Instance.Players[0].GetComponent<Health>().Invulnerable = false;
    }

    public void SetValues(float bgvalue, float platformvalue)
    {
        SpawnerParent.bgspawnfrequency /= bgvalue;
        SpawnerParent.platformspawnfrequency /= platformvalue;
    }

    /// <summary>
    /// The animator runs at 0.5 while the fill is above half and at 1 below half; a fill of exactly
    /// 0.5 keeps the previous speed.
    /// </summary>
    public void SetFlash()
    {
        if (BoostButton.rectTransform.GetChild(0).GetComponent<Image>().fillAmount > 0.5f)
        {
            RedFlash.GetComponent<Animator>().speed = 0.5f;
        }
        else if (BoostButton.rectTransform.GetChild(0).GetComponent<Image>().fillAmount < 0.5f)
        {
            RedFlash.GetComponent<Animator>().speed = 1f;
        }
    }
}
