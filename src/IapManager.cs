using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Stores;

/// <summary>
/// The game's real-money purchases over Unity IAP. Start registers the packs of IapList with the
/// store; once the store answers, the packs it sells go to UI_Wnd_IAP.IAPList with their prices.
/// A paid pack's coins or crystals are added (and saved), the special ship's offer (the IapItemBuy
/// on the pack's button) gets the ship, and the player is marked as paying (no ads), before
/// OnPurchase(true) is sent; a refused or failed purchase sends OnPurchase(false).
/// </summary>
public class IapManager : MonoBehaviour, IStoreListener
{
    public static IapManager Instance;
    public static bool StartBuy;                 // покупка отправлена в магазин и ждёт ответа
    public static event Action<bool> OnPurchase;

    public List<IAPObj> IapList;                 // наборы, в порядке кнопок магазина

    IStoreController controller;
    IExtensionProvider extensions;
    bool initializing;

    public bool Initialized
    {
        get { return controller != null; }
    }

    void Awake()
    {
        if (Instance && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        InitializePurchasing();
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void InitializePurchasing()
    {
        if (Initialized || initializing)
        {
            return;
        }
        initializing = true;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (IAPObj obj in IapList)
        {
            builder.AddProduct(obj.Id, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public static void BuyProduct(string productId)
    {
        if (StartBuy)
        {
            return;
        }
        if (!Instance)
        {
            Purchased(false);
            return;
        }
        if (Instance.controller == null)
        {
            // The store has not answered yet: it is asked again, and the purchase fails if it
            // still has not answered.
            Instance.InitializePurchasing();
        }
        if (Instance.controller == null)
        {
            Purchased(false);
            return;
        }
        Product product = Instance.controller.products.WithID(productId);
        if (product == null || !product.availableToPurchase)
        {
            Debug.Log("IAP: product not available " + productId);
            Purchased(false);
            return;
        }
        StartBuy = true;
        Instance.controller.InitiatePurchase(product);
    }

    /// <summary>
    /// Apple stores hand back earlier purchases on request; Google Play hands them back itself
    /// when the store is initialized, so there only a store not yet initialized is asked again.
    /// </summary>
    public void RestorePurchase()
    {
        if (controller == null)
        {
            InitializePurchasing();
            return;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            extensions.GetExtension<IAppleExtensions>().RestoreTransactions(OnRestore);
        }
    }

    void OnRestore(bool ok)
    {
        Debug.Log("IAP: restore " + ok);
    }

    static void Purchased(bool ok)
    {
        StartBuy = false;
        if (OnPurchase != null)
        {
            OnPurchase(ok);
        }
    }

    IAPObj GetPack(string productId)
    {
        foreach (IAPObj obj in IapList)
        {
            if (obj.Id == productId)
            {
                return obj;
            }
        }
        return null;
    }

    // Список для окна магазина: наборы по порядку, пока магазин их продаёт, с его ценами.
    void FillShopList()
    {
        List<IAPObj> list = new List<IAPObj>();
        foreach (IAPObj obj in IapList)
        {
            Product product = controller.products.WithID(obj.Id);
            if (product == null || !product.availableToPurchase)
            {
                break;
            }
            IAPObj shop = new IAPObj();
            shop.Id = obj.Id;
            shop.Count = obj.Count;
            shop.Crystals = obj.Crystals;
            shop.Iap = product.metadata;
            obj.Iap = product.metadata;
            list.Add(shop);
        }
        UI_Wnd_IAP.IAPList = list;
    }

    #region IStoreListener
    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        initializing = false;
        controller = sc;
        extensions = ep;
        FillShopList();
        if (UI_Wnd_IAP.Instance)
        {
            // The store answered, so the network is back too.
            UI_Wnd_IAP.Instance.Connected = true;
            UI_Wnd_IAP.Instance.InternetError = false;
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        initializing = false;
        Debug.Log("IAP: initialize failed " + error);
        if (UI_Wnd_IAP.Instance)
        {
            UI_Wnd_IAP.Instance.Connected = false;
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        IAPObj pack = GetPack(e.purchasedProduct.definition.id);
        if (pack != null)
        {
            if (pack.Crystals)
            {
                GameEnvironment.AddCrystals(pack.Count);
            }
            else
            {
                GameEnvironment.AddCoins(pack.Count);
            }
            // The special ship's offer sells its product on its own buy button.
            foreach (IapItemBuy offer in FindObjectsOfType<IapItemBuy>())
            {
                if (offer.GetComponent<UI_Btn_IAP_Buy>().ID == pack.Id)
                {
                    offer.BuySpecial();
                    GameEnvironment.Save();
                }
            }
            // Any paid pack also switches the ads off ("+No ADS" on the pack).
            SKConst.savePayData();
        }
        Purchased(pack != null);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("IAP: purchase failed " + (product != null ? product.definition.id : string.Empty) + " " + reason);
        Purchased(false);
    }
    #endregion
}
