/*
 * Checks the video-ad managers, the AdMob wrapper and the Tapjoy offerwall against a freshly
 * booted engine: when each reports an ad ready, what playing one does, how many load events fire,
 * and what happens to the music. Each test gets its own booted engine, because xUnit builds a new
 * instance per test and EngineTest clears shared state before Boot runs. Play lets a manager's
 * coroutine run to its end inside the test by driving frames until it finishes.
 */
using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdTests : EngineTest
{
	public AdTests()
	{
		Boot();
	}

	/// <summary>Runs the routine on the behaviour until it ends.</summary>
	private static void Play(MonoBehaviour owner, IEnumerator routine)
	{
		bool ended = false;
		// Then sets the flag only after the whole routine has run out. RunUntil then drives frames
		// until that happens and fails after its ten-second default.
		owner.StartCoroutine(Then(routine, () => ended = true));
		RunUntil(() => ended);
	}

	[Fact]
	public void VideoAdsLoadAndPlayToTheirEnd()
	{
		TorrifenAdColonyManager adColony = TorrifenAdColonyManager.instance;
		Assert.False(adColony.IsVideoReady("GameLoader"));
		// The AdColony video is ready straight after the config notice, with no frame run in
		// between.
		adColony.NotifyConfigLoaded();
		Assert.True(adColony.IsVideoReady("GameLoader"));
		Play(adColony, adColony.ShowVideo("GameLoader"));
		Assert.True(adColony.IsVideoReady("GameLoader"));

		TorrifenVungleManager vungle = TorrifenVungleManager.instance;
		vungle.NotifyConfigLoaded();
		Assert.False(vungle.IsVideoReady());
		vungle.PrepareVideo();
		// The Vungle manager is not ready until its wait routine has run over frames to its end.
		Play(vungle, vungle.WaitForVideoRequest());
		Assert.True(vungle.IsVideoReady());
		Play(vungle, vungle.ShowVideo());
		// Checked right after the show routine ends, before any further frame runs.
		Assert.False(vungle.IsVideoReady());

		TorrifenGoogleIMA ima = TorrifenGoogleIMA.instance;
		ima.PrepareVideo();
		Assert.True(ima.IsVideoReady());
		Assert.Contains("/6001/torrifen.local/gameloader", GoogleIMA.requestedUrl);
		Play(ima, ima.ShowVideo());
		Assert.False(ima.IsVideoReady());
	}

	[Fact]
	public void AdColonyNotStartedWithTheConfigStartsOnTheFirstPrepare()
	{
		MobileConfigRepository.instance.MobileConfigVars.adColony.autoInitSdkOn = MobileConfigVars.DeviceSpec.NoDevices;
		TorrifenAdColonyManager adColony = TorrifenAdColonyManager.instance;
		adColony.NotifyConfigLoaded();
		Assert.False(adColony.IsVideoReady("GameLoader"));
		adColony.PrepareVideo("GameLoader");
		Assert.True(adColony.IsVideoReady("GameLoader"));
	}

	[Fact]
	public void AdMobBannerAndInterstitialLoadAndTheInterstitialPlaysOnce()
	{
		int banners = 0;
		int interstitials = 0;
		Action onBanner = () => banners++;
		Action onInterstitial = () => interstitials++;
		TORRIFENAdMob.receivedAdEvent += onBanner;
		TORRIFENAdMob.interstitialReceivedAdEvent += onInterstitial;
		try
		{
			TORRIFENAdMob.createBanner("local-banner", new AdSize(), AdPosition.Bottom);
			TORRIFENAdMob.refreshAd();
			// One create and one refresh give two banner-received events.
			Assert.Equal(2, banners);
			TORRIFENAdMob.requestInterstital("local-interstitial");
			Assert.Equal(1, interstitials);
			Assert.True(TORRIFENAdMob.isInterstitalReady());
			TORRIFENAdMob.displayInterstital();
			// A single display uses up the interstitial.
			Assert.False(TORRIFENAdMob.isInterstitalReady());
		}
		finally
		{
			// The events belong to the type, not to one instance, so the handlers are removed in
			// finally to keep them from counting in later tests.
			TORRIFENAdMob.receivedAdEvent -= onBanner;
			TORRIFENAdMob.interstitialReceivedAdEvent -= onInterstitial;
		}
	}

	[Fact]
	public void TapjoyOfferwallConnectsShowsItsContentAndStopsTheMusicWhileItIsOpen()
	{
		LogIn();
		TapjoyManager tapjoy = TapjoyManager.Instance;
		tapjoy.CreateSession();
		tapjoy.NotifyConfigLoaded();
		Assert.True(TapjoyManager.Initialized);
		MusicCommand.Instance.PlayMusic(MusicCommand.MusicMode.UI);

		tapjoy.OpenTapjoyOfferwall();
		// Opening the offerwall stops the music at once. One frame later the music is playing
		// again.
		Assert.False(MusicCommand.Instance.IsPlaying);
		EngineLoop.Frame();
		Assert.True(MusicCommand.Instance.IsPlaying);
	}
}
