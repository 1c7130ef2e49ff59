// Stand-in for the MoPub ad SDK (no ad network is reached): a request answers "loaded" in a later
// frame, a shown interstitial closes in the next frame, a shown rewarded video grants its reward and
// closes in the next frame, banners log shown or hidden.
using System.Collections.Generic;
using UnityEngine;

public class MoPubAndroid : MoPubBase
{
    static readonly HashSet<string> loadedVideos = new HashSet<string>();

    public static void InitializeSdk(SdkConfiguration config)
    {
        Debug.Log("MoPub initialized with " + config.AdUnitId);
    }

    public static void LoadBannerPluginsForAdUnits(string[] adUnitIds)
    {
    }

    public static void LoadInterstitialPluginsForAdUnits(string[] adUnitIds)
    {
    }

    public static void LoadRewardedVideoPluginsForAdUnits(string[] adUnitIds)
    {
    }

    public static void CreateBanner(string adUnitId, AdPosition position)
    {
        Engine.Post(() =>
        {
            Debug.Log("banner shown " + adUnitId);
            MoPubManager.OnAdLoadedEvent?.Invoke(adUnitId, 50f);
        });
    }

    public static void ShowBanner(string adUnitId, bool shouldShow)
    {
        Debug.Log((shouldShow ? "banner shown " : "banner hidden ") + adUnitId);
    }

    public static void RequestInterstitialAd(string adUnitId, string keywords, string userDataKeywords)
    {
        Engine.Post(() => MoPubManager.OnInterstitialLoadedEvent?.Invoke(adUnitId));
    }

    public static void ShowInterstitialAd(string adUnitId)
    {
        Debug.Log("interstitial shown " + adUnitId);
        MoPubManager.OnInterstitialShownEvent?.Invoke(adUnitId);
        Engine.Post(() => MoPubManager.OnInterstitialDismissedEvent?.Invoke(adUnitId));
    }

    public static void RequestRewardedVideo(string adUnitId, object mediationSettings, string keywords, string userDataKeywords, double latitude, double longitude, string customerId)
    {
        Engine.Post(() =>
        {
            loadedVideos.Add(adUnitId);
            MoPubManager.OnRewardedVideoLoadedEvent?.Invoke(adUnitId);
        });
    }

    public static bool HasRewardedVideo(string adUnitId)
    {
        return loadedVideos.Contains(adUnitId);
    }

    public static void ShowRewardedVideo(string adUnitId, string customData)
    {
        if (!loadedVideos.Remove(adUnitId))
        {
            Engine.Post(() => MoPubManager.OnRewardedVideoFailedEvent?.Invoke(adUnitId, "no video loaded"));
            return;
        }
        Debug.Log("rewarded video shown " + adUnitId);
        Engine.Post(() =>
        {
            MoPubManager.OnRewardedVideoReceivedRewardEvent?.Invoke(adUnitId, "reward", 1f);
            MoPubManager.OnRewardedVideoClosedEvent?.Invoke(adUnitId);
        });
    }
}
