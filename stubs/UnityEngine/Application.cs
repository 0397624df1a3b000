// Stand-in for the Unity engine's Application: the frame-rate cap, the old level loads, the log
// callbacks, the platform and OpenURL, which records each URL it is asked to open.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		private static LogCallback registered;

		/// <summary>The URLs that OpenURL was asked to open, in order.</summary>
		public static readonly List<string> openedURLs = new List<string>();

		public static event LogCallback logMessageReceived;

		public static int targetFrameRate { get; set; } = -1;

		public static bool isEditor
		{
			get { return false; }
		}

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

		public static string dataPath
		{
			get { return System.AppContext.BaseDirectory; }
		}

		public static void LoadLevel(string name)
		{
			SceneManager.LoadScene(name, LoadSceneMode.Single);
		}

		public static void LoadLevelAdditive(string name)
		{
			SceneManager.LoadScene(name, LoadSceneMode.Additive);
		}

		public static void RegisterLogCallback(LogCallback handler)
		{
			registered = handler;
		}

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
		}

		internal static bool hasLogListeners
		{
			get { return registered != null || logMessageReceived != null; }
		}

		internal static void Log(string condition, string stackTrace, LogType type)
		{
			registered?.Invoke(condition, stackTrace, type);
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}
	}
}
