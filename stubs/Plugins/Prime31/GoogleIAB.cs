// Stand-in for Prime31's Google In-App Billing plugin (GoogleIAB, GoogleIABManager): there is no store here, so billing is unavailable and every purchase fails; only a test's own call to GoogleIAB.testPurchaseAnswer can make one succeed.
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

		internal static void BillingNotSupported(string error) { billingNotSupportedEvent?.Invoke(error); }
		internal static void QueryInventoryFailed(string error) { queryInventoryFailedEvent?.Invoke(error); }
		internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
		internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
		internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
	}

	public static class GoogleIAB
	{
		const string Unavailable = "Billing is not available";
		const int BillingUnavailable = 3;

		// For tests only: when a test sets this, purchaseProduct(sku, payload) answers with the purchase it returns (null still fails).
		public static Func<string, string, GooglePurchase> testPurchaseAnswer;

		public static void init(string publicKey)
		{
			Debug.Log("GoogleIAB: " + Unavailable);
			PluginCallbacks.Post(() => GoogleIABManager.BillingNotSupported(Unavailable));
		}
		public static void queryInventory(string[] skus) { PluginCallbacks.Post(() => GoogleIABManager.QueryInventoryFailed(Unavailable)); }
		public static void consumeProduct(string sku) { PluginCallbacks.Post(() => GoogleIABManager.ConsumeFailed(Unavailable)); }
		public static void consumeProducts(string[] skus) { foreach (string sku in skus) consumeProduct(sku); }

		public static void purchaseProduct(string sku) { purchaseProduct(sku, string.Empty); }
		public static void purchaseProduct(string sku, string developerPayload)
		{
			Func<string, string, GooglePurchase> answer = testPurchaseAnswer;
			GooglePurchase purchase = answer != null ? answer(sku, developerPayload) : null;
			if (purchase != null) PluginCallbacks.Post(() => GoogleIABManager.PurchaseSucceeded(purchase));
			else PluginCallbacks.Post(() => GoogleIABManager.PurchaseFailed(Unavailable, BillingUnavailable));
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
