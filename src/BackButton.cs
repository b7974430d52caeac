/*
 * Handles the Android back key, which arrives as Escape, by closing the topmost tracked UI panel
 * or, when no panel is open, by offering to quit or pausing the game, depending on the scene.
 * Panels are tracked on a static stack exposed through StackedObjs. ProcessBackKey first discards
 * destroyed or hidden entries, then chooses an action from the scene name and the top panel's
 * name. Some exits show an interstitial ad with a yes/no popup, whose answers come back to
 * OnGamQuitPopup and OnMiniGameQuit. The EULA, the loading screen and CanBackKeyWork block the key
 * and show a toast instead.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using RGPlugins.AdMediation;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButton : MonoBehaviour
{
#region PUBLIC_VARS

#endregion

#region PRIVATE_VARS
    /// <summary>
    /// Static, so it survives scene loads; entries left from an old scene become destroyed objects,
    /// which ProcessBackKey prunes.
    /// </summary>
    private static Stack<GameObject> mStackedObjs = new Stack<GameObject>();
    private int currentindex;
    private string backToastMessage = "Back key will not work on this screen";
    /// <summary>
    /// Raised after the back key closes a panel whose name contains GameOver.
    /// </summary>
    public static System.Action OnResultScreenBackPressed;
    /// <summary>
    /// When false, each back press only shows the toast, although pruning of the stack still
    /// happens first.
    /// </summary>
    public static bool CanBackKeyWork = true;
#endregion

#region PROPERTIES
    public static Stack<GameObject> StackedObjs
    {
        get
        {
            return mStackedObjs;
        }
    }
#endregion

#region PUBLIC_FUNCTIONS
    public void Exit()
    {
        Application.Quit();
    }
#endregion

#region PRIVATE_FUNCTIONS
    /// <summary>
    /// All work runs in the first frame before the yield, so this behaves like a plain method
    /// started as a coroutine.
    /// </summary>
    private IEnumerator ProcessBackKey()
    {
        // Unity's == treats destroyed objects as null, so this drops panels that were destroyed or
        // deactivated by other code, leaving a visible panel on top or an empty stack.
        while (mStackedObjs.Count > 0 &&
        (mStackedObjs.Peek() == null ||
        !mStackedObjs.Peek().activeInHierarchy))
        {
            mStackedObjs.Pop();
        }

        if (!CanBackKeyWork)
        {
            ToastMessage.Instance.ShowToastOnUiThread(backToastMessage);
        }
        else if (mStackedObjs.Count == 0)
        {
            // With nothing open: in MainMenu an exit ad may show and then a quit confirmation; in
            // Mesa4 or Tutorial a Pause event is sent; in any other scene nothing happens.
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                
                if (AdMediationManager.IsInterstitialAdAvailable(AdMonetizationVariables.GAME_EXIT))
                {
                    AdMediationManager.ShowInterstitialAd(AdMonetizationVariables.GAME_EXIT);
                }


                PopupManager.Instance.ShowPopupYesNo("Do you want to quit?", OnGamQuitPopup);
            }
            else if (SceneManager.GetActiveScene().name == "Mesa4" ||
            SceneManager.GetActiveScene().name == "Tutorial")
            {
                MMEventManager.TriggerEvent(new CorgiEngineEvent(CorgiEngineEventTypes.Pause));
            }
        }
        else
        {
            // Peek rather than Pop: the Minigame panel stays on the stack while its confirmation
            // popup is open.
            GameObject currentActiveObj = mStackedObjs.Peek();
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                // The Minigame panel is paused and asked to confirm, and the message warns of
                // losing 10 carrots only when hasPaidMoney is true.
                if (currentActiveObj.name.Equals("Minigame"))
                {
                    if (null != GUIHandler.OnPauseMiniGame)
                    {
                        GUIHandler.OnPauseMiniGame(true);
                    }

                    if (!GUIHandler.hasPaidMoney)
                    {
                        if (AdMediationManager.IsInterstitialAdAvailable(AdMonetizationVariables.MINIGAME_EXIT))
                        {
                            AdMediationManager.ShowInterstitialAd(AdMonetizationVariables.MINIGAME_EXIT);
                        }
                        PopupManager.Instance.ShowPopupYesNoAlternate("Go back to main menu?", OnMiniGameQuit);
                    }
                    else
                    {
                        PopupManager.Instance.ShowPopupYesNoAlternate("Go back to main menu, you will lose 10 carrots?", OnMiniGameQuit);
                     
                    }
                }
                else
                {
                    // Any other MainMenu panel closes at once; leaving the store or settings panel
                    // may also show an exit ad.
                    if (null != GUIHandler.OnPauseMiniGame)
                    {
                        GUIHandler.OnPauseMiniGame(false);
                    }
                    currentActiveObj.SetActive(false);
                    mStackedObjs.Pop();
                    if (currentActiveObj.name.Equals("StorePanel") || currentActiveObj.name.Equals("SettingMenu"))
                    {
                        string screenType = currentActiveObj.name.Equals("StorePanel") ? AdMonetizationVariables.STORE_EXIT : AdMonetizationVariables.SETTING_EXIT;
                        if (AdMediationManager.IsInterstitialAdAvailable(screenType))
                        {
                            AdMediationManager.ShowInterstitialAd(screenType);
                        }
                    }
                }
            }
            else if (SceneManager.GetActiveScene().name == "Mesa4" ||
            SceneManager.GetActiveScene().name == "Tutorial")
            {
                // In gameplay, Pause and Popup panels close and Pause also sends UnPause; GameOver
                // closes and then notifies listeners; any other panel stays open and shows the
                // toast.
                if (currentActiveObj.name.Contains("Pause") ||
                currentActiveObj.name.Contains("Popup"))
                {
                    if (currentActiveObj.name.Contains("Pause"))
                    {
                        MMEventManager.TriggerEvent(new CorgiEngineEvent(CorgiEngineEventTypes.UnPause));
                    }

                    currentActiveObj.SetActive(false);
                    mStackedObjs.Pop();
                }
                else if (currentActiveObj.name.Contains("GameOver"))
                {
                    currentActiveObj.SetActive(false);
                    mStackedObjs.Pop();
                    if (null != OnResultScreenBackPressed)
                    {
                        OnResultScreenBackPressed();
                    }
                }
                else
                {
                    ToastMessage.Instance.ShowToastOnUiThread(backToastMessage);
                }
            }
        }

        yield return 0;
    }

    /// <summary>
    /// Only Yes quits; any other answer just leaves the popup's own closing behavior.
    /// </summary>
    void OnGamQuitPopup(PopupManager.PopupBtnStates state)
    {
        if (state == PopupManager.PopupBtnStates.YesPressed)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// The minigame is resumed for every answer, and only Yes with a handler set quits it; the
    /// Minigame entry is not popped here but is pruned later once it is hidden.
    /// </summary>
    void OnMiniGameQuit(PopupManager.PopupBtnStates state)
    {
        if (null != GUIHandler.OnPauseMiniGame)
        {
            GUIHandler.OnPauseMiniGame(false);
        }
        if (state == PopupManager.PopupBtnStates.YesPressed &&
        null != GUIHandler.OnQuitMiniGame)
        {
            GUIHandler.OnQuitMiniGame();
        }
    }

    /// <summary>
    /// Escape is how Unity reports the Android back button.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (FirstTime.EulaActive)
            {
                ToastMessage.Instance.ShowToastOnUiThread(backToastMessage);
            }
            else if (SceneManager.GetActiveScene().name == "LoadingScreen")
            {
                ToastMessage.Instance.ShowToastOnUiThread(backToastMessage);
            }
            else
            {
                StartCoroutine(ProcessBackKey());
            }
        }
    }
#endregion
}
