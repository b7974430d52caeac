/*
 * Shows one day's tile in a daily-reward strip by turning on one of three child panels (claimed,
 * active or inactive) and filling that panel's day and carrot labels. A caller passes a zero-based
 * day index, the reward amount and a state to Initialize, which can be called again to change the
 * tile's look.
 */
using UnityEngine;
using UnityEngine.UI;
public class DailyRewardObj : MonoBehaviour
{
    public enum States { CLAIMED, ACTIVE, INACTIVE}

    [Header("Completed State")]
    public GameObject completedObj;    
    public Text completedDayLabel;
    public Text completedcarrotCountEffectLabel;

    [Header("Active State")]
    public GameObject ActiveObj;   
    public Text activeDayLabel;
    public Text activeCarrotCountEffectLabel;

    [Header("In Active State")]
    public GameObject InActiveObj;
    public Text inactiveDayLabel;
    public Text inactiveCarrotCountEffectLabel;

    
   
    public void Initialize(int dayIndex, int carrotCount, States state)
    {
        // All three panels are hidden first so a reused tile never shows two states at once; the
        // switch then turns on only the one that matches.
        gameObject.SetActive(true);
        completedObj.SetActive(false);       
        ActiveObj.SetActive(false);
        InActiveObj.SetActive(false);

        // The claimed label's current text is the format template for both the claimed and the
        // inactive day labels. With a template holding {0} and a dayIndex of 2, the label shows 3,
        // because days are shown one-based.
        string text = completedDayLabel.text;
        text = string.Format(text, (dayIndex+1).ToString());
        switch (state)
        {
            case States.CLAIMED:
                completedObj.SetActive(true);
                completedDayLabel.text = text;
                completedcarrotCountEffectLabel.text = carrotCount.ToString();
                break;
            case States.ACTIVE:
                ActiveObj.SetActive(true);
                activeDayLabel.text = "TODAY";
                activeCarrotCountEffectLabel.text = carrotCount.ToString();
                break;
            case States.INACTIVE:
                InActiveObj.SetActive(true);
                inactiveDayLabel.text = text;
                inactiveCarrotCountEffectLabel.text = carrotCount.ToString();
                break;
        }

    }
}
