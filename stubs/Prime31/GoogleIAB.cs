// Stands in for the Prime31 Google In-App Billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo).
// Plain stand-in: no store is reached and nothing is ever paid. Billing answers unpaid: a purchase fails as cancelled
// unless a test has called GoogleIAB.AllowNextPurchaseForTest(). Answers arrive on the next frame, as the plug-in's do.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	// Products bought in this process and not yet consumed.
	static readonly List<string> owned = new List<string>();
	static bool allowNextPurchase;

	// Stand-in only, for tests: the next purchaseProduct succeeds once instead of failing as cancelled.
	// Nothing in the game or the Player may call it.
	public static void AllowNextPurchaseForTest()
	{
		allowNextPurchase = true;
	}

	public static void init(string publicKey)
	{
		Debug.Log("[GoogleIAB] init (stand-in, unpaid)");
		ServiceQueue.Post(GoogleIABManager.billingSupported);
	}

	public static void setAutoVerifySignatures(bool shouldVerify)
	{
	}

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
		{
			if (string.IsNullOrEmpty(sku) || infos.Exists(i => i.productId == sku))
				continue;
			// The stand-in's own catalogue values (no store is asked): the title is the id, one placeholder price.
			infos.Add(new GoogleSkuInfo { productId = sku, title = sku, price = "0.99", priceCurrencyCode = "USD" });
			if (owned.Contains(sku))
				purchases.Add(new GooglePurchase(sku));
		}
		ServiceQueue.Post(() => GoogleIABManager.inventory(purchases, infos));
	}

	public static void purchaseProduct(string sku)
	{
		bool allowed = allowNextPurchase;
		allowNextPurchase = false;
		if (!allowed)
			ServiceQueue.Post(() => GoogleIABManager.purchaseFailed("User canceled", 1));
		else if (owned.Contains(sku))
			ServiceQueue.Post(() => GoogleIABManager.purchaseFailed("Item Already Owned", 7));
		else
		{
			owned.Add(sku);
			ServiceQueue.Post(() => GoogleIABManager.purchased(new GooglePurchase(sku)));
		}
	}

	public static void consumeProduct(string sku)
	{
		if (owned.Remove(sku))
			ServiceQueue.Post(() => GoogleIABManager.consumed(new GooglePurchase(sku)));
		else
			ServiceQueue.Post(() => GoogleIABManager.consumeFailed("Item not owned: " + sku));
	}

	public static void consumeProducts(string[] skus)
	{
		foreach (string sku in skus)
			if (sku != null)
				consumeProduct(sku);
	}
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void billingSupported() { billingSupportedEvent?.Invoke(); }
	internal static void inventory(List<GooglePurchase> p, List<GoogleSkuInfo> s) { queryInventorySucceededEvent?.Invoke(p, s); }
	internal static void purchased(GooglePurchase p) { purchaseSucceededEvent?.Invoke(p); }
	internal static void purchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
	internal static void consumed(GooglePurchase p) { consumePurchaseSucceededEvent?.Invoke(p); }
	internal static void consumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
}

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased }

	internal GooglePurchase(string sku)
	{
		productId = sku;
		purchaseState = GooglePurchaseState.Purchased;
		signature = ""; // nothing signs the stand-in's purchases
	}

	public string productId { get; private set; }
	public GooglePurchaseState purchaseState { get; private set; }
	public string signature { get; private set; }

	public override string ToString()
	{
		return "<GooglePurchase> productId: " + productId + ", purchaseState: " + purchaseState;
	}
}

public class GoogleSkuInfo
{
	public string productId { get; internal set; }
	public string title { get; internal set; }
	public string price { get; internal set; }
	public string priceCurrencyCode { get; internal set; }

	public override string ToString()
	{
		return "<GoogleSkuInfo> productId: " + productId + ", title: " + title + ", price: " + price + " " + priceCurrencyCode;
	}
}
