using GameAnalyticsSDK;
using SimpleJSON;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using static AnalyticsManager;

public class PurchaseManager : Singleton<PurchaseManager>, IStoreListener {

    /// Product identifiers for IAPS
    public const string PRODUCT_ID_BUY100COINS = "purchase_coins_100";

    IStoreController _storeController;
    IExtensionProvider _extensionProvider;

    //Purchase Analytics Location.
    private string _currentPurchaseStore;

    //Analytics Events
    private Dictionary<string, string> _itemTypes = new Dictionary<string, string>();

    private void DistributeRewards(string productId) {
        switch (productId) {
            // Buy100Coins
            case PRODUCT_ID_BUY100COINS:
                Singleton<CurrencyManager>.instance.AddCurrency(new Currency(100, 0, 0));
                Singleton<AnalyticsManager>.instance.IAPPurchaseCoins(100, PurchaseManager.PRODUCT_ID_BUY100COINS);
                break;
            // error case
            default:
                Debug.LogError("No reward specified for ID " + productId + " in PurchaseManager.DistributeRewards.");
                Singleton<AnalyticsManager>.instance.IAPPurchaseError(productId, "No reward specified for ID in DistributeRewards.");
                break;
        }
    }

    private void InitializeProducts(ConfigurationBuilder builder) {
        builder.AddProduct(PRODUCT_ID_BUY100COINS, ProductType.Consumable); //100 coins
        _itemTypes[PRODUCT_ID_BUY100COINS] = "CoinPack";
    }

    public void Purchase100Coins(string storeLocation) {
       PurchaseItem(PRODUCT_ID_BUY100COINS, storeLocation);
    }

    public void PurchaseItem(string productId, string storeLocation) {
        if (!IsInitialized()) {
            Debug.LogError("PurchaseItem failed: not initialized.");
            return;
        }

        Debug.Log("purchasing product " + productId);

        Product purchaseProduct = _storeController.products.WithID(productId);

        if (purchaseProduct != null && purchaseProduct.availableToPurchase) {
            Debug.Log("purchasing product: " + purchaseProduct.definition.id);

            _currentPurchaseStore = storeLocation;
            Singleton<AnalyticsManager>.instance.IAPPurchaseBegun(purchaseProduct.definition.id, storeLocation);
            _storeController.InitiatePurchase(purchaseProduct);
        }
        else if (purchaseProduct == null) {
            Debug.LogWarning("PurchaseItem failed: not found");
            Singleton<AnalyticsManager>.instance.LogError(GAErrorSeverity.Warning, "PurchaseItem failed: not found");
        }
        else {
            Debug.LogWarning("PurchaseItem failed: item not available to purchase");
            Singleton<AnalyticsManager>.instance.LogError(GAErrorSeverity.Warning, "PurchaseItem failed: item not available to purchase");
        }
    }

    public void RestorePurchases() {
        if (!IsInitialized()) {
            Debug.LogError("RestorePurchases failed: not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            Debug.Log("restoring purchases");

            IAppleExtensions ex = _extensionProvider.GetExtension<IAppleExtensions>();
            ex.RestoreTransactions((result) => {
                Debug.Log("restore purchase result: " + result);
            });
        }
        else {
            Debug.LogWarning("No IAP restore action available for this platform.");
        }
    }

    public bool ShouldShowRestore() {
        return (Application.platform == RuntimePlatform.IPhonePlayer ||
        Application.platform == RuntimePlatform.OSXPlayer);
    }

    #region IStoreListener methods
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        _storeController = controller;
        _extensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        string outputStr = "IAP initialization failed: " + error;

        Debug.LogWarning(outputStr);
        Singleton<AnalyticsManager>.instance.LogError(GAErrorSeverity.Error, "IAP failed to initialize: " + error.ToString());
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
        Debug.Log("ProcessPurchase called for id " + args.purchasedProduct.definition.id);

        DistributeRewards(args.purchasedProduct.definition.id);

        IAPReceiptData receiptData = new IAPReceiptData();

        if (args.purchasedProduct.receipt != null) {
            JSONNode receiptJSON = JSON.Parse(args.purchasedProduct.receipt);

#if UNITY_ANDROID
            // The unified receipt holds Google Play's purchase data and signature in its Payload.
            JSONNode payloadJSON = JSON.Parse(receiptJSON["Payload"].Value);
            if (payloadJSON["json"].HasValue() && payloadJSON["signature"].HasValue()) {
                receiptData.AndroidReceipt = payloadJSON["json"].Value;
                receiptData.AndroidSignature = payloadJSON["signature"].Value;
            }
            else {
                Singleton<AnalyticsManager>.instance.IAPPurchaseError(args.purchasedProduct.definition.id, "Couldn't decode Android purchase receipt.");
            }
#endif
        }

        var product = args.purchasedProduct;
        Singleton<AnalyticsManager>.instance.IAPPurchaseComplete(product.definition.id,
            product.metadata.isoCurrencyCode,
            product.metadata.localizedPrice,
            this._itemTypes[product.definition.id],
            this._currentPurchaseStore,
            receiptData);

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
        Debug.LogWarning("IAP purchase of " + product.definition.id + " failed: " + reason);

        if (reason == PurchaseFailureReason.UserCancelled) {
            Singleton<AnalyticsManager>.instance.IAPPurchaseCancelled(product.definition.id);
        }
        else {
            Singleton<AnalyticsManager>.instance.IAPPurchaseError(product.definition.id, reason.ToString());
        }
    }
    #endregion
    
    #region Initialization
    void InitializeAPI() {
        if (IsInitialized()) {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        InitializeProducts(builder);

        UnityPurchasing.Initialize(this, builder);
    }

    bool IsInitialized() {
        return _storeController != null && _extensionProvider != null;
    }
    #endregion

    static Action<bool> kk;
    protected override void Awake() {
        if (_storeController == null) {
            InitializeAPI();
        }
    }
}
