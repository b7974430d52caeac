/*
 * Runs the carrot-throw powerup. CallShoot clears the active powerup, plays the throw sound,
 * counts the throw for the achievement and for any use-powerup mission trackers, then starts
 * CarrotArcs. CarrotArcs first triggers Tak's hit, then flashes each arc object in turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

public class CarrotThrow : MonoBehaviour
{ 
    [Tooltip("Reference of the player")]
    public GameObject Player;
    public GameObject Carrot;
    [Tooltip("Reference of the Parent")]
    public GameObject Parent;
    [Tooltip("Reference of the Tak")]
    public GameObject TakRef;
    [Tooltip("Reference of the flash behind button")]
    public GameObject RedFlash;
    [Tooltip("Reference of the array of carrots")]
    public GameObject[] CarrotArc;
    [Tooltip("Sound of the throwing")]
    public AudioClip ThrowSound;
    [Tooltip("Refernce of the script collection")]
    public GameObject ScriptCollectionReference;
    // Use this for initialization
    void Start()
    {
        // Replaces any inspector value with the scene object named tik, and becomes null if no
        // such object exists.
        Player = GameObject.Find("tik");
    }
    public void CallShoot()
    {
        Tak.shouldcallzoom = false;
        ScriptCollectionReference.GetComponent<PowerUp>().SetPowerup(PowerUp.CurrentPowerupType.None);
        PersistentSingleton<SoundManager>.Instance.PlaySound(ThrowSound, transform.position);
        RedFlash.SetActive(false);
        Achievements.UpdateThrowCarrots50Times();
        // Each active use-powerup tracker receives one use tagged as a thrown carrot; a null or
        // empty list skips this step.
        var trackers = GameMissionManager.Instance.GetActiveMissionTrackersByType<UsePowerupTimesTracker>();
        if (null != trackers && trackers.Count > 0)
        {
            foreach (UsePowerupTimesTracker item in trackers)
            {
                item.UpdateTracker(1, PowerUp.CurrentPowerupType.ThrowingCarrot);
            }
        }

        StartCoroutine(CarrotArcs());
    }

    IEnumerator CarrotArcs()
    {
        TakRef.GetComponent<Tak>().CallCarrotHit();
        // Each element is shown for 0.05 seconds and then all are hidden, so only one is visible
        // at a time; four elements play for about 0.2 seconds.
        for (int i = 0; i < CarrotArc.Length; i++)
        {
            CarrotArc[i].SetActive(true);
            yield return new WaitForSeconds(0.05f);
            CloseAllCarrots();
        }
    }

    void CloseAllCarrots()
    {
        foreach (GameObject item in CarrotArc)
        {
            item.SetActive(false);
        }
    }


}
