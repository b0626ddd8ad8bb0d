// Stand-in for the Google Play billing plug-in (GoogleIAB, GoogleIABManager). It answers unpaid:
// a purchase fails unless a test's own call, MarkPaid, has marked that product paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string packageName;
	public string productId;
}

public class GoogleSkuInfo
{
	public string productId;
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void InventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
	internal static void PurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void PurchaseFailed(string e) { if (purchaseFailedEvent != null) purchaseFailedEvent(e); }
}

public static class GoogleIAB
{
	const string PackageName = "com.example.cargame14";
	static HashSet<string> paid = new HashSet<string>();
	static List<string> owned = new List<string>();

	/// <summary>
	/// The key is ignored, and billing support is reported within this call, whereas the real
	/// plug-in answers later through the event.
	/// </summary>
	public static void init(string publicKey)
	{
		GoogleIABManager.BillingSupported();
	}

	/// <summary>
	/// Every requested sku comes back with only its id and no price or title, and this query never
	/// fails.
	/// </summary>
	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		foreach (string id in owned)
			purchases.Add(new GooglePurchase { packageName = PackageName, productId = id });
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
			infos.Add(new GoogleSkuInfo { productId = sku });
		GoogleIABManager.InventorySucceeded(purchases, infos);
	}

	public static void purchaseProduct(string sku)
	{
		if (!paid.Contains(sku))
		{
			GoogleIABManager.PurchaseFailed("not paid: " + sku);
			return;
		}
		paid.Remove(sku);
		if (!owned.Contains(sku)) owned.Add(sku);
		GoogleIABManager.PurchaseSucceeded(new GooglePurchase { packageName = PackageName, productId = sku });
	}

	public static void consumeProduct(string sku)
	{
		owned.Remove(sku);
	}

	/// <summary>A test's own call: the next purchase of this product is paid.</summary>
	public static void MarkPaid(string sku)
	{
		paid.Add(sku);
	}

	public static bool IsOwned(string sku)
	{
		return owned.Contains(sku);
	}

}
