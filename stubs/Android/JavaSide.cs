// Stand-in for the Java side of the Android bridge: the Java classes that the game reaches
// through AndroidJavaClass, as small C# classes under their Java names. Each call made on one
// of their objects through the bridge is recorded, with whether it ran on the UI thread.
using System.Collections.Generic;

namespace JavaSide
{
	public class JavaObject
	{
		public sealed class JavaCall
		{
			public string method;
			public object[] args;
			public bool onUiThread;
		}

		public readonly List<JavaCall> calls = new List<JavaCall>();

		internal void Record(string method, object[] args)
		{
			calls.Add(new JavaCall { method = method, args = args, onUiThread = com.unity3d.player.UnityPlayerActivity.onUiThread });
		}
	}
}

namespace com.unity3d.player
{
	/// <summary>
	/// The app's activity: runOnUiThread runs the task at once, as on the UI thread. It holds the
	/// intent that launched the app and the runtime permissions granted; a permission request is
	/// granted unless a test made the player refuse it (refusedPermissions).
	/// </summary>
	public class UnityPlayerActivity : JavaSide.JavaObject
	{
		internal static bool onUiThread;

		private const int PERMISSION_GRANTED = 0;
		private const int PERMISSION_DENIED = -1;

		public android.content.Intent intent = new android.content.Intent();
		public readonly HashSet<string> grantedPermissions = new HashSet<string>();
		/// <summary>Set only by tests: the permissions the player refuses when asked.</summary>
		public readonly HashSet<string> refusedPermissions = new HashSet<string>();

		public android.content.Intent getIntent()
		{
			return intent;
		}

		public int checkSelfPermission(string permission)
		{
			return grantedPermissions.Contains(permission) ? PERMISSION_GRANTED : PERMISSION_DENIED;
		}

		/// <summary>The player answers the system's permission dialog for each permission asked.</summary>
		public void requestPermissions(string[] permissions, int requestCode)
		{
			foreach (string permission in permissions)
				if (!refusedPermissions.Contains(permission))
					grantedPermissions.Add(permission);
		}

		public void runOnUiThread(UnityEngine.AndroidJavaRunnable runnable)
		{
			bool outer = onUiThread;
			onUiThread = true;
			try
			{
				runnable();
			}
			finally
			{
				onUiThread = outer;
			}
		}
	}

	public static class UnityPlayer
	{
		public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();
	}
}

namespace android.content
{
	/// <summary>The intent the app was launched with and its string extras.</summary>
	public class Intent : JavaSide.JavaObject
	{
		public readonly Dictionary<string, string> extras = new Dictionary<string, string>();

		/// <summary>The extra of that name; null when the launching app gave none.</summary>
		public string getStringExtra(string name)
		{
			string value;
			return extras.TryGetValue(name, out value) ? value : null;
		}
	}
}

namespace com.peanutlabs.plsdk
{
	/// <summary>The rewarded-survey SDK's manager: it keeps the values set on it and the activity it opened the rewards centre with.</summary>
	public class PeanutLabsManager : JavaSide.JavaObject
	{
		private static readonly PeanutLabsManager instance = new PeanutLabsManager();

		public string userId;
		public int applicationId;
		public string applicationKey;
		public string endUserId;
		public string dob;
		public string sex;
		public readonly Dictionary<string, string> customParameters = new Dictionary<string, string>();
		public object rewardsCenterActivity;

		public static PeanutLabsManager getInstance()
		{
			return instance;
		}

		public void setUserId(string id)
		{
			userId = id;
		}

		public void setApplicationId(int id)
		{
			applicationId = id;
		}

		public void setApplicationKey(string key)
		{
			applicationKey = key;
		}

		public void setEndUserId(string id)
		{
			endUserId = id;
		}

		public void setDob(string value)
		{
			dob = value;
		}

		public void setSex(string value)
		{
			sex = value;
		}

		public void addCustomParameters(string key, string value)
		{
			customParameters[key] = value;
		}

		public void openRewardsCenter(object activity)
		{
			rewardsCenterActivity = activity;
		}
	}
}
