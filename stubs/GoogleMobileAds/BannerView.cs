// Stand-in for the Google Mobile Ads SDK's banner (GoogleMobileAds.Api.BannerView): each load
// brings an ad at once and raises AdLoaded; show and hide change nothing the game reads, and a
// destroyed banner loads no more ads.
using System;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		private bool destroyed;

		/// <summary>The position is the game's GoogleMobileAds.Api.AdPosition (Top or Bottom).</summary>
		public BannerView(string adUnitId, AdSize adSize, Enum position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			if (destroyed)
			{
				AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "The banner was destroyed" });
				return;
			}
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show()
		{
		}

		public void Hide()
		{
		}

		public void Destroy()
		{
			destroyed = true;
		}
	}
}
