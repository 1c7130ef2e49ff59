// Jobs 1-8: the Menu scene.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit facts that drive the Menu scene (puzzle lists, daily days, settings, language, reset and
/// login), checked through screen text, PlayerPrefsManager and Play.Server records.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Path of the first Easy row. Row item-n holds puzzle 2n-1 on Left and puzzle 2n on Right, so
    /// item-3 Right is puzzle 6.
    /// </summary>
    const string Row1 = "Canvas/Lists/Easy/Container/item-1/Holder/Row(Clone)/";

    [Fact]
    public void PuzzleListsShowPreviewsTicksLocksAndSavedProgress()
    {
        Play.Fresh();
        Assert.Contains("Analytics event Screen Scene=Menu", Play.Log);
        Assert.Equal("Puzzle 1", Play.Text(Row1 + "Left/Title"));
        // The preview text holds the givens row by row, with a space for each hidden cell. Its
        // line breaks are removed before comparing.
        string givens = new Game(GameLoader.easy[0]).board.Cast<Cell>().Aggregate("", (s, c) => s + (c.hidden ? " " : c.number.ToString()));
        Assert.Equal(givens, Play.Text(Row1 + "Left/Board").Replace("\n", ""));
        Assert.False(Play.Active(Row1 + "Left/Lock"));
        Assert.True(Play.Active(Row1 + "Right/Lock"));

        // Finishing index 0 ticks puzzle 1 and unlocks puzzle 2, which starts out locked.
        PlayerPrefsManager.SetLevel(0, Difficulty.EASY);
        Play.Restart();
        Assert.True(Play.Active(Row1 + "Left/Tick"));
        Assert.False(Play.Active(Row1 + "Right/Lock"));

        // The Hard tab is remembered as tab 2, and after a restart the lists start shifted to it,
        // at x -750.
        Play.Do("tap Canvas/Tabs/Hard", "wait 0.5");
        Assert.Equal(2, SwipeController.GetLastTab());
        Play.Restart();
        Assert.Equal(-750f, ((RectTransform)Host.Find("Canvas/Lists").transform).anchoredPosition.x);
    }

    [Fact]
    public void TappedPuzzleOpensItsBoardAndLockedOneStays()
    {
        Play.Fresh();
        // Tapping the locked puzzle 2 leaves the Menu scene in place.
        Play.Do("tap " + Row1 + "Right", "wait 1");
        Assert.Equal("Menu", Play.Scene);
        // Opening a puzzle animates the Hole: its size is zero partway through, and it has grown
        // to 3000 once the Game scene is up.
        Play.Do("tap " + Row1 + "Left", "wait 0.75");
        Assert.Equal(Vector2.zero, ((RectTransform)Host.Find("Canvas/Hole").transform).sizeDelta);
        Play.Do("wait 0.75");
        Assert.Equal("Game", Play.Scene);
        Play.Do("wait 0.7");
        Assert.Equal(Vector2.one * 3000, ((RectTransform)Host.Find("Canvas/Hole").transform).sizeDelta);
        Assert.Equal("Level 1", Play.Text("Canvas/Top/Level"));
        // The board numbers, in order, equal the puzzle string with its '+' marks removed.
        Assert.Equal(GameLoader.easy[0].Replace("+", ""), string.Concat(BoardController.game.board.Cast<Cell>().Select(c => c.number)));
    }

    [Fact]
    public void PlayOpensTheNextPuzzleOfTheLastDifficulty()
    {
        Play.Fresh();
        // With HARD index 3 finished, Play opens index 4, shown as Level 5, and it makes Hard (tab
        // 2) the remembered tab.
        PlayerPrefsManager.SetLevel(3, Difficulty.HARD);
        PuzzlePreview.SetLastDifficulty((int)Difficulty.HARD);
        Play.Do("tap Canvas/Play", "wait 1");
        Assert.Equal("Game", Play.Scene);
        Assert.Equal(Difficulty.HARD, BoardController.game.difficulty);
        Assert.Equal("Level 5", Play.Text("Canvas/Top/Level"));
        Assert.Equal(2, SwipeController.GetLastTab());
    }

    [Fact]
    public void DailyDaysComeFromTheServerAndOpenTheirPuzzle()
    {
        Play.Fresh();
        const string day = "Canvas/Lists/Daily/Container/Holder/Month(Clone)[0]/Day(Clone)[0]/";
        // The date label is the day number, a newline, then the English short weekday in capitals.
        Assert.Equal(System.DateTime.Now.Day + "\n" + System.DateTime.Now.ToString("ddd", new System.Globalization.CultureInfo("en-US")).ToUpper(), Play.Text(day + "Date"));
        // There is one DailyPreview for each day the server shows.
        Assert.Equal(GameServer.Server.DaysShown, Host.Find("Canvas/Lists/Daily").GetComponentsInChildren<DailyPreview>().Length);
        Play.Do("tap " + day + "Play", "wait 1");
        Assert.Equal("Game", Play.Scene);
        Assert.Equal(Difficulty.DAILY, BoardController.game.difficulty);
        // For the newest day, levelToOpen is the number of days since a fixed start date.
        Assert.Equal((System.DateTime.Today - new System.DateTime(2018, 8, 16)).Days, BoardController.levelToOpen);

        // A record dated 31 December of last year lies in the past, so CheckFutureLevel must keep
        // it.
        DailyMenuItem.dailyRecords = new[] { new DailyMenuItem { date = (System.DateTime.Today.Year - 1) + "-12-31" } };
        DailyMenuItem.CheckFutureLevel();
        Assert.Single(DailyMenuItem.dailyRecords);
    }

    [Fact]
    public void SettingsAreStoredAndShownAgainOnTheNextStart()
    {
        Play.Fresh();
        PlayerPrefsManager.SetLevel(1, Difficulty.EASY);
        // The day-mode colours are read before Night mode is turned on, so the inverted colours
        // can be compared with them later.
        Image tab = Host.Find("Canvas/Tabs/Easy").GetComponent<Image>();
        Color dayTab = Host.Find("Canvas/Tabs/Medium").GetComponent<Text>().color;
        RectTransform panel = (RectTransform)Host.Find("Canvas/Settings/Panel").transform;
        Play.Do("tap Canvas/SettingsButton");
        Assert.Equal(0f, panel.anchoredPosition.x);
        Assert.InRange(panel.anchoredPosition.y, -800.5f, -700f);
        // Sound off mutes the AudioListener, and Night turns the Easy tab's red channel to 0.
        Play.Do("tap Canvas/Settings/Panel/Sound", "tap Canvas/Settings/Panel/Night", "tap Canvas/Settings/Panel/Timer");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0f, tab.color.r);
        Play.Do("tap Canvas/Settings/Panel/Contact", "tap Canvas/Settings/Panel/Rate", "tap Canvas/Settings/Panel/Close");
        Assert.Equal(0f, panel.anchoredPosition.x);
        Play.Do("wait 0.5");
        // The mailto body carries the user name and each difficulty's stored level, with -1 for a
        // level never finished and spaces escaped as %20.
        Assert.Contains("OpenURL: mailto:support@studio.example?subject=Sudoku%20Pro&body=%0A%0A%0A%0A" + PlayerPrefsManager.GetUserName(), Play.Log);
        Assert.Contains("Easy%20Level%201%0AMedium%20Level%20-1%0AHard%20Level%20-1%0AExpert%20Level%20-1", Play.Log);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=APP_PACKAGE_ID", Play.Log);

        // The volume is set back by hand, so the restart must mute it again from the stored
        // setting.
        AudioListener.volume = 1;
        Play.Restart();
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Play.Active("Canvas/Settings/Panel/Sound/Off"));
        Assert.True(Play.Active("Canvas/Settings/Panel/Night/On"));
        Assert.True(Play.Active("Canvas/Settings/Panel/Timer/Off"));
        Assert.Equal(0f, Host.Find("Canvas/Tabs/Easy").GetComponent<Image>().color.r);
        Assert.Equal(Inverted(dayTab), Host.Find("Canvas/Tabs/Medium").GetComponent<Text>().color);
        Assert.Equal(Inverted(Color.white), Host.Find(Row1 + "Left/Title").GetComponent<Text>().color);

        // In the game, Timer off hides the time, and Night inverts the number buttons relative to
        // their template. Turning both settings off restores them.
        Play.OpenGame(Difficulty.EASY, 2);
        Assert.False(Play.Active("Canvas/Top/Time"));
        Text number = Host.Find("Canvas/Numbers/Number(Clone)[0]/Num").GetComponent<Text>();
        Color dayNumber = Host.Find("Canvas/Numbers").GetComponent<ButtonSpawner>().buttonTemp.transform.Find("Num").GetComponent<Text>().color;
        Assert.Equal(Inverted(dayNumber), number.color);
        Play.Do("tap Canvas/Top/SettingsButton", "tap Canvas/Settings/Panel/Timer", "tap Canvas/Settings/Panel/Night");
        Assert.True(Play.Active("Canvas/Top/Time"));
        Assert.Equal(dayNumber, number.color);
    }

    /// <summary>
    /// The Night mode colour rule the asserts expect: each of r, g and b becomes 1 minus itself,
    /// and alpha is kept. For example, white gives black with the same alpha.
    /// </summary>
    static Color Inverted(Color c)
    {
        return new Color(1 - c.r, 1 - c.g, 1 - c.b, c.a);
    }

    [Fact]
    public void ArabicTurnsLabelsNumbersAndDaysAndStays()
    {
        Play.Fresh();
        Play.Do("tap Canvas/SettingsButton", "tap Canvas/Settings/Panel/Language", "wait 0.3", "tap Canvas/Popup/Holder/LanguagePanel/Arabic", "wait 0.5");
        Assert.Equal("سهل", Play.Text("Canvas/Tabs/Easy"));
        Assert.Equal("العربية", Play.Text("Canvas/Settings/Panel/Language/Value"));
        string screen = Host.Screen();
        // Arabic titles put the Arabic-Indic numeral before the word, on both list sides.
        Assert.Contains(Row1 + "Left/Title: ١ لغز", screen);
        Assert.Contains("Canvas/Lists/Expert/Container/item-3/Holder/Row(Clone)/Right/Title: ٦ لغز", screen);
        Assert.DoesNotContain("Puzzle", screen);
        string date = Play.Text("Canvas/Lists/Daily/Container/Holder/Month(Clone)[0]/Day(Clone)[0]/Date");
        System.DateTime now = System.DateTime.Now;
        // Maps each ASCII digit of the day to one of the ten Arabic-Indic digits through d - '0'.
        // For example, day 27 gives the digit for 2, then the digit for 7.
        string arabicDay = string.Concat(now.Day.ToString().Select(d => "٠١٢٣٤٥٦٧٨٩"[d - '0']));
        // The weekday index is shifted by one: Sunday (0) reads arabicDays[1], and Saturday (6)
        // wraps to arabicDays[0].
        Assert.Equal(arabicDay + "\n" + AutoLanguage.arabicDays[((int)now.DayOfWeek + 1) % 7], date);
        // The month name row is checked only when the oldest shown day, DaysShown - 1 days back,
        // falls in an earlier month.
        System.DateTime oldest = now.AddDays(1 - GameServer.Server.DaysShown);
        if (oldest.Month != now.Month)
        {
            Assert.Equal(AutoLanguage.arabicMonths[oldest.Month], Play.Text("Canvas/Lists/Daily/Container/Holder/MonthName(Clone)"));
        }

        Play.OpenGame(Difficulty.EASY, 0);
        Assert.Equal("١ المستوى", Play.Text("Canvas/Top/Level"));
        Assert.Equal("٠/٣ الأخطاء", Play.Text("Canvas/Top/Mistakes"));
        Assert.Equal("٣", Play.Text("Canvas/Tools/Hint/Count"));

        Play.Restart();
        Assert.Equal("سهل", Play.Text("Canvas/Tabs/Easy"));
        // The language is kept after a restart, and the lists are mirrored with x scale -1.
        Assert.Equal(-1f, Host.Find("Canvas/Lists").transform.localScale.x);
        Play.Do("tap Canvas/SettingsButton", "tap Canvas/Settings/Panel/Language", "wait 0.3", "tap Canvas/Popup/Holder/LanguagePanel/English", "wait 0.5");
        Assert.Equal("Easy", Play.Text("Canvas/Tabs/Easy"));
        Assert.Equal("Puzzle 1", Play.Text(Row1 + "Left/Title"));
        Assert.DoesNotContain("لغز", Host.Screen());
    }

    [Fact]
    public void ResetClearsProgressAndSettings()
    {
        Play.Fresh();
        // Reset must return the level to -1, the hints to 3 and Night mode to off.
        PlayerPrefsManager.SetLevel(4, Difficulty.NORMAL);
        PlayerPrefsManager.SetHint(0);
        PlayerPrefsManager.SetNightMode(true);
        Play.Do("tap Canvas/SettingsButton", "tap Canvas/Settings/Panel/Reset");
        Assert.Equal(-1, PlayerPrefsManager.GetLevel(Difficulty.NORMAL));
        Assert.Equal(3, PlayerPrefsManager.GetHint());
        Assert.False(PlayerPrefsManager.GetNightMode());
    }

    [Fact]
    public void FirstStartRegistersAndTheNextLogsTheSamePlayerIn()
    {
        Play.Fresh();
        string id = PlayerPrefsManager.GetUserID();
        // The first start registers the user under its name, with the objectId equal to the stored
        // id, and clears the first-start flag.
        Assert.Equal(id, (string)Play.Server.users[PlayerPrefsManager.GetUserName()]["objectId"]);
        Assert.False(PlayerPrefsManager.IsItFirst());
        int users = Play.Server.users.Count;
        int installations = Play.Server.installations.Count;
        // With SessionID cleared, the restart must log in: no new user, the same id, a session
        // set, one more installation and no master key header.
        ParseHelper.SessionID = null;
        Play.Restart();
        Assert.Equal(users, Play.Server.users.Count);
        Assert.Equal(id, PlayerPrefsManager.GetUserID());
        Assert.False(string.IsNullOrEmpty(ParseHelper.SessionID));
        Assert.Equal(installations + 1, Play.Server.installations.Count);
        Assert.Null(Play.Server.lastHeaders["X-Parse-Master-Key"]);

        // A server that answers another error is not asked again and again, nor read as a session.
        PlayerPrefs.DeleteAll();
        // IsItFirst staying true shows that no registration was taken from the error reply.
        Play.Restart("Menu", Play.ServerUrl + "/missing");
        Assert.DoesNotContain("try again", Play.Log);
        Assert.True(PlayerPrefsManager.IsItFirst());
        // Once the user is marked registered, the next start must not treat the error as a login
        // reply.
        PlayerPrefsManager.Registered();
        Play.Restart("Menu", Play.ServerUrl + "/missing");
        Assert.DoesNotContain("onLoginRequestFinished", Play.Log);
    }
}
