namespace GoogleMobileAds.Api
{
    /// <summary>
    /// With a single member, a default NativeAdType is CustomTemplate.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A custom native template ad.
        /// </summary>
        CustomTemplate,
    }
}
