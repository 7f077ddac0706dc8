/*
 * Sets up Unity in-app purchasing for a remove-ads item and three gold and three cash packs, and
 * turns completed purchases into saved PlayerPrefs values. Start begins initialization only while
 * the static store controller is null. The store then calls OnInitialized with the controller and
 * extension provider, which are kept in static fields. Buy requests go through BuyProductID, which
 * needs both fields set, and the store reports each outcome through ProcessPurchase or
 * OnPurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;

public class Purchaser : MonoBehaviour, IStoreListener
{
    public static string removeAdsProductId = "shg.removeads";

    public static string goldPack1ProductId = "az.goldpack1";
    public static string goldPack2ProductId = "az.goldpack2";
    public static string goldPack3ProductId = "az.goldpack3";

    public static string cashPack1ProductId = "az.cashpack1";
    public static string cashPack2ProductId = "az.cashpack2";
    public static string cashPack3ProductId = "az.cashpack3";

    /// <summary>
    /// These fields are static, so once set they are shared by every Purchaser, and initialization
    /// is not repeated when the object is recreated.
    /// </summary>
    private static IStoreController iStoreController;
    private static IExtensionProvider iExtensionProvider;

    void Start()
    {
        if (iStoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        iStoreController = controller;
        iExtensionProvider = extensions;
    }

    /// <summary>
    /// The fields stay null, so the next Purchaser Start tries to initialize again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Each id test is independent and ordinal, so only an exact, case-sensitive match grants
        // anything; the remove-ads flag is stored as the string Yes.
        if (String.Equals(args.purchasedProduct.definition.id, removeAdsProductId, StringComparison.Ordinal))
        {
            PlayerPrefs.SetString("RemoveAds", "Yes");
        }

        //Goldpacks
        if (String.Equals(args.purchasedProduct.definition.id, goldPack1ProductId, StringComparison.Ordinal))
        {
            // Rewards add to the saved total, which defaults to 0: 200 saved gold plus the second
            // pack gives 1700.
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + 500);
        }

        if (String.Equals(args.purchasedProduct.definition.id, goldPack2ProductId, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + 1500);
        }

        if (String.Equals(args.purchasedProduct.definition.id, goldPack3ProductId, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + 3000);
        }

        //Cashpacks
        if (String.Equals(args.purchasedProduct.definition.id, cashPack1ProductId, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + 5000);
        }

        if (String.Equals(args.purchasedProduct.definition.id, cashPack2ProductId, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + 15000);
        }

        if (String.Equals(args.purchasedProduct.definition.id, cashPack3ProductId, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + 30000);
        }

        // Complete is returned for every id, including one that matches no branch and so grants
        // nothing.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Remove-ads is NonConsumable and owned once; the packs are Consumable and can be bought
        // repeatedly.
        builder.AddProduct(removeAdsProductId, ProductType.NonConsumable);

        //Goldpacks
        builder.AddProduct(goldPack1ProductId, ProductType.Consumable);
        builder.AddProduct(goldPack2ProductId, ProductType.Consumable);
        builder.AddProduct(goldPack3ProductId, ProductType.Consumable);

        //Cashpacks
        builder.AddProduct(cashPack1ProductId, ProductType.Consumable);
        builder.AddProduct(cashPack2ProductId, ProductType.Consumable);
        builder.AddProduct(cashPack3ProductId, ProductType.Consumable);

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return iStoreController != null && iExtensionProvider != null;
    }

    public void BuyConsumable(string _productId)
    {
        BuyProductID(_productId);
    }

    public void BuyNonConsumable(string _productId)
    {
        BuyProductID(_productId);
    }

    /// <summary>
    /// Does nothing when the store is not ready or the id is unknown or unavailable, so callers get
    /// no failure signal here.
    /// </summary>
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = iStoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                iStoreController.InitiatePurchase(product);
            }
        }
    }
}
