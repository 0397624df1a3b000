/*
 * Wraps Google Mobile Ads banner and interstitial ads in static calls that do nothing off Android.
 * setTestDevices and setTagForChildDirectedTreatment only store values. Those values are read into
 * each AdRequest built later, so they apply only if set before a request is built. createBanner
 * keeps one banner and its targeting, and refreshAd builds and loads requests for that banner;
 * requestInterstital builds and loads one interstitial the same way. SDK load callbacks are passed
 * on to the public events only when a handler is attached.
 */
using GoogleMobileAds.Api;

using System;
using System.Collections.Generic;
using UnityEngine;

public static class TORRIFENAdMob
{
	/// <summary>
	/// Null until setTestDevices runs; each id is then added to every banner and interstitial
	/// request.
	/// </summary>
	private static string[] testDevices;
	/// <summary>
	/// Banner targeting saved by createBanner so that every refreshAd reuses it; null adds no
	/// extras.
	/// </summary>
	private static Dictionary<string,string> targetingParams;
	/// <summary>
	/// Holds only the latest banner. hideBanner, destroyBanner and refreshAd act on it, so on
	/// Android they need createBanner to have run first.
	/// </summary>
	private static BannerView currentBanner;
	
	private static GoogleMobileAds.Api.InterstitialAd currentInterstitial;
	private static bool shouldTagForChildDirectedTreatment = false;

	
	// fired when an ad is returned
	public static event Action receivedAdEvent;
	/// <summary>
	/// Receives the SDK's error message from a failed banner load.
	/// </summary>
	public static event Action<string> failedToReceiveAdEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;
	public static event Action interstitialReceivedAdEvent;

	/// <summary>
	/// The null check skips raising the event when no handler is attached.
	/// </summary>
	private static void interstitialFailedToReceiveAd( string error ){
		if(interstitialFailedToReceiveAdEvent != null){
			interstitialFailedToReceiveAdEvent(error);
		}
	}

	public static void interstitialReceivedAd(){
		if(interstitialReceivedAdEvent != null){
			interstitialReceivedAdEvent();
		}
	}
	private static void failedToReceiveAd( string error ){
		if(failedToReceiveAdEvent != null){
			failedToReceiveAdEvent(error);
		}
	}

	private static void receivedAd(){
		if(receivedAdEvent != null){
			receivedAdEvent();
		}
	}

	/// <summary>
	/// Google events
	/// </summary>
	private static void OnAdReceived(object sender, EventArgs e){
		receivedAd ();
	}

	private static void OnAdReceiveFailed(object sender, AdFailedToLoadEventArgs e){
		failedToReceiveAd (e.Message);
	}

	private static void OnInterstitialAdReceiveFailed(object sender, AdFailedToLoadEventArgs e){
		interstitialFailedToReceiveAd (e.Message);
	}

	private static void OnInterstitialAdReceived(object sender, EventArgs e){
		interstitialReceivedAd ();
	}

	
	/// <summary>
	/// Interaction with widget.
	/// </summary>
	public static void init (string pubId){
		if(Application.platform != RuntimePlatform.Android)
			return;
	}

	/// <summary>
	/// Ignored off Android, where the flag stays false; it affects only requests built after this
	/// call.
	/// </summary>
	public static void setTagForChildDirectedTreatment(bool shouldTag){
		if(Application.platform != RuntimePlatform.Android)
			return;
		
		shouldTagForChildDirectedTreatment = shouldTag;
	}
	
	public static void setTestDevices(string[] tstDevices){

		if(Application.platform != RuntimePlatform.Android)
			return;

		testDevices = tstDevices;
	}

	public static void createBanner(AdSize type, AdPosition placement){
		// Uses an empty ad unit id.
		createBanner(string.Empty,type,placement);
	}

	public static void createBanner (string adUnitId, AdSize adSize, AdPosition placement, Dictionary<string,string> targeting = null){

		if(Application.platform != RuntimePlatform.Android)
			return;
		
		// A null id is turned into an empty string before the banner is made.
		if (adUnitId == null) {
			adUnitId = string.Empty;
		}

		currentBanner = new BannerView(adUnitId, adSize, placement);
		// Handlers are attached to this new banner only.
		currentBanner.AdLoaded += OnAdReceived;
		currentBanner.AdFailedToLoad += OnAdReceiveFailed;
		targetingParams = targeting;

		// Creating a banner also loads it at once with the current test devices, targeting and
		// child flag.
		refreshAd();
		
	}

	public static void destroyBanner(){

		if(Application.platform != RuntimePlatform.Android)
			return;

		currentBanner.Destroy();	
	}

	public static void hideBanner(bool shouldHide){

		if(Application.platform != RuntimePlatform.Android)
			return;

		if (shouldHide) {
			currentBanner.Hide();
		}else{
			currentBanner.Show();
		}
	}

	/* Call refresh action to refresh a banner every time you need */
	public static void refreshAd(){
		if(Application.platform != RuntimePlatform.Android)
			return;

		// A new builder is made on every call, so settings changed after createBanner take effect
		// on the next refresh.
		AdRequest.Builder builder = new AdRequest.Builder();

		if (testDevices != null) {
			foreach(var device in testDevices){
				builder.AddTestDevice (device);
			}
		}

		if (targetingParams != null) {
			foreach(KeyValuePair<string,string> entry in targetingParams){
				builder.AddExtra (entry.Key, entry.Value);
			}
		}

		builder.TagForChildDirectedTreatment (shouldTagForChildDirectedTreatment);
		AdRequest request = builder.Build ();

		// Load the banner with the request.
		currentBanner.LoadAd(request);
	}

	/// <summary>
	/// Returns 0 on every platform.
	/// </summary>
	public static float getAdViewHeight (){
		
		if(Application.platform != RuntimePlatform.Android)
			return 0f;

		return 0f;
	}

	/* Create and load an ad for interstital */
	public static void requestInterstital (string interstitialUnitId, Dictionary<string,string> targeting = null){
		
		if(Application.platform != RuntimePlatform.Android)
			return;

		// Each call makes a new interstitial. isInterstitalReady, displayInterstital and
		// destroyInterstitial use the newest one.
		currentInterstitial = new GoogleMobileAds.Api.InterstitialAd (interstitialUnitId);

		currentInterstitial.AdFailedToLoad += OnInterstitialAdReceiveFailed;
		currentInterstitial.AdLoaded += OnInterstitialAdReceived;
		

		AdRequest.Builder builder = new AdRequest.Builder();
		if (testDevices != null) {
			foreach(var device in testDevices){
				builder.AddTestDevice (device);
			}
		}

		// Unlike banner targeting, these extras are not stored and apply to this request only.
		if (targeting != null) {
			foreach(KeyValuePair<string,string> entry in targeting){
				builder.AddExtra (entry.Key, entry.Value);
			}
		}

		builder.TagForChildDirectedTreatment (shouldTagForChildDirectedTreatment);
		AdRequest request = builder.Build ();
		
		currentInterstitial.LoadAd(request);
	}

	/* Check if interstital is ready to be displayed */
	public static bool isInterstitalReady (){
		// Off Android this reports not ready.
		if(Application.platform != RuntimePlatform.Android)
			return false;

		// On Android this needs requestInterstital to have run first.
		return currentInterstitial.IsLoaded();
	}
	
	/* Display ad for interstital */
	public static void displayInterstital (){
		if(Application.platform != RuntimePlatform.Android)
			return;

		currentInterstitial.Show();
	}

	public static void destroyInterstitial(){
		if(Application.platform != RuntimePlatform.Android)
			return;

		currentInterstitial.Destroy();
	}
}
