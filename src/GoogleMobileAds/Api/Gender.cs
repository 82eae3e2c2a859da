namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the possible values for gender specification
    /// in an ad request.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Explicit values fix the number sent with an ad request.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
