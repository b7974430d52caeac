/*
 * Keeps the player's single current powerup in a static field and the on-screen powerup buttons in
 * step with it. SetPowerup records the type and shows only the button for it (Flying 0, Dash 1,
 * ThrowingCarrot 2), with its first child's fill at full and GraphicImage opaque; for None it
 * hides every button and makes GraphicImage transparent. Choosing Flying also refills the jetpack
 * fuel of the object named tik. The remaining methods toggle or read the buttons and start a boost
 * through Carrot_o_Meter.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine.UI;
using UnityEngine;

public class PowerUp : MonoBehaviour
{
    public GameObject ScriptCollection;
    /// <summary>
    /// Static, so other scripts read and reset the powerup without a reference to this component.
    /// </summary>
    public static CurrentPowerupType currentpowerup = CurrentPowerupType.None;
    public static int Flymax;
    public static bool isbuttonon = false;
    public GameObject UICameraRefernce;
    public GameObject[] PowerUpButtons;

	[SerializeField]
	private Image GraphicImage;

	GameObject Player;
	InputManager _inputmanager;
    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.Find("tik");
        _inputmanager = UICameraRefernce.GetComponent<InputManager>();
		// Start clears whatever powerup the static field still held, so play begins with no button
		// shown.
		SetPowerup (CurrentPowerupType.None);
	}
    /// <summary>
    /// None must stay first (value 0), because the mission config's 0 means any powerup.
    /// </summary>
    public enum CurrentPowerupType
    {
        None,
        Flying,
        Dash,
        ThrowingCarrot
    }
    public void SetPowerup(CurrentPowerupType powertype)
    {
        currentpowerup = powertype;
        switch (powertype)
        {
            case CurrentPowerupType.None:
            {
				SetPowerupButton (-1);
				Debug.Log (powertype);
				break;
			}
			case CurrentPowerupType.Flying:
            {
				SetPowerupButton (0);
				SetFly ();
				Debug.Log (powertype);
				break;
			}
			case CurrentPowerupType.Dash:
            {
				SetPowerupButton (1);
				Debug.Log (powertype);
				break;
			}
			case CurrentPowerupType.ThrowingCarrot:
            {
				SetPowerupButton (2);
				Debug.Log (powertype);
				break;
			}
			default:
			{
				break;
			}
        }
    }
	/// <summary>
	/// An index of -1 means no powerup; any other index selects from PowerUpButtons and counts one
	/// collected powerup toward the per-run achievement.
	/// </summary>
	private void SetPowerupButton(int index) {
		foreach (var button in PowerUpButtons) {
			button.SetActive (false);
		}
		if (index != -1) {
            Achievements.UpdatePowerupCollectedinOneRun();
            PowerUpButtons[index].transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
			PowerUpButtons [index].SetActive (true);
			GraphicImage.color = new Color (GraphicImage.color.r, GraphicImage.color.g, GraphicImage.color.b, 1);
		} else {
			GraphicImage.color = new Color (GraphicImage.color.r, GraphicImage.color.g, GraphicImage.color.b, 0);
		}
	}
    /// <summary>
    /// Only Flying is consumed here, and the buttons are not updated; the other types stay set.
    /// </summary>
    public void UsePowerup()
    {
        if (currentpowerup == CurrentPowerupType.Flying)//Fly
        {
            currentpowerup = CurrentPowerupType.None;
        }
    }
    public void Dash()
    {
        Debug.Log("SetDash");
        isbuttonon = false;
        ScriptCollection.GetComponent<Carrot_o_Meter>().CallBoost();
    }
    /// <summary>
    /// Finds tik again when the reference is null, such as when SetFly runs before Start.
    /// </summary>
    private void SetFly()
    {
        if (Player == null)
        {
            Player = GameObject.Find("tik");
            Player.GetComponent<CharacterJetpack>().ResetFuel();
        }
        else
        {
            Player.GetComponent<CharacterJetpack>().ResetFuel();
        }
    }
    /// <summary>
    /// Only buttons active in the hierarchy are changed; inactive ones keep their interactable
    /// state.
    /// </summary>
    public void BlockPowerup()
    {
        foreach(GameObject PowerUpButton in PowerUpButtons)
        {
            if (PowerUpButton.activeInHierarchy)
            {
                PowerUpButton.GetComponentInChildren<Button>().interactable = false;
            }
        }
    }
    /// <summary>
    /// Returns the first Image found on or under the first active button, or GraphicImage when none
    /// is active.
    /// </summary>
    public Image GetActivePowerUp()
    {
	    foreach(GameObject PowerUpButton in PowerUpButtons){
        if(PowerUpButton.activeInHierarchy)
            {
                return PowerUpButton.GetComponentInChildren<Image>();
            }
        }
        return GraphicImage;
    }
    public void ReleasePowerup()
    {
	    foreach(GameObject PowerUpButton in PowerUpButtons){
	        if(PowerUpButton.activeInHierarchy)
            {
                PowerUpButton.GetComponentInChildren<Button>().interactable = true;
            }
        }
    }
    /// <summary>
    /// Toggles each button's first child rather than the button, so which button is active is left
    /// as it was.
    /// </summary>
    public void EnableAllPowerups(bool enable){
        foreach(GameObject PowerUpButton in PowerUpButtons){
            PowerUpButton.transform.GetChild(0).gameObject.SetActive(enable);
        }
    }
}
