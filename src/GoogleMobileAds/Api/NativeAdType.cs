using GoogleMobileAds.Common;


namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies the native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// This queries for a Custom native ad.
        /// </summary>
        CustomTemplate,
    }
}
