namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This is a common interface for the MobileAds API to be implemented by
    /// each platform. It is an internal API, and not intended to be used by
    /// external developers.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initializes the mobile ads SDK with the given application ID.
        /// </summary>
        void Initialize(string appId);
    }
}
