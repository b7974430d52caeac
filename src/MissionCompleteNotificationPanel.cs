/*
 * Slides a "mission completed" banner into view whenever GameMissionManager reports a finished
 * mission, holds it there, then slides it out and hides it. SetNotification fills the text and
 * starts AnimateDisplay. When AnimateDisplay ends it raises OnTransitionComplete, which Start
 * wires to SetDisabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionCompleteNotificationPanel : MonoBehaviour
{
    #region Events
    public Action OnTransitionComplete;
    #endregion

    #region Member vars
    public Text missionText;
    #endregion

    #region Private vars
    RectTransform rectTransform;
    /// <summary>
    /// Anchored positions: the hidden position above the screen at 550 and the shown position at
    /// 320.
    /// </summary>
    Vector3 initialPos = new Vector3(0.0f, 550.0f, 0.0f);
    Vector3 finalPos = new Vector3(0.0f, 320.0f, 0.0f);
    #endregion

    #region Unity methods
    void Start ()
    {
        rectTransform = GetComponent<RectTransform>();
        GameMissionManager.Instance.OnMissionOver += SetNotification;
        // Hiding the banner in Start keeps the event subscription alive, so SetNotification can
        // reactivate it later.
        SetDisabled();
        OnTransitionComplete += SetDisabled;
    }

    private void OnDestroy()
    {
        GameMissionManager.Instance.OnMissionOver -= SetNotification;
        OnTransitionComplete -= SetDisabled;
    }

    private void SetDisabled()
    {
        gameObject.SetActive(false);
    }
    #endregion

    #region Public methods
    
    public void SetNotification(GameMissionData mData)
    {
        gameObject.SetActive(true);
        missionText.text = GameMissionManager.Instance.GetMissionDescription(mData) + "<color=#FFED00FF> \n COMPLETED!</color>";
        StartCoroutine(AnimateDisplay());
    }
    #endregion

    private IEnumerator AnimateDisplay()
    {
        float time = 0.0f;
        // Each frame moves from the current position toward the target by a growing fraction,
        // which gives an ease-out. The fraction reaches 1 after at most two unscaled seconds, so
        // the loop ends even while the time scale is 0.
        while(Vector3.Distance(rectTransform.anchoredPosition, finalPos) > 1.0f)
        {
            rectTransform.anchoredPosition = Vector3.Lerp(rectTransform.anchoredPosition, finalPos, time);
            time += Time.unscaledDeltaTime * 0.5f;
            yield return null;
        }

        time = 0.0f;
        // The banner stays visible for three real seconds before leaving.
        yield return new WaitForSecondsRealtime(3.0f);
        while (Vector3.Distance(rectTransform.anchoredPosition, initialPos) > 1.0f)
        {
            rectTransform.anchoredPosition = Vector3.Lerp(rectTransform.anchoredPosition, initialPos, time);
            time += Time.unscaledDeltaTime * 0.5f;
            yield return null;
        }

        OnTransitionComplete?.Invoke();
        yield return 0;
    }
}
