namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Google Mobile Ads gender values.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Mutually exclusive to Male and Female.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// MALE traffic.
        /// </summary>
        Male = 1,

        /// <summary>
        /// FEMALE traffic.
        /// </summary>
        Female = 2
    }

    /// <summary>
    /// Enum for native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// See <see cref="GoogleMobileAds.Api.CustomNativeTemplateAd"/>.
        /// </summary>
        CustomTemplate
    }
}
