/*
 * Forwards optional debug text by reflection to ExternalLogger in a loaded assembly whose full
 * name contains TPUnityDebug. The type is looked up once in the static constructor, and output is
 * dropped unless SetVerbose(true) was called and the type was found.
 */
using System;
using System.Linq;
using System.Reflection;

public class TPLogger
{
  private static bool verbose;
  private static bool appendNL = true;
  private static Type externalLoggerType = null;

  static TPLogger()
  {
    // Any failure while scanning assemblies is swallowed, which leaves logging disabled.
    try
    {
      Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().Where(TPLogger.IsTPUnityDebugAssembly).FirstOrDefault();
      if (assembly == null)
        return;
      TPLogger.externalLoggerType = assembly.GetType("TPUnityDebug.ExternalLogger");
    }
    catch (Exception)
    {
    }
  }

  public static void d(string format)
  {
    if (!TPLogger.verbose || TPLogger.externalLoggerType == null)
      return;
    // A newline is appended because appendNL starts true and nothing here changes it.
    TPLogger.externalLoggerType.GetMethod("WriteLine").Invoke(null, new object[1]
    {
      format + (!TPLogger.appendNL ? string.Empty : "\n")
    });
  }

  public static void d(string format, params object[] values)
  {
    if (!TPLogger.verbose || TPLogger.externalLoggerType == null)
      return;
    TPLogger.externalLoggerType.GetMethod("WriteLineP").Invoke(null, new object[2]
    {
      format + (!TPLogger.appendNL ? string.Empty : "\n"),
      values
    });
  }

  public static void SetVerbose(bool v) => TPLogger.verbose = v;

  private static bool IsTPUnityDebugAssembly(Assembly t) => t.FullName.Contains("TPUnityDebug");
}
