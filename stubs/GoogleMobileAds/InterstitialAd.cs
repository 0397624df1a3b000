// Stand-in for the Google Mobile Ads SDK's full-screen ad (GoogleMobileAds.Api.InterstitialAd):
// each load brings an ad at once and raises AdLoaded; Show plays the loaded ad to its end.
using System;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		private bool loaded;
		private bool destroyed;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			if (destroyed)
			{
				AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "The interstitial was destroyed" });
				return;
			}
			loaded = true;
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		/// <summary>Plays the loaded ad to its end; an interstitial shows once, so it is no longer loaded after.</summary>
		public void Show()
		{
			loaded = false;
		}

		public void Destroy()
		{
			destroyed = true;
			loaded = false;
		}
	}
}
