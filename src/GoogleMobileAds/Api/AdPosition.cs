namespace GoogleMobileAds.Api
{
    // The position of the banner ad.
    public enum AdPosition
    {
        /// <summary>
        /// Values run from 0 to 5 in this order, so reordering changes any stored integer.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
