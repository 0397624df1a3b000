// Stand-in for the TPUnityDebug plug-in's logger, which TPLogger finds by reflection: it writes
// each line to standard output.
using System;

namespace TPUnityDebug
{
	public static class ExternalLogger
	{
		public static void WriteLine(string text)
		{
			Console.Write(text);
		}

		public static void WriteLineP(string format, object[] values)
		{
			Console.Write(string.Format(format, values));
		}
	}
}
