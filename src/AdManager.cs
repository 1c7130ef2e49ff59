/*
 * Runs the game's ads through MopupController and MoPubManager events. It tracks whether an
 * interstitial and a rewarded video are loaded, spaces interstitials apart, decides whether the
 * banner shows, and turns rewarded-video results into hints or restored mistakes. One instance
 * survives scene loads, and any later copy destroys itself. The loaded flags and the cooldown
 * timestamp are static, so they carry across scenes. subscribe must be called before the event
 * handlers here receive anything. A rewarded video works in two steps: showHintVideo or
 * showMistakeVideo picks the grant and deny callbacks, and handleVideoClosed runs one of them
 * depending on whether a reward event arrived in between.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Minimum gap, in seconds of real time, between two interstitials. Both isInterstitialReady
    /// and showInterstitial compare against lastInterstitialTime.
    /// </summary>
    const float interstitialCoolDown = 60f;
    public static AdManager instance;
    public delegate void NoParam();
    /// <summary>
    /// One-shot listener: handleInterstitialDissmissed invokes it and then clears it, so a caller
    /// must register again for each interstitial.
    /// </summary>
    public static NoParam onInterstitialClosed;
    static bool interstitialLoaded;
    static bool isVideoLoaded;
    /// <summary>
    /// Callbacks for the current rewarded video. showHintVideo or showMistakeVideo sets them, and
    /// handleVideoClosed runs one of them.
    /// </summary>
    NoParam rewardGranted;
    NoParam rewardDenied;

    string appId;
    string bannerID;
    string interstitialID;
    string rewardedID;
    /// <summary>
    /// Starts at -100 so the first cooldown check passes at once. Near startup realtimeSinceStartup
    /// is about 0, and 0 - (-100) = 100, which is not below 60.
    /// </summary>
    static float lastInterstitialTime = -100;
    /// <summary>
    /// Set by handleGranted when the reward event arrives and read when the video closes. It is
    /// reset before each show and after each close.
    /// </summary>
    bool videoRewarded;
    bool mistakeGranted;

    /// <summary>
    /// Static and starts true. Only loadBanner ever clears it, and checkBanner acts only when it is
    /// false.
    /// </summary>
    public static bool haveBanner = true;
    private void Awake()
    {
        // The first instance keeps itself across scene loads; any duplicate created later by a
        // scene is destroyed, so instance always points at the survivor.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        init();
    }

    /// <summary>
    /// The scale is round(dpi / 160). At dpi 480 it is 3, giving 270 on a tablet, 96 when the
    /// screen height is at most 1200, and 150 otherwise. A dpi under 80 rounds the scale to 0 and
    /// returns 0.
    /// </summary>
    public static int CalculateBannerHeight()
    {
        if (MopupController.isItTablet())
        {
            return 90 * Mathf.RoundToInt(Screen.dpi / 160);
        }
        if (Screen.height <= 400 * Mathf.RoundToInt(Screen.dpi / 160))
        {
            return 32 * Mathf.RoundToInt(Screen.dpi / 160);
        }
        return 50 * Mathf.RoundToInt(Screen.dpi / 160);
    }

    void init()
    {
        appId = "YOUR_ADMOB_APP_ID";
        bannerID = "YOUR_ADMOB_BANNER_ID";
        interstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
        rewardedID = "YOUR_ADMOB_REWARDED_ID";

        // loadBanner runs through Moves 0.1 seconds later instead of immediately.
        Moves.instance.executeWithDelay(loadBanner, 0.1f);
    }

    /// <summary>
    /// Both the 60-second cooldown and a loaded interstitial are required; either one failing
    /// returns false.
    /// </summary>
    public bool isInterstitialReady()
    {
        float currentTime = Time.realtimeSinceStartup;

        if (currentTime - lastInterstitialTime < interstitialCoolDown)
        {
            return false;
        }

        if (!interstitialLoaded)
        {
            return false;
        }

        return true;
    }

    void handleInterstitialLoaded(string unitID)
    {
        interstitialLoaded = true;
    }

    void handleInterstitialShown(string unitID)
    {
        interstitialLoaded = false;
    }

    void handleInterstitialDissmissed(string unitID)
    {
        Debug.Log("interstitial closed");
        interstitialLoaded = false;
        // Requests the next interstitial as soon as one is dismissed, so handleInterstitialLoaded
        // can set the flag again.
        requestInterstitial();
        if (onInterstitialClosed != null)
        {
            onInterstitialClosed();
            onInterstitialClosed = null;
        }
    }

    public void showInterstitial()
    {
        float currentTime = Time.realtimeSinceStartup;

        if (currentTime - lastInterstitialTime < interstitialCoolDown)
        {
            return;
        }

        if (interstitialLoaded)
        {
            // The timestamp is updated only when an ad is actually shown, so a call with nothing
            // loaded does not restart the cooldown.
            lastInterstitialTime = currentTime;
            MopupController.instance.showInterstitial();
        }
    }

    void requestInterstitial()
    {
        MopupController.instance.requestInterstitial();
    }

    public void loadBanner()
    {
        float ratio = (float)Screen.width / Screen.height;

        // A wide screen drops the banner. 1080x1920 gives 0.5625 and keeps it, while 1536x2048
        // gives 0.75 and clears haveBanner.
        if (ratio > 0.61f)
        {
            haveBanner = false;
        }
    }

    public void subscribe()
    {
        MoPubManager.OnAdLoadedEvent += handleBannerShow;
        MoPubManager.OnInterstitialDismissedEvent += handleInterstitialDissmissed;
        MoPubManager.OnInterstitialLoadedEvent += handleInterstitialLoaded;
        MoPubManager.OnInterstitialShownEvent += handleInterstitialShown;
        MoPubManager.OnRewardedVideoClosedEvent += handleVideoClosed;
        MoPubManager.OnRewardedVideoReceivedRewardEvent += handleGranted;
        MoPubManager.OnRewardedVideoFailedEvent += handleVideoFailed;
        MoPubManager.OnRewardedVideoLoadedEvent += videoLoaded;
    }

    public void checkBanner()
    {
        print("check banner");
        // With haveBanner false, the banner is hidden in the Game scene and shown in any other
        // scene. With it true, nothing happens here.
        if (haveBanner == false)
        {
            if (SceneManager.GetActiveScene().name == "Game")
            {
                print("check show banner");
                hideBanner();
            }
            else
            {
                print("check hide banner");
                showBanner();
            }
        }

    }

    void handleBannerFailed()
    {
        print("banner failed");
    }

    void handleBannerShow(string unitID, float height)
    {
        print("banner loaded");
        checkBanner();
    }

    public void showBanner()
    {
        // Any exception from MopupController, including a null instance, is swallowed, so banner
        // calls never interrupt the caller.
        try
        {
            MopupController.instance.showBanner();
        }
        catch (System.Exception ex)
        {

        }
    }

    public void hideBanner()
    {
        try
        {
            MopupController.instance.hideBanner();
        }
        catch (System.Exception ex)
        {

        }
    }

    public void showHintVideo()
    {
        if (isVideoLoaded)
        {
            // The flag is cleared before showing so a reward from an earlier video cannot carry
            // over. The grant and deny callbacks are set right after the show call.
            videoRewarded = false;
            MopupController.instance.showVideo();
            rewardGranted = handleHint;
            rewardDenied = handleHintDenied;
        }
    }

    public void showMistakeVideo()
    {
        if (isVideoLoaded)
        {
            videoRewarded = false;
            MopupController.instance.showVideo();
            rewardGranted = handleMistake;
            rewardDenied = handleMistakeDenied;
        }
    }

    void handleRewardedLoaded()
    {
        if (SceneManager.GetActiveScene().name == "Game" && UIController.instance != null)
            UIController.instance.enableWatchButtons();

    }

    void handleHint()
    {
        PlayerPrefsManager.IncreaseHint();
        UIController.instance.updateHintText();
        PopupController.instance.popOut();
    }

    void handleMistake()
    {
        // Sets the count to 2, one below Game.maxMistakes of 3, and saves it for this difficulty
        // so play can continue.
        BoardController.game.mistakes = 2;
        PlayerPrefsManager.SetMistakes(2, BoardController.game.difficulty);
        UIController.instance.updateMistakes();
        PopupController.instance.popOut();
    }

    void handleHintDenied()
    {
        PopupController.instance.popOut();
    }

    /// <summary>
    /// Unlike handleHintDenied, declining this video leaves the popup open.
    /// </summary>
    void handleMistakeDenied()
    {
    }

    void handleVideoFailed(string unitID, string error)
    {
        // Retries loading a rewarded video 3 seconds after a failure.
        Moves.instance.executeWithDelay(MopupController.instance.loadVideo, 3f);
    }

    void handleGranted(string unitID, string label, float amount)
    {
        Debug.Log("reward granted");
        videoRewarded = true;
    }

    void handleVideoClosed(string id)
    {
        Debug.Log("video closed");
        // The reward is decided only at close. A reward event during playback sets videoRewarded;
        // closing without one runs the deny callback.
        if (videoRewarded)
        {
            if (rewardGranted != null) rewardGranted();
        }
        else
        {
            if (rewardDenied != null) rewardDenied();
        }
        videoRewarded = false;
        // The loaded flag is cleared before the next load request, so the watch buttons are
        // disabled unless videoLoaded has set it again by the time of the check below.
        isVideoLoaded = false;
        MopupController.instance.loadVideo();
        if (!isVideoLoaded)
        {
            if (SceneManager.GetActiveScene().name == "Game" && UIController.instance != null)
                UIController.instance.disableWatchButtons();
        }
    }

    public void videoLoaded(string unitID)
    {
        isVideoLoaded = true;
        Debug.Log("*****VIDEO LOAD*****");
        // Enables the watch buttons only when the Game scene is active and its UIController
        // exists.
        handleRewardedLoaded();
    }

    public bool isRewardedReady()
    {
        return isVideoLoaded;
    }
}
