// Stand-in for Stan's iOS Native StoreKit (billing: plain): there is no store here, so nothing happens.
public class IOSInAppPurchaseManager
{
    public void restorePurchases()
    {
    }
}

public class ISN_Result
{
    public bool IsSucceeded;
}

public class IOSStoreKitResult : ISN_Result
{
}

public class IOSStoreKitRestoreResult : ISN_Result
{
}
