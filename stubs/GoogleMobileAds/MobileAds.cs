// Stand-in for the ad SDK, not the SDK itself: no network, no revenue and no reward callback.
// Loading makes an ad ready at once; Show shows a ready ad (one console line) and uses it up.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public static class MobileAds
    {
        static readonly IMobileAdsClient client = new StandInMobileAdsClient();
        public static void Initialize(string appId) => client.Initialize(appId);
    }

    public abstract class StandInAd
    {
        readonly string adUnitId;
        bool loaded;
        protected StandInAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("[ad shown: " + adUnitId + "]");
        }
    }

    public class InterstitialAd : StandInAd
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }
    }

    public class RewardBasedVideoAd : StandInAd
    {
        public RewardBasedVideoAd(string adUnitId) : base(adUnitId) { }
    }
}

namespace GoogleMobileAds.Common
{
    class StandInMobileAdsClient : IMobileAdsClient
    {
        public void Initialize(string appId) => Console.WriteLine("[ads initialised: " + appId + "]");
    }
}
