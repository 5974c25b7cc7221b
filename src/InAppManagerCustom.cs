/*
 * Registers five non-consumable products whose IDs are read from the linked SimpleInAppManager at
 * Start, then keeps the controller and extensions in static fields once initialization succeeds.
 * Purchase results and failures are forwarded to that manager, so m_SimpleInAppManager must be set
 * before Start runs.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store listener of the real shop: initializes Unity IAP with the shop's products and hands
/// purchases on to it.
/// </summary>
public class InAppManagerCustom : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so any script can reach the store; null until OnInitialized runs, and
    /// OnInitializeFailed only logs, leaving them unset.
    /// </summary>
    public static IStoreController m_StoreController;
    public static IExtensionProvider m_StoreExtensionProvider;
    public static bool NoAdsBought;

    public SimpleInAppManager m_SimpleInAppManager;

    void Start()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(m_SimpleInAppManager.pNoAds, ProductType.NonConsumable);
        builder.AddProduct(m_SimpleInAppManager.T3, ProductType.NonConsumable);
        builder.AddProduct(m_SimpleInAppManager.T4, ProductType.NonConsumable);
        builder.AddProduct(m_SimpleInAppManager.T3_S, ProductType.NonConsumable);
        builder.AddProduct(m_SimpleInAppManager.T4_S, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        return m_SimpleInAppManager.ProcessPurchase(args);
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        m_SimpleInAppManager.OnPurchaseFailed(product, failureReason);
    }
}
