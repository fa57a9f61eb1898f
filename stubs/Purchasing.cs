// Stand-in for Unity IAP (UnityEngine.Purchasing) and its app store, a billing service not rebuilt: it answers
// unpaid, every purchase declined and nothing to restore. Only a test's own call may set StoreController.pays.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing;

public enum ProductType { Consumable, NonConsumable }

public enum PurchaseFailureReason { PaymentDeclined }

public interface IStoreListener
{
    void ProcessPurchase(string productId);
    void OnPurchaseFailed(string productId, PurchaseFailureReason reason);
}

public class StoreController
{
    internal static bool pays;
    static HashSet<string> owned = new HashSet<string>();
    internal IStoreListener listener;
    internal Dictionary<string, ProductType> products;

    public void InitiatePurchase(string productId)
    {
        if (!pays)
        {
            listener.OnPurchaseFailed(productId, PurchaseFailureReason.PaymentDeclined);
            return;
        }
        if (products[productId] == ProductType.NonConsumable)
            owned.Add(productId);
        listener.ProcessPurchase(productId);
    }

    public void RestoreTransactions(Action<bool> callback)
    {
        foreach (string productId in owned)
            listener.ProcessPurchase(productId);
        callback(true);
    }
}

public static class UnityPurchasing
{
    public static StoreController Initialize(IStoreListener listener, Dictionary<string, ProductType> products)
    {
        return new StoreController { listener = listener, products = products };
    }
}
