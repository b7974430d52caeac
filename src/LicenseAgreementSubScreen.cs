/*
 * Lets the back key work while this screen is enabled and blocks it again when disabled.
 */
using UnityEngine;

public class LicenseAgreementSubScreen : MonoBehaviour
{
    #region Unity methods
    private void OnEnable()
    {
        BackButton.CanBackKeyWork = true;
    }

    private void OnDisable()
    {
        BackButton.CanBackKeyWork = false;
    }
    #endregion
}
