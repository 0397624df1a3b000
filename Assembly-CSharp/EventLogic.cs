/*
 * Formats each analytics event as one line and writes it to the Unity log. The named helpers
 * supply fixed event names, categories and actions, and all of them except LogMobileRegistration
 * go through LogEvent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Analytics events, written to the log.
/// </summary>
public static class EventLogic
{
	public static void LogEvent(string eventName, string category, string action, string label = null, string value = null, Dictionary<string, string> data = null)
	{
		// Example: ("VideoProviderFailed", "Ads", "p", "x", "t") gives "Event VideoProviderFailed:
		// Ads/p x = t". An empty or null label or value is left out, and data is appended as
		// "{key=value, ...}" in the dictionary's enumeration order.
		string line = string.Format("Event {0}: {1}/{2}", eventName, category, action);
		if (!string.IsNullOrEmpty(label))
			line += " " + label;
		if (!string.IsNullOrEmpty(value))
			line += " = " + value;
		if (data != null && data.Count > 0)
			line += " {" + string.Join(", ", data.Select(pair => pair.Key + "=" + pair.Value)) + "}";
		Debug.Log(line);
	}

	public static void LogMobileRegistration(string eventName, string category, string action, string label)
	{
		// Unlike LogEvent, the label is always written, so an empty label leaves a trailing space.
		Debug.Log(string.Format("Event {0}: {1}/{2} {3}", eventName, category, action, label));
	}

	public static void LogCashPlayClick()
	{
		LogEvent("CashPlayClick", "CashPlay", "CashPlayExternal");
	}

	/// <summary>
	/// Revenue from a purchase the store has confirmed.
	/// </summary>
	public static void LogPurchase(string price, string currencyCode, int quantity, string productId, string description)
	{
		// The purchase details travel only in data, with label and value null, so a quantity of 3
		// appears as "quantity=3" inside the braces.
		Dictionary<string, string> data = new Dictionary<string, string>();
		data["price"] = price;
		data["currency"] = currencyCode;
		data["quantity"] = quantity.ToString();
		data["product"] = productId;
		data["description"] = description;
		LogEvent("Purchase", "Credits", "InAppPurchases", null, null, data);
	}

	public static void LowMemoryPanelDisplayed()
	{
		LogEvent("LowMemoryPanelDisplayed", "Device", "LowMemory");
	}

	public static void VideoProviderTimedOut(string provider, string placement)
	{
		LogEvent("VideoProviderTimedOut", "Ads", provider, placement);
	}

	public static void VideoProviderFailed(string provider, string placement, string reason)
	{
		LogEvent("VideoProviderFailed", "Ads", provider, placement, reason);
	}
}
