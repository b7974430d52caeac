/*
 * Holds the player on this screen until three agreements are accepted. Each handler sets its flag
 * and rechecks the OK button, and OnOk stores Key_Accepted as 1 in PlayerPrefs before loading
 * MainMenu. On later launches, Awake finds that value and loads NextScene right away.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class Permissionmanager : MonoBehaviour
{
    public Button okButton;
    public bool EULA=true, PP_DRARIRO=true, TC_DRARIRO=true;
    public string NextScene = "MainMenu", GameName = "TikTakTail";

    [ContextMenu("Clear Preference")]
    void ClearPref()
    {
        ObscuredPrefs.DeleteAll();
    }
    // Use this for initialization
    public void Awake()
    {
        int accepted = PlayerPrefs.GetInt("Key_Accepted");

        if ( accepted == 1)
        {
            Application.LoadLevel(NextScene);
        }
    }

    // Update is called once per frame
    public void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("###***###");
        }
    }

    public void OnEULA()
    {
        EULA = true;
        CkforOkEnable();
    }
    public void OnPP_DRARIRO()
    {
        PP_DRARIRO = true;
        CkforOkEnable();
    }
    public void OnTC_DRARIRO()
    {
        TC_DRARIRO = true;
        CkforOkEnable();
    }
    public void CkforOkEnable()
    {
        // The button is interactable only when all three flags are true, and it is re-evaluated
        // only when one of the handlers runs.
        okButton.interactable = EULA && PP_DRARIRO && TC_DRARIRO? true:false;
    }
    public void OnOk()
    {
        PlayerPrefs.SetInt("Key_Accepted", 1);
        PlayerPrefs.Save();
        Application.LoadLevel("MainMenu");
    }

}
