using GoogleMobileAds.Common;


namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies constants defined for gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so default(Gender) and unset fields read as Unknown.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
