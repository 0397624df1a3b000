using System;

using Debug = UnityEngine.Debug;

public class DebugUtils {

	public enum LogLevel {
		Info,
		Warning,
		Error
	}

	public enum LogType {
		NONE = 0,
		COMMANDS = 1 << 0,
		NEUTRON_REQUESTS = 1 << 1,
		PROSHOP_REQUESTS = 1 << 2,
		CALLROUTER_REQUESTS = 1 << 3,
		UI = 1 << 4,
		ADS = 1 << 5,
		LOADTIME = 1 << 6,
		AUTOMATION_REQUESTS = 1 << 7,

		ALL = NEUTRON_REQUESTS | 
			LOADTIME | 
			COMMANDS | 
			PROSHOP_REQUESTS | 
			CALLROUTER_REQUESTS | 
			UI | 
			ADS |
			AUTOMATION_REQUESTS,
	}

	static int enabledLogs = (int)(LogType.COMMANDS |
		LogType.NEUTRON_REQUESTS |
		LogType.PROSHOP_REQUESTS |
		LogType.CALLROUTER_REQUESTS |
		LogType.LOADTIME);
	static int savedLogs = -1;

	public static void Init()
	{
		CommandHook.OnCommand += OnCommandHook;
	}

	static void CommandHookHelp()
	{
	}
	
	static void OnCommandHook(string[] tokens)
	{
		// commands are case-insensitive
		if(tokens.Length == 0 || tokens[0].ToLower() != "log")
			return;

		if(tokens.Length < 2 || tokens.Length > 3)
		{
			CommandHookHelp();
			return;
		}

		// For on, off, and FEATURE commands all commands are case-insensitive
		string command = tokens[1].ToLower();
		switch(command)
		{
		case "on":
			// if an unpaired on, ignore since logging is on
			if(savedLogs == -1)
				return;

			// if a paired on, turn on logging
			enabledLogs = savedLogs;
			savedLogs = -1;
			break;
		case "off":
			// if an unpaired off, save the current logs and disable logging
			if(savedLogs == -1) {
				savedLogs = enabledLogs;
				enabledLogs = (int)LogType.NONE;
			}
			break;
		case "commands":
			enabledLogs ^= (int)LogType.COMMANDS;
			break;
		case "neutron":
			enabledLogs ^= (int)LogType.NEUTRON_REQUESTS;
			break;
		case "proshop":
			enabledLogs ^= (int)LogType.PROSHOP_REQUESTS;
			break;
		case "callrouter":
			enabledLogs ^= (int)LogType.CALLROUTER_REQUESTS;
			break;
		case "ui":
			enabledLogs ^= (int)LogType.UI;
			break;
		case "ads":
			enabledLogs ^= (int)LogType.ADS;
			break;
		case "loadtime":
			enabledLogs ^= (int)LogType.LOADTIME;
			break;
		case "none":
			enabledLogs = (int)LogType.NONE;
			break;
		case "all":
			enabledLogs = (int)LogType.ALL;
			break;
		default:
			break;
		}
	}

	public static bool isDebugVersion
	{
		get { return IsCompiledWithDebug(); }
	}

	[System.Diagnostics.ConditionalAttribute("DEBUG")]
	public static void Log(object message)
	{
		Debug.Log(message);	
	}

	[System.Diagnostics.ConditionalAttribute("DEBUG")]
	public static void Log(object message, LogType type)
	{
		if((enabledLogs & (int)type) > 0) {
			Debug.Log(message);	
		}
	}

	/// <summary>
	/// Prints a warning message to the console. This is always enabled.
	/// </summary>
	/// <param name="message">Message.</param>
	public static void LogWarning(object message)
	{
		Debug.LogWarning(message);
	}

	/// <summary>
	/// Prints an error message to the console. This is always enabled.
	/// </summary>
	/// <param name="message">Message.</param>
	public static void LogError(object message)
	{
		Debug.LogError(message);
	}

	public static void Log(LogLevel level, object message)
	{
		LogFunc logFunction = GetUnityLogFunc(level);
		logFunction(message);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static string GetCallingMethodName(int offset = 2)
	{
		System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
		if(st.FrameCount == 0)
			return "UnknownType.UnknownCallingMethod";

		if(offset >= st.FrameCount)
			offset = st.FrameCount - 1;

		System.Diagnostics.StackFrame sf = st.GetFrame(offset);
		return string.Format("{0}.{1}", sf.GetMethod().DeclaringType.FullName, sf.GetMethod().Name);
	}

	public static void LogHandledException(Exception e, LogLevel logLevel)
	{
	}

	private delegate void LogFunc(object message);
	private static LogFunc GetUnityLogFunc(LogLevel logLevel)
	{
		switch(logLevel)
		{
		case LogLevel.Info:
		default:
			return Debug.Log;
		case LogLevel.Warning:
			return Debug.LogWarning;
		case LogLevel.Error:
			return Debug.LogError;
		}
	}

	private static bool IsCompiledWithDebug()
	{
		#if DEBUG
		return true;
		#else
		return false;
		#endif
	}
}
