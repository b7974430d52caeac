/*
 * Yes/no popup that shows a description and keeps the caller's callback. On either button it
 * reports YesPressed or NoPressed and then hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupYesNo : MonoBehaviour
{
    public Text textDescription;
    public PopupManager.OnPopupButtonPressed PopupCallback;

    public void ShowPopup(string description, PopupManager.OnPopupButtonPressed PopupCallback)
    {
        textDescription.text = description;
        // Overwrites the previous callback; with a null callback the buttons only close the popup.
        this.PopupCallback = PopupCallback;
    }

    public void OnYesPressed()
    {
        if (PopupCallback != null)
        {
            PopupCallback(PopupManager.PopupBtnStates.YesPressed);
        }

        gameObject.SetActive(false);
    }

    public void OnNoPressed()
    {
        if (PopupCallback != null)
        {
            PopupCallback(PopupManager.PopupBtnStates.NoPressed);
        }

        gameObject.SetActive(false);
    }
}
