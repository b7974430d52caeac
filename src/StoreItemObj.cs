/*
 * One row in the store grid, set up in one of three ways: from a fetched in-app product, from a
 * local product config with no live price, or as a free reward-ad row. Buying shows the interrupt
 * popup and checks the connection, then hands the stored product to the callback the store panel
 * supplied. The free row checks the connection and the ad counter before showing a rewarded video.
 * When the reward is released, it adds carrots to the saved count and raises the store's update
 * event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using MoreMountains.CorgiEngine;
using RGPlugins;
using RGPlugins.AdMediation;
using static RGPlugins.AdMediation.AdMediationManager;
using System;

public class StoreItemObj : MonoBehaviour
{
    [Header("Item Attributes")]
    public Image itemIcon;
    public Text itemTitle;
    public Text itemDesc;
    public Text itemPrice;
    public GameObject buyBtn;
    public GameObject freeBtn;

    /// <summary>
    /// Callback the owner supplies to start the purchase of the given product.
    /// </summary>
    public delegate void OnItemBuy(IAPProductDetails details);

    private IAPProductDetails pDetails;
    private OnItemBuy OnItemBuyPressed;

    public void InitItem(IAPProductDetails productDetails, OnItemBuy OnItemBuy)
    {
        // Keeps only the text before the first '(' of the localized title, so "100 Carrots
        // (Extra)" becomes "100 Carrots "; a title with no '(' is kept whole.
        string[] title = productDetails.product.metadata.localizedTitle.Split('(');
        itemTitle.text = title[0];
        itemDesc.text = productDetails.product.metadata.localizedDescription;
        itemPrice.text = productDetails.product.metadata.localizedPriceString;
        itemIcon.sprite = productDetails.config.ProductIcon;

        this.pDetails = productDetails;
        this.OnItemBuyPressed = OnItemBuy;
    }

    public void InitAdItem()
    {
        itemTitle.text = "Get Free Carrots";
        // The carrot amount is read from a remote variable when the row is shown; the reward later
        // reads the same variable again.
        itemDesc.text = "Free " + PluginsManager.GetVariableValue("Free_Carrots") + " Carrots";
        itemPrice.text = "Free";
        buyBtn.SetActive(false);
        freeBtn.SetActive(true);
    }

    /// <summary>
    /// Row built from local config only: the price text is a fixed label, and pDetails and the buy
    /// callback stay unset, so OnInternetConnection does not call the buy callback for this row.
    /// </summary>
    public void InitItem(ProductConfig defaultConfig)
    {
        itemTitle.text = defaultConfig.Title;
        itemDesc.text = defaultConfig.Description;
        itemPrice.text = "BUY";
        itemIcon.sprite = defaultConfig.ProductIcon;

        buyBtn.SetActive(true);
        freeBtn.SetActive(false);
    }

    public void OnBuy()
    {        
        // The interrupt popup blocks the back key until OnInternetConnection or the offline delay
        // hides it.
        PopupManager.Instance.ShowPopupInterrupt("Please Wait!");
        StartCoroutine(TestConnection.CallAPi(OnInternetConnection));
    }
    public void OnFreeItem()
    {
        ShowRewardedAd();
    }
    private void OnInternetConnection(bool isConnected)
    {
        if (!isConnected)
        {
            // Offline: the interrupt stays up for two more seconds of real time, unaffected by
            // timeScale, then hides, and a toast asks for a connection.
            StartCoroutine(DelayedOfflineHideInterrupt(2f));
            return;
        }
        PopupManager.Instance.HidePopupInterrupt();

        if (!IAPManager.Instance.IsInitialized())
        {
            PopupManager.Instance.ShowPopupOkAdvanced("Purchase Failed", "Error occured while handling purchase. Please try again later.");
        }

        if (OnItemBuyPressed != null && pDetails != null)
        {
            OnItemBuyPressed(pDetails);
        }
    }
    IEnumerator DelayedOfflineHideInterrupt(float time)
    {
        yield return new WaitForSecondsRealtime(time);
        PopupManager.Instance.HidePopupInterrupt();
        ToastMessage.Instance.ShowToastOnUiThread("Please check internet connection.");
    }
    public void PlayMedia(AudioClip SoundEffect)
    {
        SoundManager.Instance.PlaySound(SoundEffect, transform.position, false);
    }
    public void ShowRewardedAd()
    {
        StartCoroutine(TestConnection.CallAPi((isConnected) => {

            if (isConnected)
            {
                Debug.LogError(AdMonetizationVariables.FREE_CARROTS_STORE_COUNT + " IsVideoAdAvailable>>" + IsVideoAdAvailable(AdMonetizationVariables.FREE_CARROTS_STORE));
                // The ad is offered only while the store ad counter is above zero and a video is
                // ready. The counter drops before the ad shows, so an ad that grants no reward
                // still uses one.
                if (AdMonetizationVariables.FREE_CARROTS_STORE_COUNT > 0 && IsVideoAdAvailable(AdMonetizationVariables.FREE_CARROTS_STORE))
                {
                    AdMonetizationVariables.FREE_CARROTS_STORE_COUNT--;
                    ShowVideoAd(AdMonetizationVariables.FREE_CARROTS_STORE, (OnAdRequestResult)=> {
                        // Carrots are granted only when the request succeeded and the result says
                        // the reward should be released.
                        if (OnAdRequestResult.IsRequestSuccessfull && OnAdRequestResult.ShouldReleaseReward)
                        {
                            int freeCarrots = AdMonetizationVariables.ParseStrToInt(PluginsManager.GetVariableValue("Free_Carrots"), 0);
                            // The total is kept in PlayerPrefs under "Carrots", and a missing key
                            // reads as 0. The event then refreshes the count on any subscribed
                            // store panel.
                            PlayerPrefs.SetInt("Carrots", PlayerPrefs.GetInt("Carrots") + freeCarrots);
                            StorePanel.OnUpdateCarrortEvent?.Invoke();
                            PopupManager.Instance.ShowPopupOkBasic(
                                freeCarrots + " Carrots Added",
                                string.Empty
                            );
                        }
                    });
                }
                else
                {
                    // No Ads available
                    ToastMessage.Instance.ShowToastOnUiThread("No ads available");


                }
            }
            else
            {
                // No internet Connection
                ToastMessage.Instance.ShowToastOnUiThread("Check your internet connection");


            }
        }));

    }
}
