using System;
using GoogleMobileAds.Api;


namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Represents an AdLoader client.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Raised when a custom native template ad is loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Raised when an ad failed to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Loads a new ad using the specified ad request.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
