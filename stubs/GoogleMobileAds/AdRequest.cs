// Stand-in for the Google Mobile Ads SDK's request types (GoogleMobileAds.Api.AdRequest with its
// Builder, AdSize and AdFailedToLoadEventArgs). The stand-in's ads load whatever is asked, so a
// request keeps nothing the builder is given.
using System;

namespace GoogleMobileAds.Api
{
	/// <summary>One ad request.</summary>
	public class AdRequest
	{
		private AdRequest()
		{
		}

		public class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public Builder AddExtra(string key, string value)
			{
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	/// <summary>The size of a banner ad.</summary>
	public class AdSize
	{
	}

	/// <summary>The reason an ad did not load.</summary>
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}
}
