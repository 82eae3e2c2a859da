namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The screen location to place a banner ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Banner ad screen positions.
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
