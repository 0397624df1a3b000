using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public class TPLogger
{
  private static bool verbose;
  private static bool appendNL = true;
  private static Type externalLoggerType = (Type) null;

  /// <summary>
  /// If no loaded assembly's full name contains "TPUnityDebug", or the lookup throws,
  /// externalLoggerType stays null. Every d call then returns without output.
  /// </summary>
  static TPLogger()
  {
    try
    {
      Assembly assembly = ((IEnumerable<Assembly>) AppDomain.CurrentDomain.GetAssemblies()).Where<Assembly>(new Func<Assembly, bool>(TPLogger.dd)).FirstOrDefault<Assembly>();
      if ((object) assembly == null)
        return;
      TPLogger.externalLoggerType = assembly.GetType("TPUnityDebug.ExternalLogger");
    }
    catch (Exception)
    {
    }
  }

  public static void d(string format)
  {
    // Output needs both SetVerbose(true) and a found logger type, and verbose starts false.
    if (!TPLogger.verbose || (object) TPLogger.externalLoggerType == null)
      return;
    TPLogger.externalLoggerType.GetMethod("WriteLine").Invoke((object) null, new object[1]
    {
      (object) (format + (!TPLogger.appendNL ? string.Empty : "\n"))
    });
  }

  public static void d(string format, params object[] values)
  {
    if (!TPLogger.verbose || (object) TPLogger.externalLoggerType == null)
      return;
    // The whole values array goes as one argument after the format string.
    TPLogger.externalLoggerType.GetMethod("WriteLineP").Invoke((object) null, new object[2]
    {
      (object) (format + (!TPLogger.appendNL ? string.Empty : "\n")),
      (object) values
    });
  }

  public static void SetVerbose(bool v) => TPLogger.verbose = v;

  private static bool dd(Assembly t) => t.FullName.Contains("TPUnityDebug");
}
