/*
 * Wraps Unity IAP for consumable carrot packs. Start registers the single instance and, when no
 * store controller exists yet, registers every ProductConfig and starts initialization. The store
 * then calls OnInitialized, which pairs store products with configs and announces them.
 * BuyProductID starts a purchase, and the store answers through ProcessPurchase, which credits
 * carrots, or through OnPurchaseFailed; listeners hear the result through the public delegates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so the controller outlives this instance and a second IAPManager won't initialize
    /// again.
    /// </summary>
    private static IStoreController m_StoreController;   
    private static IExtensionProvider m_StoreExtensionProvider;
    public ProductConfig[] productConfig;
    public delegate void OnStoreInitialized(List<IAPProductDetails> products);
    /// <summary>
    /// Set by UI code to receive the matched products once the store is ready.
    /// </summary>
    public OnStoreInitialized OnIAPManagerInitialized;
    public delegate void OnPurchaseSuccessful(IAPProductDetails product);
    public OnPurchaseSuccessful OnIAPSuccessFull;
    public delegate void OnPurchaseFaliure(IAPProductDetails product);
    public OnPurchaseFaliure OnIAPFailed;
    static IAPManager instance;
    public static IAPManager Instance
    {
        get
        {
            return instance;
	}
	   }

    private List<IAPProductDetails> cachedFetchedProducts = new List<IAPProductDetails>();
    public List<IAPProductDetails> CachedFetchedProducts
    {
        get
        {
            return cachedFetchedProducts;
        }
    }

    void Start()
    {
		instance = this;
		DontDestroyOnLoad (gameObject);
        if (m_StoreController == null)
        {         
            InitializePurchasing();
        }   
    }

    /// <summary>
    /// Safe to call again: once both references are set it returns at once.
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach (ProductConfig config in productConfig)
        {
            // Every product is registered as consumable, so each purchase can be bought again and
            // credited again.
            builder.AddProduct(config.ProductID, ProductType.Consumable);
        }

        UnityPurchasing.Initialize(this, builder);
    }


    public bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyProductID(string productId)
    {
        if (IsInitialized())
        {			
			// The ID must match a registered ProductConfig ID; otherwise WithID yields nothing and
			// the purchase is refused.
			Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
             
                // Asynchronous: the result arrives later through ProcessPurchase or
                // OnPurchaseFailed, not from this call.
                m_StoreController.InitiatePurchase(product);
            }          
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

	public void RestorePurchases()
    {       
		if (!IsInitialized())
        {           
            Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
        }

      
        // Only Apple platforms offer a restore call; other platforms just log and return.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");     
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();            
            apple.RestoreTransactions((result) => {           
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {                 
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
	
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");                 
        m_StoreController = controller;        
        m_StoreExtensionProvider = extensions;

		// Each store product pairs with the first config whose ID matches; products with no config
		// are left out of the cache.
		foreach (Product product in m_StoreController.products.all) {
			foreach (ProductConfig config in productConfig) {
				
				if (config.ProductID.Equals (product.definition.id)) {
					
					IAPProductDetails productDetail = new IAPProductDetails ();
					productDetail.config = config;
					productDetail.product = product;

					cachedFetchedProducts.Add(productDetail);
                    break;
				}
			}
		}

        // Listeners are called only when at least one product matched a config.
        if(OnIAPManagerInitialized!=null && cachedFetchedProducts!=null && cachedFetchedProducts.Count>0)
        {
            OnIAPManagerInitialized( cachedFetchedProducts );
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {     
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }		

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {      
        // A consumable product has been purchased by this user.
        if(args != null && args.purchasedProduct!=null)
        {                    
            foreach (ProductConfig config in productConfig) {
                           
				if (args.purchasedProduct.definition.id.Equals (config.ProductID)) {
                    UnifiedReceipt unifiedReceipt = null;
                    // The receipt string is parsed as JSON into UnifiedReceipt, and a non-empty
                    // Payload is what counts as a valid purchase.
                    unifiedReceipt= JsonUtility.FromJson<UnifiedReceipt>(args.purchasedProduct.receipt);

                    if (unifiedReceipt!=null&&!string.IsNullOrEmpty(unifiedReceipt.Payload))
                    {
              
                        IAPProductDetails details = new IAPProductDetails ();
                        details.config = config;
                        details.product = args.purchasedProduct;

						// Credits the pack's carrots to the stored total, e.g. 120 stored plus a
						// 500-carrot pack saves 620.
						PlayerPrefs.SetInt("Carrots", PlayerPrefs.GetInt("Carrots")+ config.AwardCarrotCount);
                        if (OnIAPSuccessFull != null) {
                            OnIAPSuccessFull (details);
                        }
                    } else {
                        if (OnIAPFailed != null) {
                            // Listeners get null here, not product details, so OnIAPFailed
                            // handlers need to handle a null argument.
                            OnIAPFailed (null);
                        }
                    }
                    break;
                }
            }
        }

        // Returning Complete tells the store the transaction is finished, including when no config
        // matched or the receipt was rejected.
        return PurchaseProcessingResult.Complete;
    }
		
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        foreach (ProductConfig config in productConfig) {
           
			// Only a product with a matching config reaches listeners; the failure is logged
			// either way.
			if (product.definition.id.Equals (config.ProductID)) {
              
				IAPProductDetails details = new IAPProductDetails ();
				details.config = config;
				details.product = product;

                if (OnIAPFailed != null) {
                    OnIAPFailed (details);
                }
                break;
            }
        }

        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
