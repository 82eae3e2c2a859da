namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Lists the types of native ads.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The only native ad kind listed.
        /// </summary>
        CustomTemplate
    }
}
