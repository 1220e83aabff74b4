namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents native ad types that can be requested.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A template ad type.
        /// </summary>
        CustomTemplate
    }
}
