/*
 * Handles the game screen's buttons and labels: hint and mistake counters, navigation to the menu
 * or a reloaded game, undo, notes and the ad buttons. The work itself is passed to
 * BoardController, StateController, NoteController, Timer and AdManager. Popups go through
 * PopupController with setPopup followed by popIn. Scene changes play the out animation and load
 * the scene 0.85 seconds later. Texts refresh on start and whenever AutoLanguage reports a
 * language change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{
    public static UIController instance;
    public Text hintText;
    public Text mistakeText;
    public GameObject gameoverPopup;
    public GameObject gameendPopup;
    public GameObject nohintPopup;
    public Button hintButton;
    public Button mistakeButton;
    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        // The language listener is added each time this object is enabled.
        AutoLanguage.instance.onTextChanged += handleLanguageChanged;
    }

    // Use this for initialization
    void Start()
    {
        // The ad buttons start enabled only if a rewarded video is already loaded; AdManager
        // toggles them later.
        if (AdManager.instance.isRewardedReady())
            enableWatchButtons();
        else
            disableWatchButtons();
        handleLanguageChanged();
        // Each Game scene start asks AdManager to apply the banner rule for this scene.
        AdManager.instance.checkBanner();
    }

    void handleLanguageChanged()
    {
        updateHintText();
        updateMistakes(BoardController.game.mistakes, Game.maxMistakes);
        BoardController.instance.setLevelName();
    }

    public void updateHintText()
    {
        var i = PlayerPrefsManager.GetHint();
        var s = LocalizedNumbers.IntToLocalString(i);
        hintText.SetText(s);
    }

    void openMenu()
    {
        // Tells the menu it was reached from a game before the transition starts.
        MenuController.fromGame = true;
        AnimController.instance.outAnim();
        Moves.instance.executeWithDelay(openMenuScene, 0.85f);
    }

    void openGame()
    {
        AnimController.instance.outAnim();
        Moves.instance.executeWithDelay(openGameScene, 0.85f);
    }

    void openMenuScene()
    {
        SceneManager.LoadScene("Menu");
    }

    void openGameScene()
    {
        SceneManager.LoadScene("Game");
    }

    public void onHintClicked()
    {
        // With hints left, BoardController gives one; with none, the no-hint popup opens.
        if (PlayerPrefsManager.GetHint() > 0)
            BoardController.instance.getHint();
        else
            instance.openNoHint();
    }

    public void onEraseClicked()
    {
        BoardController.instance.erase();
    }

    public void onUndoClicked()
    {
        StateController.instance.undo();
        // The note colours are refreshed because the restored state may have different notes on
        // the chosen cell.
        NoteController.instance.updateNumbers();
    }

    public void onNextLevelClicked()
    {
        // levelToOpen goes up before the Game scene reloads, so the reload opens the next level.
        BoardController.levelToOpen++;
        openGame();
    }

    public void onRestartClicked()
    {
        Debug.Log(BoardController.levelToOpen + "   " + PlayerPrefsManager.GetLevel(BoardController.game.difficulty));
        // This test is broader than the one in onBackClicked. With levelToOpen 5 and stored level
        // 5, 6 > 5 holds, so the save is deleted before reloading.
        if (BoardController.levelToOpen + 1 > PlayerPrefsManager.GetLevel(BoardController.game.difficulty))
        {
            StateController.instance.deleteState();
        }
        openGame();
    }

    public void onBackClicked()
    {
        // The time is always saved; the board is saved only for a level above the stored one.
        Timer.instance.saveTime();
        if (BoardController.levelToOpen > PlayerPrefsManager.GetLevel(BoardController.game.difficulty))
        {
            StateController.instance.save();
        }
        openMenu();
    }

    public void onSettingsClicked()
    {
        SettingsController.instance.openSettings();
    }

    public void onMenuClicked()
    {
        openMenu();
    }

    public void onPencilClicked()
    {
        if (BoardController.selected != null)
            NoteController.instance.togglePopUp();
    }

    public void onAdForContinueClicked()
    {
        AdManager.instance.showMistakeVideo();
    }

    public void onAdForHintClicked()
    {
        AdManager.instance.showHintVideo();
    }

    public void updateMistakes(int mistakes, int max)
    {
        string s;
        // In Arabic the localized numbers come first, then the label; other languages give, for
        // example, "Mistakes 1/3".
        if (PlayerPrefsManager.GetLanguage() == "arabic")
        {
            s = LocalizedNumbers.IntToLocalString(mistakes) + "/" + LocalizedNumbers.IntToLocalString(max) + " " + AutoLanguage.GetString("Mistakes");
        }
        else
        {
            s = AutoLanguage.GetString("Mistakes") + " " + mistakes + "/" + max;
        }
        mistakeText.SetText(s);
    }

    public void updateMistakes()
    {
        updateMistakes(BoardController.game.mistakes, Game.maxMistakes);
    }

    public void openGameOver()
    {
        PopupController.instance.setPopup(gameoverPopup);
        PopupController.instance.popIn();
    }

    public void openNoHint()
    {
        PopupController.instance.setPopup(nohintPopup);
        PopupController.instance.popIn();
    }

    public void openGameEnd()
    {
        // The timer is stopped directly rather than through togglePause, so the pause UI stays
        // unchanged.
        Timer.instance.running = false;
        PopupController.instance.setPopup(gameendPopup);
        PopupController.instance.popIn();
    }

    public void enableWatchButtons()
    {
        hintButton.interactable = true;
        mistakeButton.interactable = true;
    }

    public void disableWatchButtons()
    {
        hintButton.interactable = false;
        mistakeButton.interactable = false;
    }
}
