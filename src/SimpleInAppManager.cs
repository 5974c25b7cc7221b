/*
 * Connects in-app purchase buttons either to the Unity IAP store controller kept as static state
 * on InAppManagerCustom or, when FakeShop is set, to a local handler that grants the same rewards
 * without any store. Awake attaches click listeners once and picks which product buttons to wire
 * from the "BIKE" PlayerPrefs value. Update runs every frame: it enables the buttons and fills the
 * price and description texts, either from store metadata or from the serialized fake strings.
 * ProcessPurchase and FakeProcessPurchase map a product id to a BuyTier call and set
 * InAppManagerCustom.NoAdsBought. Because "BIKE" is read only once in Awake for the listeners,
 * changing it later changes what Update displays but not which buttons respond.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class SimpleInAppManager : MonoBehaviour
{
    /// <summary>
    /// Inspector-editable group of per-product UI: each product has a button, a price Text, a
    /// description Text, and a fake price and description string that are shown only when FakeShop
    /// is true.
    /// </summary>
    [Serializable]
    public struct IAPUI
    {
        [Header("Buttons")]
        public Button pNoAdsButton;
        public Button T3Button;
        public Button T4Button;
        public Button T3_SButton;
        public Button T4_SButton;
        #region PRICETEXT
        [Header("Price")]
        public Text pNoAdsTextPrice;
        public Text T3TextPrice;
        public Text T4TextPrice;
        public Text T3_STextPrice;
        public Text T4_STextPrice;
        #endregion
        #region DESCRIPTIONTEXT
        [Header("Description")]
        public Text pNoAdsTextDescription;
        public Text T3TextDescription;
        public Text T4TextDescription;
        public Text T3_STextDescription;
        public Text T4_STextDescription;
        #endregion
        #region FAKEPRICETEXT
        [Header("FakePrice")]
        public string pNoAdsFakePrice;
        public string T3FakePrice;
        public string T4FakePrice;
        public string T3_SFakePrice;
        public string T4_SFakePrice;
        #endregion
        #region FAKEDESCRIPTIONTEXT
        [Header("FakeDescription")]
        public string pNoAdsFakeDescription;
        public string T3FakeDescription;
        public string T4FakeDescription;
        public string T3_SFakeDescription;
        public string T4_SFakeDescription;
        #endregion
    }
    public IAPUI m_IAPUI;

    #region NOTINAPP, NOCONNECT, INAPPREAL, INAPPFAKE
    [Header("InApp")]
    public string pNoAds = string.Empty;
    public string T3 = string.Empty;
    public string T4 = string.Empty;
    public string T3_S = string.Empty;
    public string T4_S = string.Empty;
    /// <summary>
    /// Shown while the real store is not initialized; fake mode never touches it.
    /// </summary>
    public GameObject noConnect;
    public GameObject ShowRemoveADSObj;

    /// <summary>
    /// Switches every path at once: the listeners Awake attaches, IsInitialized (always true when
    /// set) and the texts Update writes.
    /// </summary>
    public bool FakeShop;
    #endregion

    #region HELPFULLTABLE
    public HelpPanel m_HelpPanel;

    #endregion

    #region AWAKE
    /// <summary>
    /// Listeners are added once per component instance. Each lambda reads the id field when the
    /// button is clicked, not when it is attached, so ids changed after Awake still take effect.
    /// </summary>
    void Awake()
    {
        if (!FakeShop)
        {
            // GetString returns an empty string for a missing key, so the HasKey test is what
            // makes an absent "BIKE" behave like "BikeDucktape".
            if (PlayerPrefs.GetString("BIKE") == "BikeDucktape" || !PlayerPrefs.HasKey("BIKE"))
            {
                // Add a listener to each button to buy corresponding product
                if (m_IAPUI.T3Button)
                    m_IAPUI.T3Button.onClick.AddListener(() => BuyProductID(T3));
                if (m_IAPUI.T4Button)
                    m_IAPUI.T4Button.onClick.AddListener(() => BuyProductID(T4));
            }

            // Any "BIKE" value other than these two wires neither product pair, leaving only the
            // pNoAds button active.
            if (PlayerPrefs.GetString("BIKE") == "Scooter")
            {
                if (m_IAPUI.T3_SButton)
                    m_IAPUI.T3_SButton.onClick.AddListener(() => BuyProductID(T3_S));
                if (m_IAPUI.T4_SButton)
                    m_IAPUI.T4_SButton.onClick.AddListener(() => BuyProductID(T4_S));
            }

            if (m_IAPUI.pNoAdsButton)
                m_IAPUI.pNoAdsButton.onClick.AddListener(() => BuyProductID(pNoAds));
        }

        else
        {
            // Same button selection as the real branch, but clicks grant the reward directly
            // through FakeProcessPurchase.
            if (PlayerPrefs.GetString("BIKE") == "BikeDucktape" || !PlayerPrefs.HasKey("BIKE"))
            {
                if (m_IAPUI.T3Button)
                    m_IAPUI.T3Button.onClick.AddListener(() => FakeProcessPurchase(T3));
                if (m_IAPUI.T4Button)
                    m_IAPUI.T4Button.onClick.AddListener(() => FakeProcessPurchase(T4));
            }

            if (PlayerPrefs.GetString("BIKE") == "Scooter")
            {
                if (m_IAPUI.T3_SButton)
                    m_IAPUI.T3_SButton.onClick.AddListener(() => FakeProcessPurchase(T3_S));
                if (m_IAPUI.T4_SButton)
                    m_IAPUI.T4_SButton.onClick.AddListener(() => FakeProcessPurchase(T4_S));
            }

            if (m_IAPUI.pNoAdsButton)
                m_IAPUI.pNoAdsButton.onClick.AddListener(() => FakeProcessPurchase(pNoAds));
        }
    }
    #endregion

    #region BOOL IS INITIALIZED
    /// <summary>
    /// Reports readiness from the two static store references; the store calls in Update,
    /// BuyProductID and RestorePurchases rely on both being set.
    /// </summary>
    public bool IsInitialized()
    {
        if (!FakeShop)
        {
            return InAppManagerCustom.m_StoreController != null && InAppManagerCustom.m_StoreExtensionProvider != null;
        }
        else
            return true;
    }
    #endregion

    #region UPDATE
    /// <summary>
    /// Runs every frame, so the texts are rewritten from the store or the fake strings on each
    /// frame rather than once.
    /// </summary>
    void Update()
    {
        if (!FakeShop)
        {
            if (PlayerPrefs.GetString("BIKE") == "BikeDucktape" || !PlayerPrefs.HasKey("BIKE"))
            {
                if (m_IAPUI.T3Button)
                    m_IAPUI.T3Button.interactable = IsInitialized();
                if (m_IAPUI.T4Button)
                    m_IAPUI.T4Button.interactable = IsInitialized();
            }

            if (PlayerPrefs.GetString("BIKE") == "Scooter")
            {
                if (m_IAPUI.T3_SButton)
                    m_IAPUI.T3_SButton.interactable = IsInitialized();
                if (m_IAPUI.T4_SButton)
                    m_IAPUI.T4_SButton.interactable = IsInitialized();
            }

            // Buttons stay disabled until both store references exist, which blocks clicks before
            // BuyProductID could succeed.
            m_IAPUI.pNoAdsButton.interactable = IsInitialized();
            
            noConnect.SetActive(!IsInitialized());
            // Store metadata is read only after initialization; until then the labels keep their
            // previous text.
            if (IsInitialized())
            {
                if (PlayerPrefs.GetString("BIKE") == "BikeDucktape" || !PlayerPrefs.HasKey("BIKE"))
                {
                    // WithID looks up the product by its id; localizedPriceString is the price as
                    // formatted by the store, shown after "BUY: ".
                    m_IAPUI.T3TextPrice.text = "BUY: " + InAppManagerCustom.m_StoreController.products.WithID(T3).metadata.localizedPriceString;
                    m_IAPUI.T4TextPrice.text = "BUY: " + InAppManagerCustom.m_StoreController.products.WithID(T4).metadata.localizedPriceString;
                }
                if (PlayerPrefs.GetString("BIKE") == "Scooter")
                {
                    m_IAPUI.T3_STextPrice.text = "BUY: " + InAppManagerCustom.m_StoreController.products.WithID(T3_S).metadata.localizedPriceString;
                    m_IAPUI.T4_STextPrice.text = "BUY: " + InAppManagerCustom.m_StoreController.products.WithID(T4_S).metadata.localizedPriceString;
                }
                if (PlayerPrefs.GetString("BIKE") == "BikeDucktape" || !PlayerPrefs.HasKey("BIKE"))
                {
                    if (m_IAPUI.T3TextDescription)
                        m_IAPUI.T3TextDescription.text = InAppManagerCustom.m_StoreController.products.WithID(T3).metadata.localizedDescription.ToString();
                    if (m_IAPUI.T4TextDescription)
                        m_IAPUI.T4TextDescription.text = InAppManagerCustom.m_StoreController.products.WithID(T4).metadata.localizedDescription.ToString();
                }

                if (PlayerPrefs.GetString("BIKE") == "Scooter")
                {
                    if (m_IAPUI.T3_STextDescription)
                        m_IAPUI.T3_STextDescription.text = InAppManagerCustom.m_StoreController.products.WithID(T3_S).metadata.localizedDescription.ToString();
                    if (m_IAPUI.T4_STextDescription)
                        m_IAPUI.T4_STextDescription.text = InAppManagerCustom.m_StoreController.products.WithID(T4_S).metadata.localizedDescription.ToString();
                }

                m_IAPUI.pNoAdsTextDescription.text = "BUY: " + InAppManagerCustom.m_StoreController.products.WithID(pNoAds).metadata.localizedPriceString;

            }
        }
        else
        {
            // The fake branch sets only the tier texts; it does not change interactable, noConnect
            // or any pNoAds text.
            if (PlayerPrefs.GetString("BIKE") == "BikeDucktape" || !PlayerPrefs.HasKey("BIKE"))
            {
                if (m_IAPUI.T3TextPrice)
                    m_IAPUI.T3TextPrice.text = "BUY: " + m_IAPUI.T3FakePrice;

                if (m_IAPUI.T4TextPrice)
                    m_IAPUI.T4TextPrice.text = "BUY: " + m_IAPUI.T4FakePrice;

            }

            if (PlayerPrefs.GetString("BIKE") == "Scooter")
            {
                if (m_IAPUI.T3_STextPrice)
                    m_IAPUI.T3_STextPrice.text = "BUY: " + m_IAPUI.T3_SFakePrice;

                if (m_IAPUI.T4_STextPrice)
                    m_IAPUI.T4_STextPrice.text = "BUY: " + m_IAPUI.T4_SFakePrice;
            }

            if (PlayerPrefs.GetString("BIKE") == "BikeDucktape" || !PlayerPrefs.HasKey("BIKE"))
            {
                if (m_IAPUI.T3TextDescription)
                    m_IAPUI.T3TextDescription.text = m_IAPUI.T3FakeDescription;
                if (m_IAPUI.T4TextDescription)
                    m_IAPUI.T4TextDescription.text = m_IAPUI.T4FakeDescription;
            }

            if (PlayerPrefs.GetString("BIKE") == "Scooter")
            {
                if (m_IAPUI.T3_STextDescription)
                    m_IAPUI.T3_STextDescription.text = m_IAPUI.T3_SFakeDescription;
                if (m_IAPUI.T4_STextDescription)
                    m_IAPUI.T4_STextDescription.text = m_IAPUI.T4_SFakeDescription;
            }
        }
    }
    #endregion

    #region BUY PRODUCT
    /// <summary>
    /// Starts a real purchase. It requires an initialized store and a product that exists and is
    /// availableToPurchase. InitiatePurchase is asynchronous, so success is delivered later through
    /// ProcessPurchase and failure through OnPurchaseFailed. Any exception is caught and logged, so
    /// a button click does not throw.
    /// </summary>
    public void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                Product product = InAppManagerCustom.m_StoreController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    InAppManagerCustom.m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    #endregion

    #region RESTOREPURCHASE
    /// <summary>
    /// Restoring uses the Apple extension from the static extension provider, so it runs only on
    /// iPhone and macOS players.
    /// </summary>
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

            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = InAppManagerCustom.m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
                                      {
                                          // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                                          // no purchases are available to be restored.
                                          Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                                      });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    #endregion

    #region PROCESSPURCHASE
    /// <summary>
    /// Maps a completed purchase to its reward using ordinal, case-sensitive id matching: T3 and
    /// T3_S call BuyTier(2), T4 and T4_S call BuyTier(3), and all of them set NoAdsBought. pNoAds
    /// only sets NoAdsBought and then calls ViewController.Instance.OnGameButtonClick. An id that
    /// matches nothing grants nothing but is still returned as Complete.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        if (String.Equals(args.purchasedProduct.definition.id, T3, StringComparison.Ordinal))
        {
            m_HelpPanel.BuyTier(2);
            InAppManagerCustom.NoAdsBought = true;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, T4, StringComparison.Ordinal))
        {
            m_HelpPanel.BuyTier(3);
            InAppManagerCustom.NoAdsBought = true;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, T3_S, StringComparison.Ordinal))
        {
            m_HelpPanel.BuyTier(2);
            InAppManagerCustom.NoAdsBought = true;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, T4_S, StringComparison.Ordinal))
        {
            m_HelpPanel.BuyTier(3);
            InAppManagerCustom.NoAdsBought = true;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, pNoAds, StringComparison.Ordinal))
        {
            InAppManagerCustom.NoAdsBought = true;
            ViewController.Instance.OnGameButtonClick();
        }


        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Fake-mode counterpart of ProcessPurchase with the same id-to-tier mapping. It also stores
    /// "FakeADS" = "buy" in PlayerPrefs for every matched id. String == compares by value, so an id
    /// that matches no field does nothing at all.
    /// </summary>
    public void FakeProcessPurchase(string inapp)
    {
        if (inapp==T3)
        {
            m_HelpPanel.BuyTier(2);
            InAppManagerCustom.NoAdsBought = true;
            PlayerPrefs.SetString("FakeADS", "buy");
        }
        else if (inapp==T4)
        {
            m_HelpPanel.BuyTier(3);
            InAppManagerCustom.NoAdsBought = true;
            PlayerPrefs.SetString("FakeADS", "buy");
        }
        else if (inapp==T3_S)
        {
            m_HelpPanel.BuyTier(2);
            InAppManagerCustom.NoAdsBought = true;
            PlayerPrefs.SetString("FakeADS", "buy");
        }
        else if (inapp==T4_S)
        {
            m_HelpPanel.BuyTier(3);
            InAppManagerCustom.NoAdsBought = true;
            PlayerPrefs.SetString("FakeADS", "buy");
        }
        else if (inapp==pNoAds)
        {
            InAppManagerCustom.NoAdsBought = true;
            PlayerPrefs.SetString("FakeADS", "buy");
            ViewController.Instance.OnGameButtonClick();
        }
    }
    #endregion

    #region FAILEDPURCHASE
    /// <summary>
    /// Only logs the failure. It uses storeSpecificId, which may differ from the definition.id
    /// printed in ProcessPurchase.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
    #endregion
}
