/*
 * Store screen that shows the saved carrot count and fills a grid with StoreItemObj rows. Opening
 * it pushes it onto the back-button stack, shows the interrupt popup and checks the connection.
 * The result hides the popup and rebuilds the grid: live products when online and the purchase
 * system has fetched some, otherwise rows from local product configs. Purchases go through
 * DelayedOnItemBuy, and the purchase system's success and failure events, subscribed in Start,
 * close the interrupt and report the outcome. Hiding the panel may show an interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using RGPlugins;
using RGPlugins.AdMediation;
using static RGPlugins.AdMediation.AdMediationManager;

public class StorePanel : MonoBehaviour
{
    public Text carrotCount;

    public GridLayoutGroup itemGrid;

    [Header("Store Item Template")]
    public StoreItemObj itemTemplate;

    [Header("Carrot Image to show on purchase successful")]
    public Sprite carrotImg;

    public GameObject UpArrow;
    public GameObject DownArrow;

    public Scrollbar Verticalbar;

    //To update Carrot Count
    public static Action OnUpdateCarrortEvent; 

    void Start()
    {
        // Paired with the removals in OnDestroy, so the purchase manager's events stop calling
        // this panel once it is destroyed.
        IAPManager.Instance.OnIAPSuccessFull += OnPurchaseSuccessful;
        IAPManager.Instance.OnIAPFailed += OnPurchaseFaliure;
        OnUpdateCarrortEvent += OnUpdateCarrort;
    }

    void OnDestroy()
    {
        IAPManager.Instance.OnIAPSuccessFull -= OnPurchaseSuccessful;
        IAPManager.Instance.OnIAPFailed -= OnPurchaseFaliure;
        OnUpdateCarrortEvent -= OnUpdateCarrort;
    }

    public void ShowPanel(bool show)
    {
        gameObject.SetActive(show);
        if (show)
        {
            BackButton.StackedObjs.Push(gameObject);

            // The saved count is shown at once, before the connection check finishes.
            carrotCount.text = PlayerPrefs.GetInt("Carrots").ToString();
            PopupManager.Instance.ShowPopupInterrupt("Please Wait!");

            StartCoroutine(TestConnection.CallAPi(OnInternetConnection));
        }
        else
        {
            // Hiding the panel shows the store-exit interstitial only when one is available, with
            // no completion callback.
            if (IsInterstitialAdAvailable(AdMonetizationVariables.STORE_EXIT))
            {
                ShowInterstitialAd(AdMonetizationVariables.STORE_EXIT, null);
            }
        }
    }

    private void OnInternetConnection(bool isConnected)
    {
        PopupManager.Instance.HidePopupInterrupt();

        // The grid is rebuilt whether or not the device is online; offline it uses config rows,
        // and a toast follows.
        InitStore(isConnected);

        if (!isConnected)
        {
            ToastMessage.Instance.ShowToastOnUiThread("Please check internet connection.");


        }
    }
    /// <summary>
    /// Clears the grid, then adds the free-carrot ad row when the ad counter and a ready video
    /// allow it. Next it adds one row per fetched product, or one per local product config. For
    /// example, online with an initialized purchase system and 3 fetched products gives 3 buyable
    /// rows; offline with 4 configs gives 4 rows labelled BUY that carry no product.
    /// </summary>
    private void InitStore(bool isConnected)
    {
        foreach (Transform child in itemGrid.transform)
        {
            Destroy(child.gameObject);
        }

        Debug.LogError(AdMonetizationVariables.FREE_CARROTS_STORE_COUNT + " IsVideoAdAvailable>>"
            + IsVideoAdAvailable(AdMonetizationVariables.FREE_CARROTS_STORE));

        if (AdMonetizationVariables.FREE_CARROTS_STORE_COUNT > 0 && IsVideoAdAvailable(AdMonetizationVariables.FREE_CARROTS_STORE))
        {
            StoreItemObj storeItem = Instantiate(itemTemplate, itemGrid.transform);

            storeItem.gameObject.SetActive(true);

            // Each row is placed at the world origin; the GridLayoutGroup sets its children's
            // positions on its next layout pass.
            storeItem.transform.position = Vector3.zero;
            storeItem.InitAdItem();
        }


        if (isConnected)
        {
            // Live products need both an initialized purchase system and at least one fetched
            // product; if either is missing, the local configs are used.
            if (IAPManager.Instance.IsInitialized() && IAPManager.Instance.CachedFetchedProducts.Count > 0)
            {
                //API Initialized and we got the available products from here
                for (int e = 0; e < IAPManager.Instance.CachedFetchedProducts.Count; e++)
                {
                    StoreItemObj storeItem = Instantiate(itemTemplate, itemGrid.transform);

                    storeItem.gameObject.SetActive(true);

                    storeItem.transform.position = Vector3.zero;
                    storeItem.InitItem(IAPManager.Instance.CachedFetchedProducts[e], OnItemBuy);
                }
            }
            else
            {
                //The Api couldn't be initialized
                for (int i = 0; i < IAPManager.Instance.productConfig.Length; i++)
                {
                    StoreItemObj storeItem = Instantiate(itemTemplate, itemGrid.transform);

                    storeItem.gameObject.SetActive(true);

                    storeItem.transform.position = Vector3.zero;

                    storeItem.InitItem(IAPManager.Instance.productConfig[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < IAPManager.Instance.productConfig.Length; i++)
            {
                StoreItemObj storeItem = Instantiate(itemTemplate, itemGrid.transform);

                storeItem.gameObject.SetActive(true);

                storeItem.transform.position = Vector3.zero;

                storeItem.InitItem(IAPManager.Instance.productConfig[i]);
            }
        }
    }

    private void OnItemBuy(IAPProductDetails pDetails)
    {
        StartCoroutine(DelayedOnItemBuy(pDetails));
    }

    IEnumerator DelayedOnItemBuy(IAPProductDetails pDetails)
    {
        PopupManager.Instance.ShowPopupInterrupt("Please Wait!");

        // The wait is in real time, so it passes even while timeScale is 0, and the interrupt
        // popup is up for at least one frame before BuyProductID runs.
        yield return new WaitForSecondsRealtime(0.1f);

        IAPManager.Instance.BuyProductID(pDetails.config.ProductID);
    }

    private void OnPurchaseSuccessful(IAPProductDetails product)
    {
        PopupManager.Instance.HidePopupInterrupt();

        // The count is read from PlayerPrefs, so the purchased carrots must already be saved when
        // this event fires.
        carrotCount.text = PlayerPrefs.GetInt("Carrots").ToString();

        // The award count goes in as the description, and the carrot sprite selects the
        // descriptive popup with an image.
        PopupManager.Instance.ShowPopupOkAdvanced("Purchase Successful", product.config.AwardCarrotCount.ToString(), carrotImg);
    }

    public void OnPurchaseFaliure(IAPProductDetails product)
    {
        PopupManager.Instance.HidePopupInterrupt();
        PopupManager.Instance.ShowPopupOkBasic("Purchase Failed");
    }

    public void OnUpdateCarrort()
    {
        carrotCount.text = PlayerPrefs.GetInt("Carrots").ToString();
    }


    /// <summary>
    /// Maps the scrollbar value to arrows: below 0.3 shows only the up arrow, from 0.3 up to 0.7
    /// shows both, and 0.7 or above shows only the down arrow. For example, 0.5 shows both.
    /// </summary>
    public void SetArrow()
    {
        if (Verticalbar.value < .3)
        {
            ShowUpArrow();
        }
        else if (Verticalbar.value >= .3 && Verticalbar.value < .7)
        {
            ShowBothArrow();
        }
        else
        {
            ShowDownArrow();
        }

    }

    void ShowUpArrow()
    {
        UpArrow.SetActive(true);
        DownArrow.SetActive(false);
    }

    void ShowDownArrow()
    {
        UpArrow.SetActive(false);
        DownArrow.SetActive(true);
    }

    void ShowBothArrow()
    {
        UpArrow.SetActive(true);
        DownArrow.SetActive(true);
    }

    public void OnDownArrowClicked()
    {
        // The down arrow sets the value to 0 and the up arrow sets it to 1; which end of the list
        // each reaches depends on the scrollbar's direction.
        Verticalbar.value = 0;
    }

    public void OnUpArrowClicked()
    {
        Verticalbar.value = 1;
    }
}
