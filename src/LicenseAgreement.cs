/*
 * Keeps the game behind age entry and licence acceptance. When it is enabled with a known age and
 * a stored acceptance, it starts ad mediation for that age and hides itself and the age gate. For
 * users of legal age under GDPR, it first runs the optional Android permission request, once.
 * Otherwise it stays visible: the checkbox enables the accept button, the toggles open the policy
 * texts, and OnEulaAccept stores the acceptance so later launches skip the screen.
 */
using AgeGate;
using RGPlugins;
using RGPlugins.AdMediation;
using RGPlugins.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class LicenseAgreement : MonoBehaviour
{
    #region Member vars
    public Button AcceptBtn;
    public GameObject TickMark;

    public GameObject AgetGate;
    public GameObject PpDescribe;
    public GameObject DisclaimerDescribe;
    public GameObject TermsConditions;
    public GameObject Eula;
    #endregion

    #region Unity methods
    public void OnEnable()
    {
        // An age of -1 means no age has been entered yet; unless both conditions hold, the panel
        // stays up for the user.
        if (AgeGateManager.Age != -1 && PlayerPrefs.HasKey("EULA_ACCEPTED") && PlayerPrefs.GetInt("EULA_ACCEPTED") == 1)
        {
            RGAdMediationManager.Initialize(AgeGateManager.Age);
            gameObject.SetActive(false);
            AgetGate.SetActive(false);

            if (AgeGateManager.Age >= AgeGateManager.LegalAge && AdMediationManager.IsSDkEnabled(AdSdk.GDPR, AgeGateManager.Age) && !AgeGateManager.IsFirstTimePermissionFlow)
            {
                // Hides both screens when the permission flow reports back; the flow runs only
                // while IsFirstTimePermissionFlow is false, and the flag is set before asking.
                AndroidPermissionUtil.onAllRequiredPermissionGrantedCallback = (result) => {
                    gameObject.SetActive(false);
                    AgetGate.SetActive(false);
                };
                AgeGateManager.IsFirstTimePermissionFlow = true;
                RGPluginsManager.InitializeUtilClasses();
                AndroidPermissionUtil.AskOnlyOptionalPermissions(null);
            }
            else
            {
                gameObject.SetActive(false);
                AgetGate.SetActive(false);
            }
        }
    }
    #endregion

    #region Public methods
    public void TogglePpWindow()
    {
        if (!PpDescribe.activeInHierarchy)
        {
            PpDescribe.SetActive(true);
            // Pushing onto the back stack lets the back key close the opened text; the other three
            // toggles do the same.
            BackButton.StackedObjs.Push(PpDescribe);
        }
        else
        {
            PpDescribe.SetActive(false);
        }
    }

    public void ToggleTCWindow()
    {
        if (!TermsConditions.activeInHierarchy)
        {
            TermsConditions.SetActive(true);
            BackButton.StackedObjs.Push(TermsConditions);
        }
        else
        {
            TermsConditions.SetActive(false);
        }
    }

    public void ToggleEulaWindow()
    {
        if (!Eula.activeInHierarchy)
        {
            Eula.SetActive(true);
            BackButton.StackedObjs.Push(Eula);
        }
        else
        {
            Eula.SetActive(false);
        }
    }

    public void ToggleDisclaimerWindow()
    {
        if (!DisclaimerDescribe.activeInHierarchy)
        {
            DisclaimerDescribe.SetActive(true);
            BackButton.StackedObjs.Push(DisclaimerDescribe);
        }
        else
        {
            DisclaimerDescribe.SetActive(false);
        }
    }

    static bool isFirsttime = false;

    /// <summary>
    /// Opens whatever link string the button passes in.
    /// </summary>
    public void OnHyperlinBtnClick(string link)
    {
        Application.OpenURL(link);
    }

    public void OnEulaAccept()
    {
        RGAdMediationManager.Initialize(AgeGateManager.Age);
        gameObject.SetActive(false);
        // OnEnable checks this saved flag on the next launch.
        PlayerPrefs.SetInt("EULA_ACCEPTED", 1);
    }

    public void OnCheckBoxTapped()
    {
        TickMark.SetActive(!TickMark.activeInHierarchy);
        // Accept can be pressed only while the tick is shown.
        AcceptBtn.interactable = TickMark.activeInHierarchy;
    }



    #endregion

}
