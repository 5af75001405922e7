using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{

    /// <summary>
    /// Static, so the store connection outlives any one Purchaser and is shared by all of them.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public static String kProductIDConsumable = "consumable";
    public static String kProductIDNonConsumable = "nonconsumable";
    public static String kProductIDSubscription = "subscription";

    public static String item1 = "com.velrinor.carrun.3star";
    public static String item2 = "com.velrinor.carrun.8star";
    public static String item3 = "com.velrinor.carrun.15star";
    public static String item4 = "com.velrinor.carrun.removeads";
    public static String item5 = "com.velrinor.carrun.car1";
    public static String item6 = "com.velrinor.carrun.car2";

    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    public static Purchaser singleton;

    public static Purchaser Create()
    {
        // Until OnInitialized has stored the controller, every call makes a new Purchaser object
        // and replaces singleton.
        if (singleton == null || m_StoreController == null)
        {
            var item = new GameObject();
            singleton = item.AddComponent<Purchaser>();
            singleton.name = "IAPDemo";
            // Keeps the purchaser alive across scene loads so store callbacks still have a
            // listener.
            DontDestroyOnLoad(singleton);
        }

        return singleton;
    }

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct(item1, ProductType.Consumable);
        // These ids must match the ones checked in ProcessPurchase. Consumables can be bought
        // repeatedly, while non-consumables are owned once.
        builder.AddProduct(item2, ProductType.Consumable);
        builder.AddProduct(item3, ProductType.Consumable);
        builder.AddProduct(item4, ProductType.NonConsumable);
        builder.AddProduct(item5, ProductType.NonConsumable);
        builder.AddProduct(item6, ProductType.NonConsumable);

        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both references are set only in OnInitialized, so every purchase and restore is refused
    /// until that callback arrives.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyAction(String item)
    {
        BuyProductID(item);
    }

    public void BuySubscription()
    {
        BuyProductID(kProductIDSubscription);
    }

    /// <summary>
    /// Failures are only logged and the caller gets no result. Rewards arrive only through
    /// ProcessPurchase.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");

            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// The references stay null, so later buy and restore calls log "Not initialized". Nothing
    /// retries.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Maps a purchased id to its reward. Consumables add 3, 8 or 15 to starsBought on each
    /// delivery. An id not listed grants nothing but is still marked complete.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A product has been purchased by this user.
        string productName = args.purchasedProduct.definition.id;
        if (item1.Equals(productName))
        {
            Game.starsBought += 3;
            Game.SaveGameSettings();
        }
        else if (item2.Equals(productName))
        {
            Game.starsBought += 8;
            Game.SaveGameSettings();
        }
        else if (item3.Equals(productName))
        {
            Game.starsBought += 15;
            Game.SaveGameSettings();
        }
        else if (item4.Equals(productName))
        {
            // showads checks adsRemoved against 0, so this also stops its interstitials and the
            // review and share prompts.
            Game.adsRemoved = 1;
            Game.SaveRemoveAds();
            Advertisements.visibilityChangeAd(false);
        }
        else if (item5.Equals(productName))
        {
            Game.car1 = true;
            Game.SaveGameSettings();
            // Owning a car can satisfy an achievement, so achievements are rechecked right after
            // the unlock.
            Game.checkAndUnlockAcheivements(true);
        }
        else if (item6.Equals(productName))
        {
            Game.car2 = true;
            Game.SaveGameSettings();
            Game.checkAndUnlockAcheivements(true);
        }

        // Rewards must be on disk before returning Complete, because Complete tells Unity
        // Purchasing not to deliver this purchase again.
        PlayerPrefs.Save();
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
