// Stand-in for Stan's Android Native billing (plain): there is no billing service, so the store answers unpaid.
using System;
using System.Collections.Generic;

public class AndroidInAppPurchaseManager
{
    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionProductConsumed;
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;

    // Only a test's own call to PayNextPurchase may make a purchase succeed.
    private static bool payNext;

    public AndroidInventory inventory = new AndroidInventory();

    // Stand-in only: a test pays for the next purchase (once).
    public static void PayNextPurchase()
    {
        payNext = true;
    }

    public void addProduct(string sku)
    {
    }

    public void loadStore()
    {
        // Setup always reports failure here, unlike the plugin, which reports whether billing with
        // Google Play connected.
        ActionBillingSetupFinished?.Invoke(new BillingResult(false, null));
    }

    public void retrieveProducDetails()
    {
        ActionRetrieveProducsFinished?.Invoke(new BillingResult(false, null));
    }

    public void purchase(string sku)
    {
        if (!payNext)
        {
            ActionProductPurchased?.Invoke(new BillingResult(false, null));
            return;
        }
        payNext = false;
        GooglePurchaseTemplate bought = new GooglePurchaseTemplate { SKU = sku };
        inventory.Purchases[sku] = bought;
        ActionProductPurchased?.Invoke(new BillingResult(true, bought));
    }

    public void Consume(string sku)
    {
        GooglePurchaseTemplate bought;
        if (inventory.Purchases.TryGetValue(sku, out bought))
        {
            inventory.Purchases.Remove(sku);
            ActionProductConsumed?.Invoke(new BillingResult(true, bought));
        }
        else
        {
            ActionProductConsumed?.Invoke(new BillingResult(false, null));
        }
    }

    public void consume(string sku)
    {
        Consume(sku);
    }
}

public class AndroidInventory
{
    internal readonly Dictionary<string, GooglePurchaseTemplate> Purchases = new Dictionary<string, GooglePurchaseTemplate>();

    // No product details without a store.
    public GoogleProductTemplate GetProductDetails(string sku)
    {
        // Always null here, unlike the plugin, which returns the details fetched by
        // retrieveProducDetails.
        return null;
    }

    public bool IsProductPurchased(string sku)
    {
        return Purchases.ContainsKey(sku);
    }
}

public class BillingResult
{
    public bool isSuccess;
    public GooglePurchaseTemplate purchase;

    public BillingResult(bool isSuccess, GooglePurchaseTemplate purchase)
    {
        this.isSuccess = isSuccess;
        this.purchase = purchase;
    }
}

public class GooglePurchaseTemplate
{
    public string SKU;
}

public class GoogleProductTemplate
{
    public string price;
}
