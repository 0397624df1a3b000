// Stand-in for the Tapjoy offer-wall SDK (TapjoyUnity.Tapjoy, TJPlacement): Connect succeeds at
// once; a placement's request brings its content at once, and ShowContent shows it until the
// player dismisses it in the next frame.
using System;
using UnityEngine;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static event Action OnConnectSuccess;

		internal static bool connected;

		public static void Connect(string sdkKey)
		{
			connected = true;
			OnConnectSuccess?.Invoke();
		}

		public static void SetUserID(string userId)
		{
		}

		public static void SubjectToGDPR(bool subjectToGDPR)
		{
		}

		/// <summary>"1" when the player consents, "0" when not.</summary>
		public static void SetUserConsent(string consent)
		{
		}
	}

	public class TJPlacement
	{
		public static event Action<TJPlacement> OnRequestSuccess;
		public static event Action<TJPlacement, string> OnRequestFailure;
		public static event Action<TJPlacement> OnContentReady;
		public static event Action<TJPlacement> OnContentShow;
		public static event Action<TJPlacement> OnContentDismiss;

		private bool contentAvailable;

		private TJPlacement()
		{
		}

		public static TJPlacement CreatePlacement(string placementName)
		{
			return new TJPlacement();
		}

		/// <summary>Brings the placement's content; a request before Connect fails.</summary>
		public void RequestContent()
		{
			if (!Tapjoy.connected)
			{
				OnRequestFailure?.Invoke(this, "Tapjoy is not connected");
				return;
			}
			contentAvailable = true;
			OnRequestSuccess?.Invoke(this);
			OnContentReady?.Invoke(this);
		}

		public bool IsContentAvailable()
		{
			return contentAvailable;
		}

		/// <summary>Shows the content until the player dismisses it in the next frame; it is used up then.</summary>
		public void ShowContent()
		{
			if (!contentAvailable)
				return;
			contentAvailable = false;
			OnContentShow?.Invoke(this);
			PluginMessages.Post(() => OnContentDismiss?.Invoke(this));
		}
	}
}
