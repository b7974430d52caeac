/*
 * Represents one row in the mission details list: it sets the row's text, shows the row and shows
 * the tick when the mission is done.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionObj : MonoBehaviour
{
    #region Member vars
    public Text missionDescriptionText;
    public GameObject tick;
    #endregion

    #region Public methods
    public void Init(string desc, bool showTick)
    {
        missionDescriptionText.text = desc;
        gameObject.SetActive(true);
        tick.SetActive(showTick);
    }
    #endregion
}
