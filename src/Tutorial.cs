/*
 * Runs a step-by-step in-game tutorial. Each step shows a panel, freezes time by setting timeScale
 * to 0 and sets the static TutPaused flag. A matching Close method hides the panel, restores time
 * and advances currentindex. StartTutorial picks the step from currentindex, so it has to be
 * called again after each Close to show the next step. The jump steps use jumpno to tell a single
 * jump from a double jump. The last step, or a confirmed skip, saves completion and loads the next
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.CorgiEngine;

public class Tutorial : MonoBehaviour
{
    public GameObject[] TutorialList;
    public GameObject PauseButton;
    public GameObject SkipButton;
    public GameObject GameIntro;
    public GameObject Carrottutorial;
    public GameObject JumpTutorial;
    public GameObject DoubleJumpTutorial;
    public GameObject ObstacleTutorial;
    public GameObject TrapTutorial;
    public GameObject DashPowerup;
    public GameObject DashpowerupButtonTutorial;
    public GameObject FlyPowerTutorial;
    public GameObject SwipeflyPowerTutorial;
    public GameObject ThrowCarrotTutorial;
    public GameObject endOfTutorial;
    public GameObject Tik;
    /// <summary>
    /// currentindex starts at -1 for the intro. Values 0 to 9 map to steps in StartTutorial, and
    /// any other value shows nothing.
    /// </summary>
    public int currentindex;
    public static bool TutPaused = false;
    private CharacterJump mJumpAbility;    
    /// <summary>
    /// jumpno is 1 once the jump panel opens, 2 after it closes, 3 while the double jump panel is
    /// open and 4 after that panel closes.
    /// </summary>
    private int jumpno;

    IEnumerator Start()
    {
            Tik = GameObject.Find("tik");
            mJumpAbility = Tik.GetComponent<CharacterJump>();
            currentindex = -1;
            TutPaused = false;
            // The chasing character is sent away at once, so it is off the course while the
            // tutorial runs.
            GameObject.Find("Tak").GetComponent<Tak>().CallGoAway(0);
            // A realtime wait keeps this one-second delay independent of timeScale.
            yield return new WaitForSecondsRealtime(1f);
            StartTutorial();       
    }
    public void StartTutorial()
    {
        switch (currentindex)
        {
            case -1:
                GameIntroTut();
                break;
            case 0:
                CollectCarrot();
                break;
            case 1:
                OpenJump();
                break;
            case 2:
                OpenDoubleJump();
                break;
            case 3:
                OpenObstacleTutorial();
                break;
            case 4:
                OpenDashPowerup();
                break;
            case 5:
                OpenDashPowerupButton();
                break;
            case 6:
                OpenFlyPowerupButton();
                break;
            case 7:
                OpenSwipeFlyPowerupButton();
                break;
            case 8:
                OpenthrowCarrotPowerupButton();
                break;
            case 9:
                OpenTutorialButton();
                break;
            // Index 10 and above, reached once the last step closes, lands here and does nothing.
            // OpenTrapTutorial has no case in this switch.
            default:
                break;
        }
    }
    /// <summary>
    /// The final step freezes time behind the end panel, and CloseTutorialButton then finishes the
    /// tutorial.
    /// </summary>
    public void OpenTutorialButton()
    {
        PauseButton.SetActive(false);
        endOfTutorial.SetActive(true);
        TogglePause();
        Time.timeScale=0;
        TutPaused = true;
    }
    /// <summary>
    /// Ends the tutorial: stores 1 under the Tutorial preference, sets the static completion flag
    /// and loads the Mesa4 scene. A confirmed skip runs this too.
    /// </summary>
    public void CloseTutorialButton()
    {
        PauseButton.SetActive(true);
        Time.timeScale = 1;
        TutPaused = false;
        endOfTutorial.SetActive(false);
        TogglePause();
        currentindex++;
        PlayerPrefs.SetInt("Tutorial", 1);
        GameMissionManager.IsTutorialCompleted = true;
        LoadingSceneManager.LoadScene("Mesa4");
    }
    public void OpenthrowCarrotPowerupButton()
    {
        SkipButton.SetActive(true);
        PauseButton.SetActive(false);
        ThrowCarrotTutorial.SetActive(true);
        TogglePause();
        Time.timeScale = 0;
        TutPaused = true;
    }
    public void ClosethrowCarrotPowerupButton()
    {
        SkipButton.SetActive(false);
        PauseButton.SetActive(true);
        Time.timeScale = 1;
        TutPaused = false;
        ThrowCarrotTutorial.SetActive(false);
        TogglePause();
        currentindex++;
    }
    public void OpenSwipeFlyPowerupButton()
    {
        SkipButton.SetActive(true);
        PauseButton.SetActive(false);
        SwipeflyPowerTutorial.SetActive(true);
        TogglePause();
        Time.timeScale = 0;
        TutPaused = true;
    }
    public void CloseSwipeFlyPowerupButton()
    {
        SkipButton.SetActive(false);
        PauseButton.SetActive(true);
        Time.timeScale = 1;
        TutPaused = false;
        SwipeflyPowerTutorial.SetActive(false);
        TogglePause();
        currentindex++;
    }
    public void OpenFlyPowerupButton()
    {
        SkipButton.SetActive(true);
        PauseButton.SetActive(false);
        FlyPowerTutorial.SetActive(true);
        TogglePause();
        Time.timeScale = 0;
        TutPaused = true;
    }
    public void CloseFlyPowerupButton()
    {
        SkipButton.SetActive(false);
        PauseButton.SetActive(true);
        Time.timeScale = 1;
        TutPaused = false;
        FlyPowerTutorial.SetActive(false);
        TogglePause();
        currentindex++;
    }
    void GameIntroTut()
    {
        // ToggleJumpAbilty flips the permission, so the intro and OpenJump each flip it once. If
        // jumping starts permitted, it stays off from the intro until the jump step.
        ToggleJumpAbilty();
        GameIntro.SetActive(true);
        Time.timeScale = 0;
        TutPaused = true;
        PauseButton.SetActive(false);
    }
    public void CloseGameIntroTut()
    {
        PauseButton.SetActive(true);
        Time.timeScale = 1;
        TutPaused = false;
        GameIntro.SetActive(false);
        currentindex++;
    }
    /// <summary>
    /// From this step on, each step also shows the skip button and hides it again when it closes.
    /// </summary>
    void CollectCarrot()
    {
        PauseButton.SetActive(false);
        SkipButton.SetActive(true);
        Carrottutorial.SetActive(true);
        TogglePause();
        Time.timeScale = 0;
        TutPaused = true;
    }
    public void CloseCarrot()
    {
        PauseButton.SetActive(true);
        SkipButton.SetActive(false);
        Time.timeScale = 1;
        TutPaused = false;
        Carrottutorial.SetActive(false);
        TogglePause();
        currentindex++;
    }
    public void TogglePause()
    {
    }
    public void OpenJump()
    {
        PauseButton.SetActive(false);
        SkipButton.SetActive(true);
        Debug.LogError("Hello");
        ToggleJumpAbilty();
        JumpTutorial.SetActive(true);
        TogglePause();
        Time.timeScale = 0;
        Tik.GetComponent<CorgiController>().State.IsCollidingBelow=false;
        jumpno = 1;
        TutPaused = true;
    }
    /// <summary>
    /// CloseJump serves both jump steps. With jumpno 1 it ends the single jump step and resumes
    /// time. With jumpno 3 it hands off to CloseDoubleJump. With jumpno 2 or 4 it does nothing, so
    /// extra calls are ignored.
    /// </summary>
    public void CloseJump()
    {
        if (jumpno == 1)
        {
            SkipButton.SetActive(false);
            PauseButton.SetActive(true);
            Debug.LogError("JumpDetected");
            JumpTutorial.SetActive(false);
            currentindex++;
            Time.timeScale = 1;
            TutPaused = false;
            jumpno = 2;
        }else if (jumpno == 3)
        {
            Debug.LogError("JumpDetected");

            CloseDoubleJump();
        }
    }
    public void OpenDoubleJump()
    {
        SkipButton.SetActive(true);
        PauseButton.SetActive(false);
            DoubleJumpTutorial.SetActive(true);
            TogglePause();
            Time.timeScale = 0;
            TutPaused = true;
            jumpno = 3;
    }
    public void CloseDoubleJump()
    {
        SkipButton.SetActive(false);
        PauseButton.SetActive(true);
        // The buttons are restored in any case, but time resumes and the step advances only while
        // jumpno is 3. Because jumpno then becomes 4, a repeated call cannot advance currentindex
        // twice.
        if (jumpno == 3)
        {
            Time.timeScale = 1;
            TutPaused = false;
            DoubleJumpTutorial.SetActive(false);
            TogglePause();
            currentindex++;
            jumpno = 4;
        }
    }
    public void OpenObstacleTutorial()
    {
        SkipButton.SetActive(true);
        PauseButton.SetActive(false);
        ObstacleTutorial.SetActive(true);
        TogglePause();
        Time.timeScale = 0;
        TutPaused = true;
    }
    public void CloseObstacleTutorial()
    {
        SkipButton.SetActive(false);
        PauseButton.SetActive(true);
        Time.timeScale = 1;
        TutPaused = false;
        ObstacleTutorial.SetActive(false);
        TogglePause();
        currentindex++;
    }
    /// <summary>
    /// The trap step pairs its Open and Close like the other steps, but StartTutorial never selects
    /// it.
    /// </summary>
    public void OpenTrapTutorial()
    {
        SkipButton.SetActive(true);
        PauseButton.SetActive(false);
        TrapTutorial.SetActive(true);
        TogglePause();
        Time.timeScale = 0;
        TutPaused = true;
    }
    public void CloseTrapTutorial()
    {
        SkipButton.SetActive(false);
        PauseButton.SetActive(true);
        Time.timeScale = 1;
        TutPaused = false;
        TrapTutorial.SetActive(false);
        TogglePause();
        currentindex++;
    }
    public void OpenDashPowerup()
    {
        SkipButton.SetActive(true);
        PauseButton.SetActive(false);
        DashPowerup.SetActive(true);
        TogglePause();
        Time.timeScale = 0;
        TutPaused = true;
    }
    public void CloseDashPowerup()
    {
        SkipButton.SetActive(false);
        PauseButton.SetActive(true);
        Time.timeScale = 1;
        TutPaused = false;
        DashPowerup.SetActive(false);
        TogglePause();
        currentindex++;
    }
    public void OpenDashPowerupButton()
    {
        SkipButton.SetActive(true);
        PauseButton.SetActive(false);
        DashpowerupButtonTutorial.SetActive(true);
        TogglePause();
        Time.timeScale = 0;
        TutPaused = true;
    }
    public void CloseDashPowerupButton()
    {
        SkipButton.SetActive(false);
        PauseButton.SetActive(true);
        Time.timeScale = 1;
        TutPaused = false;
        DashpowerupButtonTutorial.SetActive(false);
        TogglePause();
        currentindex++;
    }
    /// <summary>
    /// This flips the permission rather than setting it, so calls have to come in pairs to restore
    /// the starting value. It returns early when the player has no CharacterJump.
    /// </summary>
    public void ToggleJumpAbilty()
    {
        if (mJumpAbility==null)
        {
            return;
        }
        if (mJumpAbility.AbilityPermitted)
        {
            mJumpAbility.AbilityPermitted = false;
        }
        else
        {
            mJumpAbility.AbilityPermitted = true;
        }
    }
    public void OnSkipTutorial()
    {
        // The popup reports its result to OnExitPopup. Only a Yes answer ends the tutorial; any
        // other answer leaves it running.
        PopupManager.Instance.ShowPopupYesNo("Do you want to skip tutorial? ",OnExitPopup);
    }
    void OnExitPopup(PopupManager.PopupBtnStates state)
    {
        if(state == PopupManager.PopupBtnStates.YesPressed)
        {
            CloseTutorialButton();
        }
    }
}
