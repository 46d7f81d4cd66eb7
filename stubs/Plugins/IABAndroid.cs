// Stand-in for the Google Play in-app billing plug-in. There is no store here: billing is
// reported supported, restoring finds nothing, and every purchase is reported cancelled, so
// nothing is ever paid for.
using System;

public class IABAndroid
{
	public static void init(string publicKey)
	{
	}

	public static void startCheckBillingAvailableRequest()
	{
		IABAndroidManager.Raise(IABAndroidManager.billingSupportedEvent, true);
	}

	public static void purchaseProduct(string productId)
	{
		IABAndroidManager.Raise(IABAndroidManager.purchaseCancelledEvent, productId);
	}

	public static void restoreTransactions()
	{
		if (IABAndroidManager.transactionsRestoredEvent != null)
			IABAndroidManager.transactionsRestoredEvent();
	}

	public static void stopBillingService()
	{
	}
}

public class IABAndroidManager
{
	public static Action<bool> billingSupportedEvent;
	public static Action<string> purchaseSucceededEvent;
	public static Action<string> purchaseCancelledEvent;
	public static Action<string> purchaseRefundedEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action transactionsRestoredEvent;
	public static Action<string> transactionRestoreFailedEvent;

	internal static void Raise<T>(Action<T> e, T value)
	{
		if (e != null)
			e(value);
	}
}
