using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Ads for the whole game, started once from the main menu: an interstitial shown between scenes
/// and a rewarded video for the shop. Every member is static, so one set of ads serves all scenes.
/// </summary>
public class AdmobScript : MonoBehaviour
{
    public static bool adStarted = false;
    public static InterstitialAd inter;
    public static RewardBasedVideoAd rewardBasedVideo;
    // Placeholders: the real ids come from the ad account.
    const string appId = "app-id";
    const string interId = "interstitial-id";
    const string rewardId = "rewarded-video-id";

    public static void StartAd()
    {
        MobileAds.Initialize(appId);
        inter = new InterstitialAd(interId);
        inter.LoadAd(new AdRequest.Builder().Build());
        rewardBasedVideo = new RewardBasedVideoAd(rewardId);
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build());
        adStarted = true;
    }

    /// <summary>
    /// Shows the interstitial when one is loaded, then loads the next one.
    /// </summary>
    public static void ShowInter(InterstitialAd ad)
    {
        if (ad.IsLoaded())
        {
            ad.Show();
        }
        ad.LoadAd(new AdRequest.Builder().Build());
    }

    public static void ShowReward(RewardBasedVideoAd ad)
    {
        if (ad.IsLoaded())
        {
            ad.Show();
        }
        ad.LoadAd(new AdRequest.Builder().Build());
    }
}
