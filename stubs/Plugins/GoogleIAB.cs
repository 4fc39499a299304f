// Stands in for the Google Play in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo): it answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	static bool initialised;
	static readonly HashSet<string> purchased = new HashSet<string>();

	// Test hooks: only a test's own call can make a product purchased.
	public static void TestMarkPurchased(string sku) { purchased.Add(sku); }
	public static void TestReset() { purchased.Clear(); initialised = false; }

	/// <summary>
	/// This raises billingSupportedEvent at once, inside the call; the plug-in instead answers
	/// later, after contacting Google Play, through billingSupportedEvent or
	/// billingNotSupportedEvent, and this stub never raises the latter.
	/// </summary>
	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB.init");
		initialised = true;
		GoogleIABManager.RaiseBillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		Debug.Log("GoogleIAB.queryInventory " + string.Join(",", skus));
		if (!initialised) { GoogleIABManager.RaiseQueryInventoryFailed("billing not initialised"); return; }
		var purchases = new List<GooglePurchase>();
		var infos = new List<GoogleSkuInfo>();
		foreach (var sku in skus)
		{
			infos.Add(new GoogleSkuInfo { productId = sku });
			if (purchased.Contains(sku)) purchases.Add(new GooglePurchase(sku, GooglePurchase.GooglePurchaseState.Purchased));
		}
		GoogleIABManager.RaiseQueryInventorySucceeded(purchases, infos);
	}

	/// <summary>
	/// This fails at once with response 6 unless a test has marked the SKU purchased, whereas the
	/// plug-in opens the Play purchase flow and reports the outcome later.
	/// </summary>
	public static void purchaseProduct(string sku)
	{
		Debug.Log("GoogleIAB.purchaseProduct " + sku);
		if (initialised && purchased.Contains(sku))
		{
			GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase(sku, GooglePurchase.GooglePurchaseState.Purchased));
			return;
		}
		GoogleIABManager.RaisePurchaseFailed("no billing in this build", 6);
	}
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;

#pragma warning disable CS0067
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
#pragma warning restore CS0067

	internal static void RaiseBillingSupported() { billingSupportedEvent?.Invoke(); }
	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { queryInventorySucceededEvent?.Invoke(p, s); }
	internal static void RaiseQueryInventoryFailed(string error) { queryInventoryFailedEvent?.Invoke(error); }
	internal static void RaisePurchaseSucceeded(GooglePurchase p) { purchaseSucceededEvent?.Invoke(p); }
	internal static void RaisePurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
}

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Cancelled, Refunded }

	public string packageName = "stand.in.package";
	public string productId;
	public GooglePurchaseState purchaseState;

	public GooglePurchase(string productId, GooglePurchaseState purchaseState) { this.productId = productId; this.purchaseState = purchaseState; }
	public override string ToString() { return "GooglePurchase " + packageName + " | " + productId + " | " + purchaseState; }
}

public class GoogleSkuInfo
{
	public string productId;
}
