using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface providing the lifecycle events of a banner ad.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Called when an ad is loaded.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when the banner is opened.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called when the banner is about to close.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when the banner is closed.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when the banner caused the player to leave the application.
        /// </summary>
        void FireAdLeftApplication();
    }

    /// <summary>
    /// Interface for the GoogleMobileAds client.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates a banner view.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads a new ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the banner view.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner view.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view.
        /// </summary>
        void DestroyBannerView();
    }
}
