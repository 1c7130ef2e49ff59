/*
 * Keeps one persistent ad component. Awake picks banner, interstitial and rewarded-video unit IDs
 * by platform and screen size, initializes the MoPub SDK and survives scene loads. Start then
 * defers init, which loads plugins, creates a bottom banner and pre-requests the other two ads.
 * Other code drives ads through instance, and banner loads are forwarded to onBannerLoaded.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class MopupController : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake only; later copies remove their component.
    /// </summary>
    public static MopupController instance;
    private string[] _bannerAdUnits = { "BANNER_AD_UNIT_ID" }; // 320x50

    private string[] _interstitialAdUnits = { "INTERSTITIAL_AD_UNIT_ID" };
    
    private string[] _rewardedVideoAdUnits = { "REWARDED_VIDEO_AD_UNIT_ID" };
    public Action onBannerLoaded;
    void Awake()
    {
        
        if (instance == null)
        {

            // Each platform branch splits into tablet and phone units; every array holds one ID
            // and only slot 0 is replaced.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (isItTablet())
                {
                    _bannerAdUnits[0] = "ANDROID_TABLET_BANNER_AD_UNIT_ID";
                    _rewardedVideoAdUnits[0] = "ANDROID_TABLET_REWARDED_VIDEO_AD_UNIT_ID";
                    _interstitialAdUnits[0] = "ANDROID_TABLET_INTERSTITIAL_AD_UNIT_ID";
                }
                else
                {
                    _bannerAdUnits[0] = "ANDROID_PHONE_BANNER_AD_UNIT_ID";
                    _rewardedVideoAdUnits[0] = "REWARDED_VIDEO_AD_UNIT_ID";
                    _interstitialAdUnits[0] = "ANDROID_PHONE_INTERSTITIAL_AD_UNIT_ID";
                }
            }
            else
            {
                if (isItTablet())
                {
                    _bannerAdUnits[0] = "OTHER_TABLET_BANNER_AD_UNIT_ID";
                    _rewardedVideoAdUnits[0] = "OTHER_TABLET_REWARDED_VIDEO_AD_UNIT_ID";
                    _interstitialAdUnits[0] = "OTHER_TABLET_INTERSTITIAL_AD_UNIT_ID";
                }
                else
                {
                    _bannerAdUnits[0] = "OTHER_PHONE_BANNER_AD_UNIT_ID";
                    _rewardedVideoAdUnits[0] = "OTHER_PHONE_REWARDED_VIDEO_AD_UNIT_ID";
                    _interstitialAdUnits[0] = "OTHER_PHONE_INTERSTITIAL_AD_UNIT_ID";

                }
            }


            instance = this;

            // The SDK is initialized with the banner unit chosen above, so the ID choice must come
            // first.
            var config = new MoPubBase.SdkConfiguration()
            {
                AdUnitId = _bannerAdUnits[0]
            };
            MoPubAndroid.InitializeSdk(config);
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Only this component is destroyed, not its GameObject.
            Destroy(this);
        }
    }
    void Start()
    {
        // init runs 0.1 seconds later through Moves.instance rather than in Start itself.
        Moves.instance.executeWithDelay(init, .1f);
        
    }
    /// <summary>
    /// Plugins for all three formats load before the banner is created or any ad requested;
    /// AdManager subscribes last.
    /// </summary>
    void init()
    {
        // Preload some ads above
        MoPubAndroid.LoadBannerPluginsForAdUnits(_bannerAdUnits);

        MoPubAndroid.LoadInterstitialPluginsForAdUnits(_interstitialAdUnits);

        MoPubAndroid.LoadRewardedVideoPluginsForAdUnits(_rewardedVideoAdUnits);

        createBanner();

        loadVideo();

        requestInterstitial();
        AdManager.instance.subscribe();
        Debug.Log("init ads");
    }
    
    #region banner
    void createBanner() {
        Debug.Log("create banner");
        MoPubAndroid.CreateBanner(_bannerAdUnits[0], MoPubBase.AdPosition.BottomCenter);
    }
    public void showBanner() {
        MoPubAndroid.ShowBanner(_bannerAdUnits[0], true);
    }
    public void hideBanner() {
        MoPubAndroid.ShowBanner(_bannerAdUnits[0], false);
    }
    /// <summary>
    /// The height argument is ignored; nothing happens when no listener is attached.
    /// </summary>
    public void onAdLoaded(string height) {
        if (onBannerLoaded != null) {
            onBannerLoaded();
        }
    }
    #endregion
    #region interstitial
    public void showInterstitial(){
        MoPubAndroid.ShowInterstitialAd(_interstitialAdUnits[0]);
    }


    public  void requestInterstitial(){
        MoPubAndroid.RequestInterstitialAd(_interstitialAdUnits[0], string.Empty, string.Empty);
    }
    #endregion
    #region video
    public void loadVideo()
    {
        MoPubAndroid.RequestRewardedVideo(_rewardedVideoAdUnits[0], null, null, null, 99999, 99999, null);
    }

    public void showVideo()
    {
        Debug.Log("show rewarded video");

        MoPubAndroid.ShowRewardedVideo(_rewardedVideoAdUnits[0], null);
    }
    public bool videoReady()
    {
       return  MoPubAndroid.HasRewardedVideo(_rewardedVideoAdUnits[0]);
    }

    #endregion
    /// <summary>
    /// Estimates the screen diagonal in inches. Example: 1080x1920 at 480 dpi gives 2.25 and 4, a
    /// diagonal near 4.59, so a phone; 7 or more means tablet. If Screen.dpi reports 0 the
    /// divisions give infinity and the device counts as a tablet.
    /// </summary>
    public static bool isItTablet()
    {
        float height = Screen.width / Screen.dpi;
        float width = Screen.height / Screen.dpi;

        float inches = Mathf.Sqrt(Mathf.Pow(height, 2) + Mathf.Pow(width, 2));

        Debug.Log("Getting device inches: " + inches);

        return inches >= 7.0f;
    }
}
