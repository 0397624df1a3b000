// Stand-in for the Google Mobile Ads SDK's request types (GoogleMobileAds.Api.AdRequest with its
// Builder, AdSize and AdFailedToLoadEventArgs): a request keeps what the builder was given.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	/// <summary>One ad request: its test devices, extras and child-directed flag.</summary>
	public class AdRequest
	{
		internal readonly List<string> testDevices = new List<string>();
		internal readonly Dictionary<string, string> extras = new Dictionary<string, string>();
		internal bool tagForChildDirectedTreatment;

		private AdRequest()
		{
		}

		public class Builder
		{
			private readonly AdRequest request = new AdRequest();

			public Builder AddTestDevice(string deviceId)
			{
				request.testDevices.Add(deviceId);
				return this;
			}

			public Builder AddExtra(string key, string value)
			{
				request.extras[key] = value;
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
			{
				request.tagForChildDirectedTreatment = tagForChildDirectedTreatment;
				return this;
			}

			public AdRequest Build()
			{
				return request;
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
