/*
 * Countdown shown before play resumes from pause. On enable it counts from countDownFrom down to
 * 1, one number per unitCounterTime of real time, each number growing in from zero scale. After
 * the last number it hides itself, sets timeScale to 1 unless the tutorial holds a pause, unpauses
 * the game and toggles the character pause. If the tutorial is paused it shows the tutorial object
 * again, and finally it raises OnUnPauseReady.
 */
using MoreMountains.CorgiEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnPauseReady : MonoBehaviour
{
    public static Action OnUnPauseReady;

    public Text counterLabel;
    public int countDownFrom;
    public GameObject tutorialObj;
    public float unitCounterTime = 1f;
    public float speed = 10f;

    IEnumerator TickCountDown()
    { 
        // A countDownFrom of 0 or less skips the loop, and play resumes at once.
        for (int i = countDownFrom; i > 0; i--)
        {
            // Each tick resets the label to zero scale and starts a scale coroutine toward full
            // size, so the number grows in.
            var rectTransform = counterLabel.gameObject.GetComponent<RectTransform>();
            rectTransform.localScale = Vector3.zero;
            counterLabel.text = i.ToString();

            StartCoroutine(ScaleObj(
                counterLabel.gameObject, 
                Vector3.one, 
                unitCounterTime, Time.unscaledDeltaTime * speed));

            // The wait is in real time, so the countdown runs even while timeScale is 0.
            yield return new WaitForSecondsRealtime(unitCounterTime);
        }

        gameObject.SetActive(false);
        // While the tutorial holds its own pause, timeScale is left as it is.
        if (!Tutorial.TutPaused)
        {
            Time.timeScale = 1;
        }
        GameManager.Instance.Paused = false;
        LevelManager.Instance.ToggleCharacterPause();

        if (Tutorial.TutPaused)
        {
            if (tutorialObj != null)
                tutorialObj.SetActive(true);
        }

        if(OnUnPauseReady != null)
        {
            OnUnPauseReady();
        }

        yield return null;
    }

    void OnEnable()
    {
        StopCoroutine(TickCountDown());
        StartCoroutine(TickCountDown());
    }
    
    void OnDisable()
    {
        StopCoroutine(TickCountDown());
    }

    IEnumerator ChangeOpacity(MaskableGraphic graphic, float targetOpacity, float time,float deltaTime)
    {
        float lerpTime = 0f;

        while(graphic.color.a != targetOpacity) 
        {
            var col = graphic.color;
            col.a = Mathf.Lerp(col.a, targetOpacity, lerpTime / time);
            graphic.color = col;
            lerpTime += deltaTime;
            yield return null;
        }
        yield return null;
    }

    private IEnumerator ScaleObj(GameObject obj, Vector3 targetScale, float time, float deltaTime)
    {
        float lerpTime = 0f;
        var rectTransform = obj.GetComponent<RectTransform>();
        // The lerp fraction lerpTime / time grows each frame. Vector3.Lerp clamps it to 1, so once
        // lerpTime reaches time the scale equals the target and the loop ends.
        while (Vector3.Distance(rectTransform.localScale, targetScale) != 0)
        {
            rectTransform.localScale = Vector3.Lerp(
                rectTransform.localScale,
                targetScale,
                lerpTime / time);
            
            lerpTime += deltaTime;
            yield return null;
        }
        yield return null;
    }
}
