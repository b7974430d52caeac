/*
 * Drives the character that chases the player. It drifts left out of view, runs forward on
 * request, falls back when hit, and shows a distance bubble. Public static flags carry state
 * between this class and other scripts such as MyEnemy and the carrot meter, and Start resets them
 * for a new run. Coroutines move it by nudging localPosition in fixed steps, while ZoomIn and
 * ZoomOut change the main camera's minimum zoom. Update clamps x back to -75 whenever it passes
 * -74, and SetDistanceofTak runs once a second to refresh the distance label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.CorgiEngine;
using System;
using UnityEngine.UI;

public class Tak : MonoBehaviour
{
    [Tooltip("Zoom out paramaters when Tik is hit by obstacle and Tak goes out of screen")]
    public float Zoomout;
    [Tooltip("Zoom out paramaters when Tik is hit by obstacle and Tak goes out of screen")]
    public float Zoomin;
    [Tooltip("Zoom out paramaters when Tik is hit by obstacle and Tak goes out of screen")]
    public float ZoomSpeed;
    /// <summary>
    /// GoAway reads this flag to choose between zooming in and zooming out; Start and SetRightFunc
    /// both set it to true.
    /// </summary>
    public static bool shouldcallzoom=false;
    /// <summary>
    /// SetRightFunc sets this flag, and ComeAhead uses it up once, starting the fiery animation and
    /// clearing it.
    /// </summary>
    public static bool FieryHead=false;
    public AudioClip AbilityStartSfx;
    public static bool MoveAhead = false;
    public static bool hurt = false;
    public static bool hasbeenhit = false;
    [Tooltip("References for the Distance bubble and the Flash behind it")]
    public GameObject Bubble;
    [Tooltip("References for the Distance bubble and the Flash behind it")]
    public GameObject TakFlash;
    private float newPosition;
    private float oldPosition;
    private GameObject Tik;

    void Start()
    {
        FieryHead = false;
        GetComponent<Animator>().SetBool("Idle", true);
        hasbeenhit = false;
        MyEnemy.shouldcalltak = true;
        hurt = true;
        CallGoAway(5f);
        Tik = LevelManager.Instance.Players[0].gameObject;
        shouldcallzoom = true;
        // Distance updates start after 2 seconds and repeat every second of scaled time.
        InvokeRepeating("SetDistanceofTak", 2f, 1f);
    }
    private IEnumerator GoAway(float goawaytime)
    {
        yield return new WaitForSeconds(goawaytime);
        if (shouldcallzoom)
        {
            ZoomIn();
        }
        else
        {
            ZoomOut();
        }
        // 120 steps of 0.1 units, one every 0.1 seconds, move the character 12 units left over
        // about 12 seconds.
        for (int i = 0; i < 120; i++)
        {
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x - 0.1f, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }
    public IEnumerator ComeAhead()
    {
        if (Tak.FieryHead)
        {
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Fiery", true);
            FieryHead = false;
        }
        else
        {
            GetComponent<Animator>().SetBool("Idle", true);
            GetComponent<Animator>().SetBool("Fiery", false);
        }
        // 36 steps of 0.3 units move the character 10.8 units right over about 3.6 seconds. On the
        // 13th step (i == 12) the camera zooms out and the ability sound plays.
        for (int i = 0; i < 36; i++)
        {
            if (i == 12)
            {
                ZoomOut();
                SoundManager.Instance.PlaySound(AbilityStartSfx, transform.position, false);
            }
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + 0.3f, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }
    private void CallShot()
    {
        GetComponent<Animator>().SetBool("Idle", false);
        GetComponent<Animator>().SetBool("Shoot", true);
        GetComponent<Animator>().SetBool("Fiery", false);
        gameObject.GetComponent<CharacterHandleWeapon>().ShootStart();
    }
    private IEnumerator CallShotTak()
    {
        yield return new WaitForSeconds(2f);
    }
    public void CallComeAhead()
    {
        StartCoroutine(ComeAhead());
    }
    public void CallGoAway(float time)
    {
        StartCoroutine(GoAway(time));
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 16)
        {
            MyEnemy.shouldcalltak = false;
            // Stopping all coroutines cancels any GoAway or ComeAhead still moving the character
            // before the immediate GoAway starts, so two movements do not stack. The repeating
            // distance update is an Invoke and keeps running.
            StopAllCoroutines();
            CallGoAway(0);
            GetComponent<Animator>().SetBool("Catch", true);
            Debug.Log(GetComponent<Animator>().GetBool("Catch"));
            StartCoroutine(SetRight());
        }
    }
    public void CallCarrotHit()
    {
        MyEnemy.shouldcalltak = false;
        StopAllCoroutines();
        hasbeenhit = true;
        GetComponent<Animator>().SetBool("Catch", true);
        GetComponent<Animator>().SetBool("Idle", false);
        CallGoAway(0);
        Debug.Log(GetComponent<Animator>().GetBool("Catch"));
        StartCoroutine(SetRight());
    }
    public IEnumerator SetRight()
    {
        // The wait in seconds comes from the stored integer preference Throw. With 3 stored the
        // character recovers after 3 seconds; with nothing stored GetInt returns 0.
        yield return new WaitForSeconds(PlayerPrefs.GetInt("Throw"));
        SetRightFunc();
    }
    public void SetRightFunc()
    {
        hasbeenhit = false;
        GetComponent<Animator>().SetBool("Catch", false);
        FieryHead = true;
        shouldcallzoom = true;
        // While the boost is on, the enemy flag and the zoom-in are left as they are, so the chase
        // does not resume yet.
        if (!Carrot_o_Meter.IsBoostOn)
        {
            MyEnemy.shouldcalltak = true;
            ZoomIn();
        }
    }
    private void SetDistanceofTak()
    {
        // The bubble shows only while the character is left of x -84.9. Each tick compares x with
        // the last tick. If x is unchanged, oldvalue goes up by one, and the label is refreshed
        // only from even values below 50, so 10 shows 12m and the shown figure climbs by 2 every
        // other tick. If x moved right, oldvalue is divided by 1.5 and floored, so 30 becomes 20.
        // If x moved left, the value is recomputed as the player's x minus this x minus 2.
        if (gameObject.transform.localPosition.x < -84.9)
        {
            newPosition = gameObject.transform.localPosition.x;
            if (oldPosition == newPosition)
            {
                if (oldvalue < 50)
                {
                    if ((oldvalue % 2) == 0)
                    {
                        oldvalue++;
                        Distance.text = (oldvalue + 1).ToString() + "m";
                    }
                    else
                    {
                        oldvalue++;
                    }
                }
            }
            else if (newPosition > oldPosition)
            {
                oldvalue = (int)Math.Floor((oldvalue / 1.5f));
                Distance.text = oldvalue + "m";
            }
            else
            {
                Distance.text = (((int)Tik.transform.localPosition.x - (int)gameObject.transform.localPosition.x - 2)) + "m";
                oldvalue = ((int)Tik.transform.localPosition.x - (int)gameObject.transform.localPosition.x - 2);
            }
            Bubble.SetActive(true);
            if (oldvalue < 25)
            {
                TakFlash.GetComponent<Image>().enabled = true;
            }
            else
            {
                TakFlash.GetComponent<Image>().enabled = false;
            }
            oldPosition = newPosition;
        }
        else
        {
            Bubble.SetActive(false);
            TakFlash.GetComponent<Image>().enabled = false;
        }
    }
    public void ZoomOut()
    {
        // ZoomOut and ZoomIn differ only in which configured value becomes the camera's
        // MinimumZoom; both also set the camera's zoom speed.
        Camera.main.gameObject.GetComponent<CameraController>().ZoomSpeed = ZoomSpeed;
        Camera.main.gameObject.GetComponent<CameraController>().MinimumZoom = Zoomout;
    }
    public void ZoomIn()
    {
        Camera.main.gameObject.GetComponent<CameraController>().ZoomSpeed = ZoomSpeed;
        Camera.main.gameObject.GetComponent<CameraController>().MinimumZoom = Zoomin;
    }
    public Text Distance;
    private int oldvalue;
    private int newvalue;
    void Update()
    {
        if (this.transform.localPosition.x > -74f)
        {
            this.transform.localPosition = new Vector3(-75, this.transform.localPosition.y, this.transform.localPosition.z);
        }
    }
}
