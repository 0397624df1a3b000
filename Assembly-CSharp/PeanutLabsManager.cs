/*
 * Drives a Java rewards SDK on Android through Unity's JNI bridge. Every public method follows the
 * same steps: cache the current Unity activity on first use, fetch the SDK singleton via
 * getInstance, then post the SDK calls to that activity's UI thread with runOnUiThread. Both Java
 * objects live in static fields shared by all methods. The setters open nothing; they only pass
 * their values to the singleton.
 */
using UnityEngine;

public class PeanutLabsManager : MonoBehaviour
{
  /// <summary>
  /// Refreshed from getInstance on every call, and the posted lambdas read this static field when
  /// they run on the UI thread rather than capturing a local copy.
  /// </summary>
  private static AndroidJavaObject peanutLabsManager;
  /// <summary>
  /// The current activity is fetched once and reused by all methods; it supplies the UI thread and
  /// is passed as the context to openRewardsCenter.
  /// </summary>
  private static AndroidJavaObject activityContext;

  public static void openRewardsCenterWithUserId(string userId)
  {
    // Lazy lookup, so only the first call to any method in this class reads
    // UnityPlayer.currentActivity.
    if (PeanutLabsManager.activityContext == null)
    {
      using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        PeanutLabsManager.activityContext = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
    }
    using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.peanutlabs.plsdk.PeanutLabsManager"))
    {
      if (androidJavaClass == null)
        return;
      PeanutLabsManager.peanutLabsManager = androidJavaClass.CallStatic<AndroidJavaObject>("getInstance");
      // The SDK calls run later on Android's UI thread, not synchronously inside this Unity call;
      // userId is captured by the lambda.
      PeanutLabsManager.activityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
      {
        PeanutLabsManager.peanutLabsManager.Call("setUserId", userId);
        PeanutLabsManager.peanutLabsManager.Call("openRewardsCenter", PeanutLabsManager.activityContext);
      }));
    }
  }

  /// <summary>
  /// Identifies the user by application id and key plus an end-user id instead of a single user id;
  /// the three values are set in that order before the rewards center opens.
  /// </summary>
  public static void openRewardsCenterWithAppId(int appId, string appKey, string endUserId)
  {
    if (PeanutLabsManager.activityContext == null)
    {
      using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        PeanutLabsManager.activityContext = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
    }
    using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.peanutlabs.plsdk.PeanutLabsManager"))
    {
      if (androidJavaClass == null)
        return;
      PeanutLabsManager.peanutLabsManager = androidJavaClass.CallStatic<AndroidJavaObject>("getInstance");
      PeanutLabsManager.activityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
      {
        PeanutLabsManager.peanutLabsManager.Call("setApplicationId", appId);
        PeanutLabsManager.peanutLabsManager.Call("setApplicationKey", appKey);
        PeanutLabsManager.peanutLabsManager.Call("setEndUserId", endUserId);
        PeanutLabsManager.peanutLabsManager.Call("openRewardsCenter", PeanutLabsManager.activityContext);
      }));
    }
  }

  public static void setDateOfBirth(string dob)
  {
    if (PeanutLabsManager.activityContext == null)
    {
      using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        PeanutLabsManager.activityContext = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
    }
    using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.peanutlabs.plsdk.PeanutLabsManager"))
    {
      if (androidJavaClass == null)
        return;
      PeanutLabsManager.peanutLabsManager = androidJavaClass.CallStatic<AndroidJavaObject>("getInstance");
      PeanutLabsManager.activityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
      {
        // Only passes the value to setDob; no rewards center is opened here.
        PeanutLabsManager.peanutLabsManager.Call("setDob", dob);
      }));
    }
  }

  public static void setGender(string gender)
  {
    if (PeanutLabsManager.activityContext == null)
    {
      using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        PeanutLabsManager.activityContext = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
    }
    using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.peanutlabs.plsdk.PeanutLabsManager"))
    {
      if (androidJavaClass == null)
        return;
      PeanutLabsManager.peanutLabsManager = androidJavaClass.CallStatic<AndroidJavaObject>("getInstance");
      PeanutLabsManager.activityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
      {
        // The gender string goes to the SDK method named setSex.
        PeanutLabsManager.peanutLabsManager.Call("setSex", gender);
      }));
    }
  }

  public static void addCustomParam(string key, string value)
  {
    if (PeanutLabsManager.activityContext == null)
    {
      using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        PeanutLabsManager.activityContext = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
    }
    using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.peanutlabs.plsdk.PeanutLabsManager"))
    {
      if (androidJavaClass == null)
        return;
      PeanutLabsManager.peanutLabsManager = androidJavaClass.CallStatic<AndroidJavaObject>("getInstance");
      PeanutLabsManager.activityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
      {
        // This is posted to the UI thread like every other call, so parameters added before
        // openRewardsCenterWithCustomParams reach the SDK ahead of its openRewardsCenter call.
        PeanutLabsManager.peanutLabsManager.Call("addCustomParameters", key, value);
      }));
    }
  }

  /// <summary>
  /// The body matches openRewardsCenterWithUserId; the custom parameters come only from earlier
  /// addCustomParam calls.
  /// </summary>
  public static void openRewardsCenterWithCustomParams(string userId)
  {
    if (PeanutLabsManager.activityContext == null)
    {
      using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        PeanutLabsManager.activityContext = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
    }
    using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.peanutlabs.plsdk.PeanutLabsManager"))
    {
      if (androidJavaClass == null)
        return;
      PeanutLabsManager.peanutLabsManager = androidJavaClass.CallStatic<AndroidJavaObject>("getInstance");
      PeanutLabsManager.activityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
      {
        PeanutLabsManager.peanutLabsManager.Call("setUserId", userId);
        PeanutLabsManager.peanutLabsManager.Call("openRewardsCenter", PeanutLabsManager.activityContext);
      }));
    }
  }
}
