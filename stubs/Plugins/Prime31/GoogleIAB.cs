// Stand-in for Prime31's Google In-App Billing plugin (GoogleIAB, GoogleIABManager): a store where nothing is paid. Billing starts and the inventory lists the products asked for, with no price and no purchase; every purchase fails unpaid, and only a test's own call to GoogleIAB.testPurchaseAnswer can make one succeed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PluginStandIns;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public enum GooglePurchaseState { Purchased, Canceled, Refunded }

		public string packageName;
		public string orderId;
		public string productId;
		public string developerPayload;
		public string type;
		public long purchaseTime;
		public GooglePurchaseState purchaseState;
		public string purchaseToken;
		public string signature;
		public string originalJson;

		public override string ToString() { return string.Format("<GooglePurchase> productId: {0}, orderId: {1}, state: {2}", productId, orderId, purchaseState); }
	}

	public class GoogleSkuInfo
	{
		public string title;
		public string price;
		public string type;
		public string description;
		public string productId;
		public string priceCurrencyCode;
		public long priceAmountMicros;

		public override string ToString() { return string.Format("<GoogleSkuInfo> productId: {0}, price: {1} {2}", productId, price, priceCurrencyCode); }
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

		internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
		internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
		internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
		internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
	}

	public static class GoogleIAB
	{
		const string Unpaid = "Nothing is paid here";
		const int UserCanceled = 1;

		// For tests only: when a test sets this, purchaseProduct(sku, payload) answers with the purchase it returns (null still fails).
		public static Func<string, string, GooglePurchase> testPurchaseAnswer;

		public static void init(string publicKey)
		{
			Debug.Log("GoogleIAB: " + Unpaid);
			// The publicKey is ignored and billing is always reported as supported.
			PluginCallbacks.Post(GoogleIABManager.BillingSupported);
		}
		public static void queryInventory(string[] skus)
		{
			// Each non-empty sku becomes a GoogleSkuInfo with its id as title, type "inapp" and
			// empty price fields; empty skus are dropped and no owned purchases are listed.
			List<GoogleSkuInfo> infos = skus.Where(s => s.Length > 0).Select(s => new GoogleSkuInfo { productId = s, title = s, type = "inapp", description = string.Empty, price = string.Empty, priceCurrencyCode = string.Empty }).ToList();
			PluginCallbacks.Post(() => GoogleIABManager.QueryInventorySucceeded(new List<GooglePurchase>(), infos));
		}
		/// <summary>
		/// Consumption always fails with the unpaid message, since nothing is ever owned here.
		/// </summary>
		public static void consumeProduct(string sku) { PluginCallbacks.Post(() => GoogleIABManager.ConsumeFailed(Unpaid)); }
		public static void consumeProducts(string[] skus) { foreach (string sku in skus) consumeProduct(sku); }

		public static void purchaseProduct(string sku) { purchaseProduct(sku, string.Empty); }
		public static void purchaseProduct(string sku, string developerPayload)
		{
			// Without testPurchaseAnswer, or when it returns null, the purchase fails with
			// response 1 (user canceled); the real plugin opens Google Play's purchase flow.
			Func<string, string, GooglePurchase> answer = testPurchaseAnswer;
			GooglePurchase purchase = answer != null ? answer(sku, developerPayload) : null;
			if (purchase != null) PluginCallbacks.Post(() => GoogleIABManager.PurchaseSucceeded(purchase));
			else PluginCallbacks.Post(() => GoogleIABManager.PurchaseFailed(Unpaid, UserCanceled));
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable items = obj as IEnumerable;
			Debug.Log(items != null && !(obj is string) ? "[" + string.Join(", ", items.Cast<object>()) + "]" : obj?.ToString());
		}
	}
}
