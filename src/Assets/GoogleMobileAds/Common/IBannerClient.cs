using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Callbacks a platform client raises as an ad moves through its lifecycle.
    /// </summary>
    internal interface IAdListener
    {
        void FireAdLoaded();
        /// <summary>
        /// The only event that carries data, the failure message.
        /// </summary>
        void FireAdFailedToLoad(string message);
        void FireAdOpened();
        /// <summary>
        /// Closing and Closed are separate events, so handlers can react before and after the ad
        /// closes.
        /// </summary>
        void FireAdClosing();
        void FireAdClosed();
        void FireAdLeftApplication();
    }

    /// <summary>
    /// Represents a Google Mobile Ads banner client.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Initialize the banner client with the specified ad unit ID, ad size and position.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Load banner with the specified ad request
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows banner view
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

    /// <summary>
    /// Represents a Google Mobile Ads interstitial client.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Creates the interstitial ad.
        /// </summary>
        /// <param name="adUnitId">Ad unit identifier.</param>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Load interstitial with the specified ad request.
        /// </summary>
        /// <param name="request">Request.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Determines whether this instance is loaded.
        /// </summary>
        /// <returns><c>true</c> if this instance is loaded; otherwise, <c>false</c>.</returns>
        bool IsLoaded();

        /// <summary>
        /// Shows the interstitial.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the interstitial.
        /// </summary>
        void DestroyInterstitial();

    }
}
