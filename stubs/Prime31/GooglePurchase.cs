// Stand-in for Prime31's Google Play billing records (Prime31.GooglePurchase, GoogleSkuInfo): a
// purchase read from the fields of Google's purchase JSON, and a product's store listing.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public class GooglePurchase
	{
		public string orderId;
		public string productId;
		/// <summary>0 purchased, 1 cancelled, 2 refunded.</summary>
		public int purchaseState;
		/// <summary>Milliseconds since 1970 (UTC).</summary>
		public long purchaseTime;
		public string purchaseToken;
		public string developerPayload;

		public GooglePurchase(Dictionary<string, object> fields)
		{
			orderId = Text(fields, "orderId");
			productId = Text(fields, "productId");
			purchaseState = (int)Number(fields, "purchaseState");
			purchaseTime = Number(fields, "purchaseTime");
			purchaseToken = Text(fields, "purchaseToken");
			developerPayload = Text(fields, "developerPayload");
		}

		private static string Text(Dictionary<string, object> fields, string key)
		{
			return fields != null && fields.TryGetValue(key, out object value) && value != null ? value.ToString() : null;
		}

		private static long Number(Dictionary<string, object> fields, string key)
		{
			return fields != null && fields.TryGetValue(key, out object value) && value != null ? Convert.ToInt64(value) : 0;
		}
	}

	public class GoogleSkuInfo
	{
		public string productId;
		public string description;
		/// <summary>The price as the store shows it, with its currency sign.</summary>
		public string price;
		public string priceCurrencyCode;
	}
}
