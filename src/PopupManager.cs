/*
 * Singleton that opens the game's popups: two yes/no variants, a basic and two descriptive OK
 * popups, and a blocking interrupt popup. Each Show method activates a referenced popup, passes it
 * the text and callback, and pushes it onto the back-button stack so the back key can close it.
 * The interrupt popup is not stacked. Instead it turns the back key off until HidePopupInterrupt
 * turns it back on. The popup components report the pressed button through the callback and then
 * hide themselves.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    /// <summary>
    /// Callback each popup invokes with the button the player pressed, just before the popup hides
    /// itself.
    /// </summary>
    public delegate void OnPopupButtonPressed(PopupBtnStates state);

    public enum PopupBtnStates
    {
        YesPressed = 0,
        OkPressed,
        NoPressed,
        ExitPressed
    }

    private static PopupManager instance;

    [Header("Canvas required for the popup")]
    public Canvas popupCanvasRef;

    [Header("Popup types Ref")]
    public PopupYesNo yesNoPopRef;
    public PopupYesNo yesNoPopAlternatRef;
    public PopupOk okBasicRef;
    public PopupOk okDescriptiveRef;
    public PopupOk interruptRef;
    public PopupOk okDescriptiveWithoutImageRef;

    public static PopupManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// The last instance to run Awake becomes Instance, and it is kept across scene loads.
    /// </summary>
    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    #region PopupYesNo
    public void ShowPopupYesNo(string description, OnPopupButtonPressed PopupCallback)
    {
        yesNoPopRef.gameObject.SetActive(true);
        yesNoPopRef.ShowPopup(description, PopupCallback);
        BackButton.StackedObjs.Push(yesNoPopRef.gameObject);
    }

    public void ShowPopupYesNoAlternate(string description, OnPopupButtonPressed PopupCallback)
    {
        yesNoPopAlternatRef.gameObject.SetActive(true);
        yesNoPopAlternatRef.ShowPopup(description, PopupCallback);
        BackButton.StackedObjs.Push(yesNoPopAlternatRef.gameObject);
    }
    #endregion

    #region PopupOK
    public void ShowPopupOkBasic(string title, string desciption = "", OnPopupButtonPressed PopupCallback = null)
    {
        okBasicRef.gameObject.SetActive(true);
        okBasicRef.ShowPopup(title, desciption, null, PopupCallback);
        BackButton.StackedObjs.Push(okBasicRef.gameObject);
    }

    public void ShowPopupOkAdvanced(string title, string description, Sprite image = null, OnPopupButtonPressed PopupCallback = null)
    {
        // A null image selects the layout without an image slot; otherwise the descriptive layout
        // shows the given sprite.
        if (image == null)
        {
            okDescriptiveWithoutImageRef.gameObject.SetActive(true);
            okDescriptiveWithoutImageRef.ShowPopup(title, description, image, PopupCallback);
            BackButton.StackedObjs.Push(okDescriptiveWithoutImageRef.gameObject); 
        }
        else
        {
            okDescriptiveRef.gameObject.SetActive(true);
            okDescriptiveRef.ShowPopup(title, description, image, PopupCallback);
            BackButton.StackedObjs.Push(okDescriptiveRef.gameObject);
        }
    }
    #endregion

    #region INTERRUPT POPUP
    public void ShowPopupInterrupt(string title)
    {
        interruptRef.gameObject.SetActive(true);
        // The interrupt is given only a title and no callback, so callers pair it with
        // HidePopupInterrupt, which also turns the back key on again.
        interruptRef.ShowPopup(title, string.Empty);
        BackButton.CanBackKeyWork = false;
    }

    public void HidePopupInterrupt()
    {
        interruptRef.gameObject.SetActive(false);
        BackButton.CanBackKeyWork = true;
    }
    #endregion

    public void PlayMedia(AudioClip SoundEffect)
    {
        SoundManager.Instance.PlaySound(SoundEffect, transform.position, false);
    }
}
