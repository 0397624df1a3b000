// Stand-in for the Unity engine's Debug log: each message is printed to standard output and
// handed, with its stack trace and type, to the callbacks that Application holds.
using System;

namespace UnityEngine
{
	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Write(message, LogType.Log);
		}

		public static void LogWarning(object message)
		{
			Write(message, LogType.Warning);
		}

		public static void LogWarning(object message, Object context)
		{
			Write(message, LogType.Warning);
		}

		public static void LogError(object message)
		{
			Write(message, LogType.Error);
		}

		public static void LogException(Exception exception)
		{
			Write(exception, LogType.Exception);
		}

		private static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
			// The stack trace is costly, so it is built only when somebody listens.
			if (Application.hasLogListeners)
				Application.Log(text, new System.Diagnostics.StackTrace(2, false).ToString(), type);
		}
	}
}
