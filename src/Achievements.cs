/*
 * Keeps gameplay counters in static fields, tests each one against a fixed target after every
 * increment, and reports matching achievements through Unity's Social API. Gameplay code calls an
 * Update method, which bumps a counter and calls the matching Check method. A Check that sees its
 * exact target calls SetAchievement, which logs a label and reports full progress only for an
 * authenticated user. Only three lifetime counters persist, through LoadPrefs and SavePrefs. The
 * per-run counters live in memory and are zeroed only by the Reset methods; all state is static
 * and shared across scenes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;

public class Achievements : MonoBehaviour {

    /// <summary>
    /// Per-run counters are never written to PlayerPrefs, so they start at zero each launch and
    /// otherwise carry over until their Reset method runs.
    /// </summary>
    public static int carrotscollectedinonerun;
    public static int carrotscollectedinonerunObstacle;
    public static int carrotscollectedoverall;
    public static int overalldistance;
    public static int overalldistanceinOnerun;
    public static int overalldistanceinOnerunObstacle;
    public static int Jumps;
    public static int PowerupsinOneRun;
    public static int UpgradePowerup;
    public static int ThrowCarrotNumber;
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so a first launch starts all three lifetime
    /// counters at zero; per-run counters are not touched.
    /// </summary>
    public static void LoadPrefs()
    {
        Debug.Log("Loading Prefs for achievements");
        carrotscollectedoverall = PlayerPrefs.GetInt("carrotscollectedoverall");
        overalldistance = PlayerPrefs.GetInt("overalldistance");
        ThrowCarrotNumber = PlayerPrefs.GetInt("ThrowCarrotNumber");
    }

    /// <summary>
    /// Writes only the three lifetime counters; this method does not call PlayerPrefs.Save, so
    /// flushing to disk is left to Unity's normal preference saving.
    /// </summary>
    public static void SavePrefs()
    {
        Debug.Log("Saving Prefs for achievements");
        PlayerPrefs.SetInt("carrotscollectedoverall", carrotscollectedoverall);
        PlayerPrefs.SetInt("overalldistance", overalldistance);
        PlayerPrefs.SetInt("ThrowCarrotNumber", ThrowCarrotNumber);
    }

    /// <summary>
    /// Counts exactly one carrot per call, then re-tests the 150 target.
    /// </summary>
    public static void UpdateCarrotsCollectedinOneRun(int Carrots)
    {
        carrotscollectedinonerun++;
        CheckCarrotsCollectedinOneRun();
    }
    public static void UpdateCarrotsCollectedOverall(int Carrots)
    {
        carrotscollectedoverall++;
        CheckCarrotsCollectedOverall();
    }
    public static void UpdateCarrotsCollectedObstacle(int Carrots)
    {
        carrotscollectedinonerunObstacle++;
        CheckCarrotsCollectedObstacle();
    }
    /// <summary>
    /// Each difference is floored before it is added, so the fraction is dropped per call: 9998
    /// plus a difference of 2.7 gives 10000, which the equality check then reports.
    /// </summary>
    public static void UpdateDistanceOverall(float difference)
    {
        overalldistance += (int)Mathf.Floor(difference);
        CheckDistanceOverall();
    }
    public static void UpdateDistanceinOneRun(float difference)
    {
        overalldistanceinOnerun += (int)Mathf.Floor(difference);
        CheckDistanceinOneRun();
    }
    public static void UpdateDistanceinOneRunObstacle(float difference)
    {
        overalldistanceinOnerunObstacle += (int)Mathf.Floor(difference);
        CheckDistanceinOneRunObstacle();
    }
    /// <summary>
    /// The new count is logged on every jump before the 100-jump test.
    /// </summary>
    public static void UpdateJumpsinOneRun()
    {
        Jumps++;
        Debug.Log(Jumps);
        CheckJumpsinOneRun();
    }
    public static void UpdatePowerupCollectedinOneRun()
    {
        PowerupsinOneRun++;
        CheckPowerupCollectedinOneRun();
    }

    /// <summary>
    /// Has no counter or threshold behind it, so every call reports the achievement again.
    /// </summary>
    public static void UpdateUpgradeAllPowerups()
    {
        SetAchievement("ACHIEVEMENT_ID_GEAR_UP");
        Debug.LogError("All powerups upgraded");
    }

    public static void UpdateThrowCarrots50Times()
    {
        ThrowCarrotNumber++;
        CheckThrowCarrots50Times();
    }

    /// <summary>
    /// Reset methods zero one per-run counter so that the next run's equality checks can fire
    /// again; the lifetime counters have no reset here.
    /// </summary>
    public static void ResetDistanceinOneRun()
    {
        overalldistanceinOnerun = 0;
        Debug.LogError("Distance in one run is reset");
    }

    public static void ResetDistanceinOneRunObstacle()
    {
        overalldistanceinOnerunObstacle = 0;
        Debug.LogError("Reset Distance in OneRun");
    }

    public static void ResetCarrotsCollectedinOneRun()
    {
        carrotscollectedinonerun = 0;
        Debug.LogError("Reset CarrotsCollected in OneRun");
    }

    public static void ResetPowerupCollectedinOneRun()
    {
        PowerupsinOneRun = 0;
        Debug.LogError("Reset Powerup");
    }

    public static void ResetCarrotsCollectedObstacle()
    {
        carrotscollectedinonerunObstacle = 0;
        Debug.LogError("Reset CarrotsCollected in OneRun Obstacle");
    }

    public static void ResetJumpsinOneRun()
    {
        Jumps = 0;
        Debug.LogError("Jumps Reset");
    }

    private void Start () {

    }

    private void Update () {

    }

    /// <summary>
    /// Uses equality, so the report happens on the increment that moves the counter from 149 to
    /// 150; later increments do not repeat it until a reset.
    /// </summary>
    public static void CheckCarrotsCollectedinOneRun()
    {
        if (carrotscollectedinonerun == 150)
        {
            SetAchievement("ACHIEVEMENT_ID_CARROT_LOVER");
            Debug.LogError("CarrotsCollected in OneRun");
        }

    }
    public static void CheckCarrotsCollectedOverall()
    {
        if (carrotscollectedoverall == 1000)
        {
            SetAchievement("ACHIEVEMENT_ID_STOCKING_CARROT_UP");
            Debug.LogError("Overall Achievments Unlocked");
        }

    }
    public static void CheckCarrotsCollectedObstacle()
    {
        if (carrotscollectedinonerunObstacle == 100)
        {
            SetAchievement("ACHIEVEMENT_ID_CARROT_MAGNER");
            Debug.LogError("CarrotsCollected in OneRun Obstacle");
        }
    }
    /// <summary>
    /// The overall distance is loaded from PlayerPrefs, so this target can be reached across many
    /// runs rather than in one.
    /// </summary>
    public static void CheckDistanceOverall()
    {
        if (overalldistance == 10000)
        {
            SetAchievement("ACHIEVEMENT_ID_I_AM_A_PRO");
            Debug.LogError("Distance Covered");
        }

    }
    public static void CheckDistanceinOneRun()
    {
        if (overalldistanceinOnerun == 500)
        {
            SetAchievement("ACHIEVEMENT_ID_MARATHON_RUNNER");
            Debug.LogError("Distance in one run covered");
        }

    }

    public static void CheckDistanceinOneRunObstacle()
    {
        if (overalldistanceinOnerunObstacle == 500)
        {
            SetAchievement("ACHIEVEMENT_ID_NOTHING_CAN_STOP_ME");
            Debug.LogError("Distance in one run  Obstacle covered");
        }
    }
    public static void CheckJumpsinOneRun()
    {
        if (Jumps == 100)
        {
            SetAchievement("ACHIEVEMENT_ID_LETS_NOT_STOP_ME");
            Debug.Log("Jumps achieved");
        }

    }
    public static void CheckPowerupCollectedinOneRun()
    {
        if (PowerupsinOneRun == 15)
        {
            SetAchievement("ACHIEVEMENT_ID_I_LOVE_POWERUPS");
            Debug.LogError("Powerups in one run ");
        }

    }
    public static void CheckUpgradeAllPowerups()
    {
        
    }

    public static void CheckThrowCarrots50Times()
    {
        if (ThrowCarrotNumber == 50)
        {
            SetAchievement("ACHIEVEMENT_ID_BULLS_EYE");
            Debug.Log("Achievemnt throw carrots");
        }
    }

    /// <summary>
    /// The log line is written on every call, but the score is sent only when signed in, and the
    /// result callback ignores success or failure.
    /// </summary>
    public static void CheckLeaderBoard(int score)
    {
        Debug.LogError("Leaderboard Checked " + score);
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, "LEADERBOARD_ID_LIFETIME_DISTANCE", success => { });
        }
    }

    /// <summary>
    /// The switch only picks a readable label for the log; an unlisted key leaves the label empty
    /// but is still reported with its own key.
    /// </summary>
    public static void SetAchievement(string key)
    {
        string name = string.Empty;
        switch (key)
        {
            case "ACHIEVEMENT_ID_BULLS_EYE":
                name = "BullsEye";
                break;
            case "ACHIEVEMENT_ID_I_LOVE_POWERUPS":
                name = "I Love Powerups";
                break;
            case "ACHIEVEMENT_ID_I_AM_A_PRO":
                name = "I am a pro";
                break;
            case "ACHIEVEMENT_ID_CARROT_MAGNER":
                name = "Carrot Magner";
                break;
            case "ACHIEVEMENT_ID_LETS_NOT_STOP_ME":
                name = "Hop like a rabbit";
                break;
            case "ACHIEVEMENT_ID_NOTHING_CAN_STOP_ME":
                name = "Nothing can stop me";
                break;
            case "ACHIEVEMENT_ID_MARATHON_RUNNER":
                name = "Marathon Runner";
                break;
            case "ACHIEVEMENT_ID_GEAR_UP":
                name = "All geared up";
                break;
            case "ACHIEVEMENT_ID_STOCKING_CARROT_UP":
                name = "Stocking carrots up";
                break;
            case "ACHIEVEMENT_ID_CARROT_LOVER":
                name = "carrot lover";
                break;
        }
        
        Debug.Log("Achievement Unlocked - " + name);
        // Progress 100 marks the achievement complete; when the user is not authenticated nothing
        // is queued, so the unlock is not reported later by this method.
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(key, 100, success => { });
        }
    }
}
