/*
 * Popup with a title, a description, an optional image and OK/exit buttons. It shows the values it
 * is given, stores one callback, and on either button reports which one was pressed and then hides
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
using RGPlugins;
using RGPlugins.AdMediation;

public class PopupOk : MonoBehaviour
{
    public Text textTitle;
    public Text textDescription;
    public Image image;
    public PopupManager.OnPopupButtonPressed PopupCallback;

    public void ShowPopup(
        string title = "", 
        string description = "", 
        Sprite sprite = null, 
        PopupManager.OnPopupButtonPressed PopupCallback = null)
    {
        // Each UI field is null-checked, so layouts without a title, description or image can
        // share this component.
        if (textTitle != null)
        {
            textTitle.text = title;
        }
        if (textDescription != null)
        {
            textDescription.text = description;
        }
        if (image != null)
        {
            image.sprite = sprite;
        }

        // Replaces any earlier callback, so only the latest caller is told the result.
        this.PopupCallback = PopupCallback;
    }

    public void OnOkPressed()
    {
        if (PopupCallback != null)
        {
            PopupCallback(PopupManager.PopupBtnStates.OkPressed);
        }

        gameObject.SetActive(false);
    }

    public void OnExitPressed()
    {
        if (PopupCallback != null)
        {
            PopupCallback(PopupManager.PopupBtnStates.ExitPressed);
        }

        gameObject.SetActive(false);
    }
}
