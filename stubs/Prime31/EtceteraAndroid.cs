// Stand-in for Prime31's Android helper plug-ins (Prime31.EtceteraAndroid, GoogleCloudMessaging):
// the progress dialog, local notifications and the share sheet are kept where a test can read
// them; there is no push service, so registering for push (kept as the sender id) brings nothing.
using System.Collections.Generic;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		/// <summary>A local notification the game scheduled.</summary>
		public sealed class Notification
		{
			public long secondsFromNow;
			public string title;
			public string body;
			public string id;
			public int requestCode;
		}

		/// <summary>The title of the progress dialog on screen; null when none is shown.</summary>
		public static string progressDialogTitle;

		/// <summary>The local notifications scheduled, in order.</summary>
		public static readonly List<Notification> scheduledNotifications = new List<Notification>();

		/// <summary>The texts handed to the share sheet, each with its subject, chooser title and file.</summary>
		public static readonly List<string[]> shares = new List<string[]>();

		public static void showProgressDialog(string title, string message)
		{
			progressDialogTitle = title;
		}

		public static void hideProgressDialog()
		{
			progressDialogTitle = null;
		}

		public static void scheduleNotification(long secondsFromNow, string title, string body, string tickerText, string id, int requestCode)
		{
			scheduledNotifications.Add(new Notification { secondsFromNow = secondsFromNow, title = title, body = body, id = id, requestCode = requestCode });
		}

		public static void shareWithNativeShareIntent(string text, string subject, string chooserTitle, string filePath)
		{
			shares.Add(new[] { text, subject, chooserTitle, filePath });
		}
	}

	/// <summary>Google Cloud Messaging (push): there is no push service, so nothing arrives.</summary>
	public static class GoogleCloudMessaging
	{
		/// <summary>The sender id the app registered with; null when it is not registered.</summary>
		public static string registeredSenderId;

		public static void register(string senderId)
		{
			registeredSenderId = senderId;
		}

		public static void checkForNotifications()
		{
		}

		public static void cancelAll()
		{
		}

		public static void unRegister()
		{
			registeredSenderId = null;
		}
	}
}
