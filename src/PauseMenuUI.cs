/*
 * Drives the pause menu's two tabs, settings and missions, each opened by a button whose image
 * marks the open tab. On enable it hides the tutorial overlay (while the tutorial holds a pause)
 * and the unpause countdown object. If the tutorial is completed it lists the current mission set
 * and opens the missions tab; otherwise it opens settings and gives the missions button its
 * disabled sprite. Disabling shows the countdown object again. The two toggle methods also serve
 * as button handlers and keep the tab flags, button transitions, panels and sprites in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenuUI : MonoBehaviour
{
    /// <summary>
    /// Sprite for a tab button that is not open; toggledSprite marks the open tab, and
    /// disabledSprite marks the missions button before the tutorial is completed.
    /// </summary>
    public Sprite defaultSprite;
    public Sprite toggledSprite;
    public Sprite disabledSprite;

    private bool settingsToggled;
    private bool missionsToggled;
    public Button settingsToggleBtn;
    public Button missionsToggleBtn;

    public GameObject settingsMenu;
    public GameObject missionsMenu;
    public MissionObj missionDetailsTemplate;
    public GridLayoutGroup missionDetailsGrid;

    public GameObject tutorialObj;

    /// <summary>
    /// Countdown object that is hidden while the menu is open and shown when the menu is disabled,
    /// so play resumes through its countdown.
    /// </summary>
    public GameObject unpauseReady;

    void OnEnable()
    {
        if (Tutorial.TutPaused)
        {
            if (tutorialObj != null)
                tutorialObj.SetActive(false);
        }

        if (unpauseReady != null)
            unpauseReady.SetActive(false);

        if (GameMissionManager.IsTutorialCompleted)
        {
            missionsToggleBtn.interactable = true;
            SetActiveMissionsetDetails(GameMissionManager.Instance.CurrMissionSetIdx);
            OnMissionsToggled();
        }
        else
        {
            missionsToggleBtn.interactable = false;
            OnSettingsToggled();
            // targetGraphic is cast to Image here and in both toggles, so each toggle button's
            // target graphic must be an Image or the cast throws.
            Image missionImg = (Image)missionsToggleBtn.targetGraphic;
            missionImg.sprite = disabledSprite;
        }
    }

    void OnDisable()
    {
        if (unpauseReady != null)
            unpauseReady.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the mission grid for mission set setIdx of the current tier by clearing old rows
    /// and adding one row per mission. It does nothing when setIdx is past the end of the tier's
    /// list or that set is null.
    /// </summary>
    void SetActiveMissionsetDetails(int setIdx)
    {
        var tierSetList = GameMissionManager.Instance.TierSetData
                .tierSet[GameMissionManager.Instance.CurrTierIdx]
                    .missionSet;

        if (tierSetList != null && tierSetList.Count > setIdx && tierSetList[setIdx] != null)
        {
            foreach (Transform child in missionDetailsGrid.transform)
            {
                // Destroy takes effect at the end of the frame, so old and new rows share the grid
                // for the rest of this frame.
                Destroy(child.gameObject);
            }

            for (int i = 0; i < tierSetList[setIdx].missions.Count; i++)
            {
                var missionObj = Instantiate(
                    missionDetailsTemplate,
                    missionDetailsGrid.transform
                );
            
                // A mission counts as over when its set comes before the current set (for example
                // set 0 while the current index is 2), or when the active tracker at the same
                // position reports it over.
                bool isOver = (setIdx < GameMissionManager.Instance.CurrMissionSetIdx) ||
                                GameMissionManager.Instance.ActiveMissionsTrackers[i].IsOver;

                string completeDes = GameMissionManager.Instance.GetMissionDescription(tierSetList[setIdx].missions[i]);
                if (!isOver)
                {
                    string leftDes =
                        GameMissionManager.Instance.GetTrackerLeftDescription(
                            GameMissionManager.Instance.ActiveMissionsTrackers[i]
                        );
                    // A mission still running gets the tracker's remaining-progress text appended
                    // inside a rich-text color tag.
                    completeDes += "<color=#FFED00FF> " +
                                leftDes +
                                "</color>";
                }
                missionObj.Init(
                    completeDes
                    , isOver
                );
            }
        }
    }

    public void OnSettingsToggled()
    {
        // The open tab's button uses no transition, so hover or press sprites do not replace its
        // toggled sprite; the other button keeps sprite swapping.
        settingsToggleBtn.transition = Selectable.Transition.None;
        missionsToggleBtn.transition = Selectable.Transition.SpriteSwap;

        settingsToggled = true;
        missionsToggled = false;

        missionsMenu.gameObject.SetActive(false);
        settingsMenu.gameObject.SetActive(true);

        Image settingsImg = (Image)settingsToggleBtn.targetGraphic;
        settingsImg.sprite = toggledSprite;

        // Before the tutorial is completed, the missions button keeps the disabled sprite set in
        // OnEnable.
        if (GameMissionManager.IsTutorialCompleted)
        {
            Image missionImg = (Image)missionsToggleBtn.targetGraphic;
            missionImg.sprite = defaultSprite;
        }

    }

    public void OnMissionsToggled()
    {
        settingsToggleBtn.transition = Selectable.Transition.SpriteSwap;
        missionsToggleBtn.transition = Selectable.Transition.None;

        settingsToggled = false;
        missionsToggled = true;

        missionsMenu.gameObject.SetActive(true);
        settingsMenu.gameObject.SetActive(false);

        Image settingsImg = (Image)settingsToggleBtn.targetGraphic;
        settingsImg.sprite = defaultSprite;

        Image missionImg = (Image)missionsToggleBtn.targetGraphic;
        missionImg.sprite = toggledSprite;
    }
}
