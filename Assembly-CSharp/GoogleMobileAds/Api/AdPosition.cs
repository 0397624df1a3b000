namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Position of the banner ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Only the top or bottom edge is offered.
        /// </summary>
        Top,
        Bottom
    }
}
