/*
 * Registers the ZTag packs and the ad-removal product with Unity Purchasing and turns a finished
 * purchase into its reward: ZTags added to the saved balance, or the remove-ads flag set. The
 * single instance is built by a static initializer, so initialization runs when the class is first
 * used.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : IStoreListener
{
    static readonly string[] productIds = { "ztags_50", "ztags_150", "ztags_250", "ztags_350", "ztags_500", "ztags_750", "remove_ads" };
    /// <summary>
    /// Parallel to the first six productIds: entry i of productIds grants zTagsAmounts[i], so
    /// "ztags_250" at index 2 gives 250.
    /// </summary>
    static readonly int[] zTagsAmounts = { 50, 150, 250, 350, 500, 750 };

    public static Purchaser instance = new Purchaser();

    StoreController storeController;

    Purchaser()
    {
        // Only "remove_ads" is non-consumable, so it can be restored; the ZTag packs are
        // consumable and can be bought again.
        storeController = UnityPurchasing.Initialize(this, productIds.ToDictionary(id => id, id => id == "remove_ads" ? ProductType.NonConsumable : ProductType.Consumable));
    }

    public void BuyProduct(int productIndex)
    {
        storeController.InitiatePurchase(productIds[productIndex]);
    }

    public void RestorePurchases()
    {
        storeController.RestoreTransactions(result => Debug.Log("RestorePurchases finished: " + result));
    }

    public void ProcessPurchase(string productId)
    {
        int productIndex = Array.IndexOf(productIds, productId);
        // Indexes past the ZTag packs, that is "remove_ads" at index 6, go to the else branch.
        if (productIndex < zTagsAmounts.Length)
        {
            PrefsManager.zTagsAmount += zTagsAmounts[productIndex];
            UIController.Instance.UpdateZTagsAmountUI();
        }
        else
        {
            PrefsManager.removeAds = true;
        }

        Debug.Log("Purchased " + productId);
    }

    public void OnPurchaseFailed(string productId, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase of " + productId + " failed: " + reason);
    }
}
