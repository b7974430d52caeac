/*
 * Represents one mission set button in the panel's grid. Init numbers its label and applies a
 * state. Selecting the toggle raises the static OnToggle with the set index, which
 * MissionSystemPanel uses to show that set's missions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MissonSetObj : MonoBehaviour
{
    #region Member vars
    /// <summary>
    /// Static, so every set item raises the same event and one subscriber handles all of them.
    /// </summary>
    public static Action<int> OnToggle;

    [Header("Normal Toggle Sprite")]
    public Sprite toggleOff;
    public Sprite toggleOn;
    public Sprite completed;

    [Header("Locked Sprite")]
    public Text lockedMissionSet;
    public Image lockedIcon;
    public Image unlockedIcon;
    public Image toggleBtnTarget;
    public Toggle toggleBtn;
    public Text missionSet;

    int index;
    MissonSetObjStates state;
    #endregion

    #region Public methods
    public void Init(int idx, MissonSetObjStates state)
    {
        index = idx;
        gameObject.SetActive(true);
        // The label's current text is the format string; after Init the label holds the result, so
        // a fresh instance can be numbered only once.
        string des = missionSet.text;
        des = string.Format(des, (idx + 1).ToString());
        missionSet.text = des;
        lockedMissionSet.text = des;
        SetState(state);
    }

    public void OnSetButton(bool value)
    {
        if (value)
        {
            toggleBtnTarget.sprite = toggleOn;
            // The transition is turned off while the set is selected, so the toggleOn sprite is
            // not swapped back.
            toggleBtn.transition = Selectable.Transition.None;
            OnToggle?.Invoke(index);
        }
        else
        {
            toggleBtn.transition = Selectable.Transition.SpriteSwap;
            // A deselected completed set keeps the completed sprite instead of the plain off
            // sprite.
            toggleBtnTarget.sprite = state == MissonSetObjStates.COMPLETED ? completed : toggleOff;
        }
    }

    public void SetState(MissonSetObjStates state)
    {
        // Resets to the unlocked defaults first; the switch then applies only what differs for the
        // given state.
        this.state = state;
        missionSet.gameObject.SetActive(true);
        lockedMissionSet.gameObject.SetActive(false);
        toggleBtnTarget.sprite = toggleOff;
        toggleBtn.interactable = true;
        lockedIcon.gameObject.SetActive(false);

        switch (state)
        {
            case MissonSetObjStates.ACTIVE:
                toggleBtnTarget.sprite = toggleOn;
                toggleBtn.isOn = true;
                break;

            case MissonSetObjStates.COMPLETED:
                toggleBtnTarget.sprite = completed;
                toggleBtn.isOn = false;
                break;

            case MissonSetObjStates.LOCKED:
                // A locked set cannot be selected, and it shows the separate locked label and
                // icon.
                toggleBtn.interactable = false;
                lockedIcon.gameObject.SetActive(true);
                missionSet.gameObject.SetActive(false);
                lockedMissionSet.gameObject.SetActive(true);
                break;
        }
    }
    #endregion
}
