/*
 * Builds the store configuration once IAPConfig is loaded, then initialises Unity IAP with itself
 * as the IStoreListener. It passes each store event to the one PurchaseListener set last.
 * BuyProductID works only after OnInitialized has stored the controller; before that, or for an
 * unknown or unavailable product, it only logs. A listener set after initialisation never receives
 * onInitSuccess.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Persistent link to the store: registers the products of IAPConfig, keeps their price strings in
/// Static.__IAP_PRICE_STRING__ and passes the store's answers to the listener of the screen that sells.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    public static Purchaser Instance;

    private IStoreController storeController;
    private PurchaseListener listener;

    void Awake()
    {
        // A later copy destroys itself, which keeps the first instance and its store link.
        if (Instance)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Waits for the config tables, which AssetLoader loads after the first frame.
    /// </summary>
    IEnumerator Start()
    {
        // Checked once per frame until the config exists.
        yield return new WaitUntil(() => UIConfig.Instance.GetIAPConfig() != null);
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (ProductConfig product in UIConfig.Instance.GetIAPConfig().GetListProduct())
        {
            // Each product is registered under its config name and product type.
            builder.AddProduct(product.nameProduct, product.type);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void SetPurchaseListener(PurchaseListener listener)
    {
        this.listener = listener;
    }

    public void BuyProductID(string productId)
    {
        Product product = storeController != null ? storeController.products.WithID(productId) : null;
        if (product != null && product.availableToPurchase)
        {
            storeController.InitiatePurchase(product);
        }
        else
        {
            Debug.Log("BuyProductID FAIL: " + productId);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        foreach (Product product in controller.products.all)
        {
            // The store's localized price strings are stored by product id and overwrite any
            // earlier entries.
            Static.__IAP_PRICE_STRING__[product.definition.id] = product.metadata.localizedPriceString;
        }
        if (listener != null)
        {
            listener.onInitSuccess?.Invoke();
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed: " + error);
        if (listener != null)
        {
            listener.onInitFailed?.Invoke();
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (listener != null)
        {
            // Always returns Complete, so the store treats the purchase as finished once this call
            // returns.
            listener.onPurchaseSuccess(e.purchasedProduct);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        if (listener != null)
        {
            listener.onPurchaseFailed(product, reason);
        }
    }
}
