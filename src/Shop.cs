/*
 * Runs in-app purchasing for six consumable coin-and-diamond packs through the Unity IAP store
 * listener callbacks. Awake registers the packs and starts initialization. The store then calls
 * either OnInitialized, which keeps the controller and fills ProductLabels with localized prices,
 * or OnInitializeFailed. The UI calls SelectItem to pick an index and BuyItem to start a purchase.
 * m_PurchaseInProgress blocks further purchases until ProcessPurchase credits the player singleton
 * and shows the confirmation panel, or OnPurchaseFailed reports an error.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;

public class Shop : MonoBehaviour, IStoreListener 
{
    public GameObject ShopPanel;
    public GameObject BuyConfirmPanel;
    public GameObject RestoreButton;
    public Text BuyConfirmTitle;
    public Text BuyConfirmCoins;
    public Text BuyConfirmDiamonds;
    public Text[] ProductLabels;

    private static Shop instance;
    /// <summary>
    /// Lazily finds the Shop on the object named ShopCanvas. If no such object exists, Find yields
    /// null and GetComponent throws; the getter then logs and returns null without caching, so the
    /// next access searches again.
    /// </summary>
    public static Shop Instance
    {
        get
        {
            if (instance == null)
            {
                try 
                {
                    instance = GameObject.Find("ShopCanvas").GetComponent<Shop>();
                }
                catch(System.NullReferenceException e)
                {
                    Debug.Log(e);
                    return null;
                }
            }
            
            return instance;
        }
    }

    /// <summary>
    /// Set only in OnInitialized. BuyItem, GetProducts and RestoreTransactions rely on
    /// initialization having succeeded.
    /// </summary>
    private IStoreController m_Controller;
    private IAppleExtensions m_AppleExtensions;

    /// <summary>
    /// Set by BuyItem and cleared only by ProcessPurchase and OnPurchaseFailed; a deferred purchase
    /// leaves it set.
    /// </summary>
    private bool m_PurchaseInProgress;

    /// <summary>
    /// Index into products.all used by BuyItem. It starts at 1, the second product, and is set to 1
    /// again after initialization.
    /// </summary>
    private int m_SelectedItemIndex = 1;

    /// <summary>
    /// Both panels start hidden each time the component is enabled; SwitchShopPanel shows the shop.
    /// </summary>
    public void OnEnable()
    {
        ShopPanel.SetActive(false);
        BuyConfirmPanel.SetActive(false);
    }   

    /// <summary>
    /// The restore button is hidden whether the panel is being shown or hidden.
    /// </summary>
    public void SwitchShopPanel(bool isActive)
    {
        ShopPanel.SetActive(isActive);
        RestoreButton.SetActive(false);
    }

    public void BuyItem()
    {
        // The click sound plays even when the purchase below is refused.
        if (SoundManager.Instance != null) SoundManager.Instance.PlayClickSound();

        if (m_PurchaseInProgress == true)
        {
            return;
        }
        // There is no bounds check: the index from SelectItem must be below products.all.Length or
        // the array access throws.
        m_Controller.InitiatePurchase(m_Controller.products.all[m_SelectedItemIndex]);
        m_PurchaseInProgress = true;
    }

    public void SelectItem(int index)
    {
        m_SelectedItemIndex = index;
        if (SoundManager.Instance != null) SoundManager.Instance.PlayClickSound();
    }

    /// <summary>
    /// Builds one "title - price" string per product, in products.all order, from the store's
    /// localized metadata.
    /// </summary>
    public List<string> GetProducts()
    {
        List<string> products = new List<string>();
        for (int index = 0; index < m_Controller.products.all.Length; index++)
        {
            Product item = m_Controller.products.all[index];

			string noProductAvailableText = string.Format("{0} - {1}", item.metadata.localizedTitle, item.metadata.localizedPriceString);

            products.Add(noProductAvailableText);
        }
        return products;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.m_Controller = controller;
        this.m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        // Deferred purchases only reach OnDeferred for logging and do not clear
        // m_PurchaseInProgress.
        this.m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        if (m_Controller.products.all.Length > 0)
        {
            m_SelectedItemIndex = 1;
        }

        // Label i receives the price of product i, so ProductLabels needs at least as many entries
        // as the store returns products. Only the price is shown, not the title.
        for (int index = 0; index < m_Controller.products.all.Length; index++)
        {
            Product item = m_Controller.products.all[index];
            string localizedPrice = item.metadata.localizedPriceString;
            
			ProductLabels[index].text = localizedPrice;
        }
    }

    /// <summary>
    /// Credits the player for a finished purchase, chosen by product id. Example: pack3 adds 200000
    /// to Balance and 15 to Diamond and marks isAnyPurchaseComplete. It then calls
    /// CommitToCloud(true) after those changes so they are included, and shows the confirmation
    /// panel. An id with no case grants nothing but is still returned as Complete.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Cleared first, so BuyItem accepts a new purchase whichever product arrived.
        m_PurchaseInProgress = false;

        switch (e.purchasedProduct.definition.id) 
        {
        case "casino.vr.pack1":
                    Singleton<Gracz>.Instance.Balance += 10000; // 10k
                    Singleton<Gracz>.Instance.Diamond += 1; // 1 diamond
                    Singleton<Gracz>.Instance.isAnyPurchaseComplete = true;
                    Singleton<Gracz>.Instance.CommitToCloud(true);
                     
                    // The panel texts are fixed strings with dots as thousand separators; when a
                    // pack's amounts change, update both the credit lines and these texts.
                    BuyConfirmPanel.SetActive(true);
                    BuyConfirmCoins.text = "10.000";
                    BuyConfirmDiamonds.text = "1";
                    BuyConfirmTitle.text = "Purchase successful";
                
            break;
        case "casino.vr.pack2":
                    Singleton<Gracz>.Instance.Balance += 50000; // 50k
                    Singleton<Gracz>.Instance.Diamond += 5; // 5 diamonds
                    Singleton<Gracz>.Instance.isAnyPurchaseComplete = true;
                    Singleton<Gracz>.Instance.CommitToCloud(true);

                    BuyConfirmPanel.SetActive(true);
                    BuyConfirmCoins.text = "50.000";
                    BuyConfirmDiamonds.text = "5";
                    BuyConfirmTitle.text = "Purchase successful";
                
            break;
        case "casino.vr.pack3":
                    Singleton<Gracz>.Instance.Balance += 200000; // 200k
                    Singleton<Gracz>.Instance.Diamond += 15; // 15 diamonds
                    Singleton<Gracz>.Instance.isAnyPurchaseComplete = true;
                    Singleton<Gracz>.Instance.CommitToCloud(true);

                    BuyConfirmPanel.SetActive(true);
                    BuyConfirmCoins.text = "200.000";
                    BuyConfirmDiamonds.text = "15";
                    BuyConfirmTitle.text = "Purchase successful";
                
            break;
			case "casino.vr.pack4":
                    Singleton<Gracz>.Instance.Balance += 500000; // 500k
                    Singleton<Gracz>.Instance.Diamond += 40; // 40 diamonds
                    Singleton<Gracz>.Instance.isAnyPurchaseComplete = true;
                    Singleton<Gracz>.Instance.CommitToCloud(true);

                    BuyConfirmPanel.SetActive(true);
                    BuyConfirmCoins.text = "500.000";
                    BuyConfirmDiamonds.text = "40";
                    BuyConfirmTitle.text = "Purchase successful";
                
            break;
			case "casino.vr.pack5":
                    Singleton<Gracz>.Instance.Balance += 1500000; // 1.5M
                    Singleton<Gracz>.Instance.Diamond += 90; // 90 diamonds
                    Singleton<Gracz>.Instance.isAnyPurchaseComplete = true;
                    Singleton<Gracz>.Instance.CommitToCloud(true);

                    BuyConfirmPanel.SetActive(true);
                    BuyConfirmCoins.text = "1.500.000";
                    BuyConfirmDiamonds.text = "90";
                    BuyConfirmTitle.text = "Purchase successful";
                
            break;
			case "casino.vr.pack6":
                    Singleton<Gracz>.Instance.Balance += 4000000; // 4M
                    Singleton<Gracz>.Instance.Diamond += 200; // 200 diamonds
                    Singleton<Gracz>.Instance.isAnyPurchaseComplete = true;
                    Singleton<Gracz>.Instance.CommitToCloud(true);

                    BuyConfirmPanel.SetActive(true);
                    BuyConfirmCoins.text = "4.000.000";
                    BuyConfirmDiamonds.text = "200";
                    BuyConfirmTitle.text = "Purchase successful";
            break;
        }

        // Complete tells the purchasing system the consumable has been handled, so the transaction
        // is not delivered again. Rewards must therefore be granted before this return.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Logging happens only in debug builds, but the flag is reset in every build so the player can
    /// try again.
    /// </summary>
    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("Purchase failed: " + item.definition.id);
            Debug.Log(r);
        }
        
        m_PurchaseInProgress = false;
    }

    /// <summary>
    /// Only logs, and only in debug builds. m_Controller stays null, so buying and listing products
    /// cannot work afterwards.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("Billing failed to initialize!");
            switch (error)
            {
                case InitializationFailureReason.AppNotKnown:
                    Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
                case InitializationFailureReason.PurchasingUnavailable:
                    Debug.Log("Billing disabled!");
                break;
                case InitializationFailureReason.NoProductsAvailable:
                    Debug.Log("No products available for purchase!");
                break;
            }
        }
    }

    /// <summary>
    /// The fake store UI mode only affects runs that use the fake store.
    /// </summary>
    public void Awake()
    {
        
        StandardPurchasingModule module = StandardPurchasingModule.Instance();
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;

        var builder = ConfigurationBuilder.Instance(module);

        IGooglePlayConfiguration googleConfiguration = builder.Configure<IGooglePlayConfiguration>();
        googleConfiguration.SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

        // Each pack uses the same identifier on both stores and in ProcessPurchase's switch, so a
        // new pack needs an AddProduct call here and a matching case there.
        builder.AddProduct("casino.vr.pack1", ProductType.Consumable, new IDs
        {
            { "casino.vr.pack1", GooglePlay.Name },
			{ "casino.vr.pack1", AppleAppStore.Name }
        });

        builder.AddProduct("casino.vr.pack2", ProductType.Consumable, new IDs
        {
            { "casino.vr.pack2", GooglePlay.Name },
            { "casino.vr.pack2", AppleAppStore.Name }
        });

        builder.AddProduct("casino.vr.pack3", ProductType.Consumable, new IDs
        {
            { "casino.vr.pack3", GooglePlay.Name },
            { "casino.vr.pack3", AppleAppStore.Name }
        });

		builder.AddProduct("casino.vr.pack4", ProductType.Consumable, new IDs
        {
            { "casino.vr.pack4", GooglePlay.Name },
            { "casino.vr.pack4", AppleAppStore.Name }
        });

		builder.AddProduct("casino.vr.pack5", ProductType.Consumable, new IDs
        {
            { "casino.vr.pack5", GooglePlay.Name },
            { "casino.vr.pack5", AppleAppStore.Name }
        });

		builder.AddProduct("casino.vr.pack6", ProductType.Consumable, new IDs
        {
            { "casino.vr.pack6", GooglePlay.Name },
            { "casino.vr.pack6", AppleAppStore.Name }
        });

        // Initialization is asynchronous: the result arrives later through OnInitialized or
        // OnInitializeFailed, not when this call returns.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Relies on OnInitialized having stored the Apple extension; the outcome arrives in
    /// OnTransactionsRestored.
    /// </summary>
    public void RestoreTransactions()
    {
        m_AppleExtensions.RestoreTransactions(OnTransactionsRestored);
    }

    /// <summary>
    /// Writes a log line only in debug builds and does not consult the success argument.
    /// </summary>
    private void OnTransactionsRestored(bool success)
    {
        if (Debug.isDebugBuild)
            Debug.Log("Transactions restored.");
    }

    private void OnDeferred(Product item)
    {
        if (Debug.isDebugBuild)
            Debug.Log("Purchase deferred: " + item.definition.id);
    }
}
