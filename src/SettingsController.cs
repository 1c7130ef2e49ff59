/*
 * Runs a settings panel that slides up over the menu. It syncs the sound, timer and night-mode
 * toggles with PlayerPrefsManager and keeps the shown language current. It also opens the language
 * popup and launches a support mail or the store page. Open and close share one moveIterator, so a
 * new slide stops the one still running. instance is set in Awake so MenuController can open the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using DUI;

public class SettingsController : MonoBehaviour
{
    public static SettingsController instance;
    public RectTransform holder;
    public Text language;
    public ToggleButton soundToggle;
    public ToggleButton timerToggle;
    public ToggleButton nightModeToggle;
    public GameObject languagePanel;
    Vector2 openPos;
    Vector2 closePos;
    Coroutine moveIterator;
    bool close;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        openPos = Vector2.zero;
        // The closed position is 1.2 canvas heights down, so the panel starts below the visible
        // canvas. For example, a canvas 1920 units high gives y = −2304.
        closePos = Vector2.down * GameObject.Find("Canvas").GetComponent<RectTransform>().sizeDelta.y * 1.2f;
        holder.anchoredPosition = closePos;
        init();
    }
    void init()
    {
        // Each toggle is seeded with the inverse of its saved setting and then toggled, which
        // flips it to the saved setting.
        soundToggle.value = !PlayerPrefsManager.GetSound();
        soundToggle.toggle();
        timerToggle.value = !PlayerPrefsManager.GetTimer();
        timerToggle.toggle();
        nightModeToggle.value = !PlayerPrefsManager.GetNightMode();
        nightModeToggle.toggle();

        handleLanguageChange();
        // The current language is shown once now and again each time AutoLanguage reports a text
        // change.
        AutoLanguage.instance.onTextChanged += handleLanguageChange;
    }
    void handleLanguageChange()
    {
        updateLanguage();
    }
    void updateLanguage()
    {
        var text = LanguageSelector.GetDisplayLanguage();
        language.SetText(text);
    }
    void openMail()
    {
        string email = "support@studio.example";
        string subject = myEscapeURL("Sudoku Pro");
        string body = "\n\n\n\n";
        // The body starts with four blank lines for the user's message. After them come the user
        // name, user ID, system language, app version and the saved level for each difficulty.
        body += PlayerPrefsManager.GetUserName() + "\n";
        body += PlayerPrefsManager.GetUserID() + "\n";
        body += Application.systemLanguage + "\n";
        body += "v" + Application.version + "\n";

        body += "Easy Level " + PlayerPrefsManager.GetLevel(Difficulty.EASY) + "\n";
        body += "Medium Level " + PlayerPrefsManager.GetLevel(Difficulty.NORMAL) + "\n";
        body += "Hard Level " + PlayerPrefsManager.GetLevel(Difficulty.HARD) + "\n";
        body += "Expert Level " + PlayerPrefsManager.GetLevel(Difficulty.VERY_HARD) + "\n";


        body = myEscapeURL(body);
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }
    void openRateUs()
    {
        string url = string.Empty;

        if (Application.platform == RuntimePlatform.Android)
        {
            url = "https://play.google.com/store/apps/details?id=APP_PACKAGE_ID";
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            url = "https://itunes.apple.com/app/sudoku-pro-play-sudoku/idAPP_STORE_ID?ls=1&mt=8";
        }

        Application.OpenURL(url);
    }
    static string myEscapeURL(string url)
    {
        // EscapeURL writes spaces as '+'. They are replaced with %20, the percent form used in
        // mailto subject and body values.
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
    public void closePopUp()
    {
        PopupController.instance.popOut();
    }
    public void onLanguageClicked()
    {
        openLanguagePanel();
    }
    public void onCloseClick()
    {
        closeSettings();
    }
    public void onContactUsClick()
    {
        openMail();
    }
    public void onRateUsClick()
    {
        openRateUs();
    }
    public void toggleSound()
    {
        PlayerPrefsManager.SetSound(soundToggle.value);
        SoundManager.UpdateMute();
    }
    public void toggleTimer()
    {
        PlayerPrefsManager.SetTimer(timerToggle.value);
        // When the scene has no Timer, only the preference is saved.
        if (Timer.instance != null) Timer.instance.timeText.gameObject.SetActive(timerToggle.value);
    }
    public void toggleNightMode()
    {
        PlayerPrefsManager.SetNightMode(nightModeToggle.value);
        Invert.instance.updateNight();
    }
    public void openSettings()
    {
        Debug.Log("open settings");
        // Stopping a running slide first keeps two moves from driving the holder at once. Each new
        // move starts from the current position, so reversing mid-slide continues from where the
        // panel is.
        if (moveIterator != null)
        {
            StopCoroutine(moveIterator);
        }

        var move = new Move(holder.gameObject);
        move.rect.startPosition = holder.anchoredPosition;
        move.rect.endPosition = openPos;
        move.moveType = MoveType.ANCHORED;

        move.animTime = 0.3f;
        moveIterator = move.run();
    }
    void openLanguagePanel()
    {
        PopupController.instance.setPopup(languagePanel);
        PopupController.instance.popIn();
    }
    void closeSettings()
    {
        Debug.Log("close settings");
        if (moveIterator != null)
        {
            StopCoroutine(moveIterator);
        }
        var move = new Move(holder.gameObject);
        move.moveType = MoveType.ANCHORED;
        move.rect.startPosition = holder.anchoredPosition;
        move.rect.endPosition = closePos;
        move.animTime = 0.3f;
        moveIterator = move.run();
    }
}
