/*
 * Fans Unity log messages out to any number of listeners through one shared handler. The first Add
 * registers that handler with Application, and removing the last listener unregisters it.
 */
using System.Collections.Generic;
using UnityEngine;

public class LogCallbackManager
{
  private static Application.LogCallback sharedHandler;
  private static List<Application.LogCallback> callbacks = new List<Application.LogCallback>();

  public static void Add(Application.LogCallback logcb)
  {
    LogCallbackManager.callbacks.Add(logcb);
    // Only the change from zero to one listener registers the handler; later Adds just join the
    // list.
    if (LogCallbackManager.callbacks.Count != 1)
      return;
    if (LogCallbackManager.sharedHandler == null)
      LogCallbackManager.sharedHandler = new Application.LogCallback(LogCallbackManager.LogCallBackHandler);
    Application.RegisterLogCallback(LogCallbackManager.sharedHandler);
  }

  public static void Remove(Application.LogCallback logcb)
  {
    LogCallbackManager.callbacks.Remove(logcb);
    if (LogCallbackManager.callbacks.Count != 0)
      return;
    // With no listeners left, Unity's callback is cleared, so the next Add registers again.
    Application.RegisterLogCallback(null);
  }

  public static void LogCallBackHandler(string logString, string stackTrace, LogType type)
  {
    foreach (Application.LogCallback callback in LogCallbackManager.callbacks)
      callback(logString, stackTrace, type);
  }
}
