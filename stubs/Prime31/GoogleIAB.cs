// Stand-in for Prime31's Google Play billing plug-in (Prime31.GoogleIAB, GoogleIABManager). The
// store answers unpaid: billing is supported, the inventory lists the skus asked for that the
// store sells, and every purchase fails unless a test has set GoogleIAB.storePays. A paid purchase
// is owned until it is consumed, and the inventory lists it meanwhile. The plug-in's answers
// arrive in the next frame, as the engine delivers a plug-in's messages.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public static class GoogleIAB
	{
		/// <summary>Set only by tests: while true the store takes payment and purchases succeed. False by default.</summary>
		public static bool storePays;

		/// <summary>The store's listing of the products it sells, by sku.</summary>
		private static readonly Dictionary<string, GoogleSkuInfo> listings = new Dictionary<string, GoogleSkuInfo>
		{
			{ "com.torrifen.golf.credits100", new GoogleSkuInfo { productId = "com.torrifen.golf.credits100", description = "100 TORRIFEN Credits", price = "$0.99", priceCurrencyCode = "USD" } },
			{ "com.torrifen.golf.credits550", new GoogleSkuInfo { productId = "com.torrifen.golf.credits550", description = "550 TORRIFEN Credits", price = "$4.99", priceCurrencyCode = "USD" } },
			{ "com.torrifen.golf.levelup.bronze", new GoogleSkuInfo { productId = "com.torrifen.golf.levelup.bronze", description = "Level-Up Bronze Bundle", price = "$2.99", priceCurrencyCode = "USD" } }
		};

		private static bool autoVerifySignatures = true;
		private static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();
		/// <summary>Purchase token to purchase, for every purchase the store took payment for.</summary>
		private static readonly Dictionary<string, GooglePurchase> paid = new Dictionary<string, GooglePurchase>();
		private static int orderCount;

		public static void init(string publicKey)
		{
			GoogleIABManager.RaiseBillingSupported();
		}

		/// <summary>With false, a paid purchase is first handed over unverified, as its JSON and signature.</summary>
		public static void setAutoVerifySignatures(bool shouldVerify)
		{
			autoVerifySignatures = shouldVerify;
		}

		/// <summary>Answers with the purchases owned and not consumed, and the listing of each sku asked for that the store sells.</summary>
		public static void queryInventory(string[] skus)
		{
			if (skus == null || skus.Length == 0)
			{
				GoogleIABManager.RaiseQueryInventoryFailed("No skus to query");
				return;
			}
			List<GoogleSkuInfo> infos = skus.Where(listings.ContainsKey).Select(sku => listings[sku]).ToList();
			GoogleIABManager.RaiseQueryInventorySucceeded(owned.Values.ToList(), infos);
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			// The answers carry Google Play's response codes: 6 for an error, 7 for an item already owned.
			if (!storePays)
			{
				GoogleIABManager.RaisePurchaseFailed("The store took no payment for " + sku, 6);
				return;
			}
			if (owned.ContainsKey(sku))
			{
				GoogleIABManager.RaisePurchaseFailed("Item already owned: " + sku, 7);
				return;
			}
			orderCount++;
			Dictionary<string, object> fields = new Dictionary<string, object>
			{
				{ "orderId", "GPA.0000-0000-0000-" + orderCount.ToString("D5") },
				{ "productId", sku },
				{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
				{ "purchaseState", 0 },
				{ "developerPayload", developerPayload },
				{ "purchaseToken", "token." + orderCount }
			};
			GooglePurchase purchase = new GooglePurchase(fields);
			owned[sku] = purchase;
			lock (paid)
				paid[purchase.purchaseToken] = purchase;
			if (!autoVerifySignatures)
				GoogleIABManager.RaisePurchaseCompleteAwaitingVerification(MiniJSON.Json.Serialize(fields), string.Empty);
			GoogleIABManager.RaisePurchaseSucceeded(purchase);
		}

		public static void consumeProduct(string sku)
		{
			if (sku != null && owned.TryGetValue(sku, out GooglePurchase purchase))
			{
				owned.Remove(sku);
				GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase);
			}
			else
			{
				GoogleIABManager.RaiseConsumePurchaseFailed("Item not owned: " + sku);
			}
		}

		/// <summary>The purchase the store took payment for with this token; null when it took none.</summary>
		internal static GooglePurchase FindPaidPurchase(string purchaseToken)
		{
			lock (paid)
				return purchaseToken != null && paid.TryGetValue(purchaseToken, out GooglePurchase purchase) ? purchase : null;
		}

		/// <summary>A new start of the app: the plug-in has no listeners and the store takes no payment until a test says so.</summary>
		public static void Reset()
		{
			storePays = false;
			autoVerifySignatures = true;
			GoogleIABManager.RemoveListeners();
		}
	}

	/// <summary>The billing plug-in's events.</summary>
	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
#pragma warning disable CS0067 // the stand-in's store always supports billing
		public static event Action<string> billingNotSupportedEvent;
#pragma warning restore CS0067
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void RemoveListeners()
		{
			billingSupportedEvent = null;
			billingNotSupportedEvent = null;
			queryInventorySucceededEvent = null;
			queryInventoryFailedEvent = null;
			purchaseCompleteAwaitingVerificationEvent = null;
			purchaseSucceededEvent = null;
			purchaseFailedEvent = null;
			consumePurchaseSucceededEvent = null;
			consumePurchaseFailedEvent = null;
		}

		internal static void RaiseBillingSupported()
		{
			PluginMessages.Post(() => billingSupportedEvent?.Invoke());
		}

		internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
			PluginMessages.Post(() => queryInventorySucceededEvent?.Invoke(purchases, skus));
		}

		internal static void RaiseQueryInventoryFailed(string error)
		{
			PluginMessages.Post(() => queryInventoryFailedEvent?.Invoke(error));
		}

		internal static void RaisePurchaseCompleteAwaitingVerification(string purchaseJson, string signature)
		{
			PluginMessages.Post(() => purchaseCompleteAwaitingVerificationEvent?.Invoke(purchaseJson, signature));
		}

		internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
		{
			PluginMessages.Post(() => purchaseSucceededEvent?.Invoke(purchase));
		}

		internal static void RaisePurchaseFailed(string error, int response)
		{
			PluginMessages.Post(() => purchaseFailedEvent?.Invoke(error, response));
		}

		internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase)
		{
			PluginMessages.Post(() => consumePurchaseSucceededEvent?.Invoke(purchase));
		}

		internal static void RaiseConsumePurchaseFailed(string error)
		{
			PluginMessages.Post(() => consumePurchaseFailedEvent?.Invoke(error));
		}
	}
}
