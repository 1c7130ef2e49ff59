// Stand-in for the MoPub ad SDK's event hub.
using System;

public static class MoPubManager
{
    public static Action<string, float> OnAdLoadedEvent;
    public static Action<string> OnInterstitialLoadedEvent;
    public static Action<string> OnInterstitialShownEvent;
    public static Action<string> OnInterstitialDismissedEvent;
    public static Action<string> OnRewardedVideoLoadedEvent;
    public static Action<string, string> OnRewardedVideoFailedEvent;
    public static Action<string, string, float> OnRewardedVideoReceivedRewardEvent;
    public static Action<string> OnRewardedVideoClosedEvent;
}
