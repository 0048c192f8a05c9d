using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The position where an ad should be placed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values run 0 to 6 in declaration order; reordering changes stored integers.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
