/*
 * Interface for starting the MobileAds client with an app ID and for setting app-wide volume,
 * muting and iOS background pause.
 */
namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Represents a MobileAds client.
    /// </summary>
    public interface IMobileAdsClient
    {
        void Initialize(string appId);

        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);

        void SetiOSAppPauseOnBackground(bool pause);
    }
}
