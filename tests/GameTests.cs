// Jobs 9-20: the Game scene.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit facts that drive the Game scene through Play and Host commands and read the results from
/// board cells, UI text, PlayerPrefsManager and Play.Server records. Every fact starts with
/// Play.Fresh, because they share static state such as BoardController.game,
/// BoardController.selected and Timer.time.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Shorthand for reaching a cell's script, where the selection image and the note flags that
    /// the asserts read live.
    /// </summary>
    static CellScript Script(Cell cell)
    {
        return cell.cellScript;
    }

    [Fact]
    public void BoardIsBuiltInGroupsFromTheLoadedPuzzle()
    {
        Play.Fresh();
        // Opens NORMAL index 2, and the top label shows index + 1, so the label reads "Level 3".
        Play.OpenGame(Difficulty.NORMAL, 2);
        Assert.Equal("Level 3", Play.Text("Canvas/Top/Level"));
        // A second Game parsed from the same GameLoader string is the expected board: a hidden
        // cell must show empty text and a given cell its number.
        Game puzzle = new Game(GameLoader.normal[2]);
        for (int row = 0; row < 9; row++)
        {
            for (int col = 0; col < 9; col++)
            {
                Cell given = puzzle.board[row, col];
                Assert.Equal(given.hidden ? "" : given.number.ToString(), Play.Text(Play.CellPath(row, col) + "/BG/Number"));
            }
        }
    }

    [Fact]
    public void SelectingACellMarksItsPeersAndFlagsAWrongValue()
    {
        Play.Fresh();
        Play.OpenGame(Difficulty.EASY, 0);
        Cell cell = Play.Hidden();
        Play.Do("tap " + Play.CellPath(cell.X, cell.Y));
        Assert.Same(Script(cell), BoardController.selected);
        // mark is the tint of the tapped cell itself, and highlight is the lighter tint its peers
        // get.
        Color mark = ColorManager.Color(207, 223, 250);
        Color highlight = ColorManager.Color(239, 245, 255);
        Assert.Equal(mark, Script(cell).selected.color);
        Cell peer = BoardController.game.board.Cast<Cell>().First(c => c.hidden && c != cell && c.X == cell.X);
        Assert.Equal(highlight, Script(peer).selected.color);
        // far shares no X, Y, groupRow or groupCollum with the tapped cell, so it must stay fully
        // transparent (alpha 0).
        Cell far = BoardController.game.board.Cast<Cell>().First(c => c.hidden && c.X != cell.X && c.Y != cell.Y && c.groupRow != cell.groupRow && c.groupCollum != cell.groupCollum);
        Assert.Equal(0f, Script(far).selected.color.a);

        // After a wrong entry, moving the selection elsewhere must leave the wrong cell with the
        // error tint instead of clearing it.
        Play.Enter(cell, Play.Wrong(cell));
        Play.Do("tap " + Play.CellPath(far.X, far.Y));
        Assert.Equal(ColorManager.Color(208, 2, 27, 30), Script(cell).selected.color);
    }

    [Fact]
    public void RightNumbersAreFoundAndTheThirdMistakeEndsTheGame()
    {
        Play.Fresh();
        Play.OpenGame(Difficulty.EASY, 0);
        Cell cell = Play.Hidden();
        // A note for the right number is placed on a hidden cell with the same Y. Entering that
        // number must mark the cell found, clear the peer's matching note and not count as a
        // mistake.
        Cell peer = BoardController.game.board.Cast<Cell>().First(c => c.hidden && c != cell && c.Y == cell.Y);
        Script(peer).toggleNote(cell.number);
        Play.Enter(cell, cell.number);
        Assert.True(cell.found);
        Assert.False(Script(peer).notes[cell.number - 1]);
        Assert.Equal("Mistakes 0/3", Play.Text("Canvas/Top/Mistakes"));
        // A note for first's answer is placed on a same-X peer. It must still be set after the
        // three wrong entries, so wrong entries leave notes alone.
        Cell first = Play.Hidden();
        Cell notePeer = BoardController.game.board.Cast<Cell>().First(c => c.hidden && c != first && c.X == first.X);
        Script(notePeer).toggleNote(first.number);

        // Each wrong entry raises the counter by one, giving 1/3, then 2/3, then 3/3.
        for (int i = 1; i <= 3; i++)
        {
            Cell wrong = Play.Hidden();
            Play.Enter(wrong, Play.Wrong(wrong));
            Assert.False(wrong.found);
            Assert.Equal("Mistakes " + i + "/3", Play.Text("Canvas/Top/Mistakes"));
        }
        Assert.True(Script(notePeer).notes[first.number - 1]);
        // The GameOver popup is looked for only after the clock has advanced 0.3 s.
        Play.Do("wait 0.3");
        Assert.Contains("popup: GameOver", Host.Screen());
    }

    [Fact]
    public void CompletedRowBlinks()
    {
        Play.Fresh();
        Play.OpenGame(Difficulty.EASY, 0);
        // Picks the row with the fewest hidden cells that still has at least one. For example,
        // hidden counts 3, 1, 0 order as 0, 1, 3; the First predicate skips the row with 0 and
        // returns the row with 1.
        int row = Enumerable.Range(0, 9).OrderBy(r => Enumerable.Range(0, 9).Count(c => Play.Cell(r, c).hidden)).First(r => Enumerable.Range(0, 9).Any(c => Play.Cell(r, c).hidden));
        Cell[] cells = Enumerable.Range(0, 9).Select(c => Play.Cell(row, c)).ToArray();
        // Enters the right number in each hidden cell of that row, which completes it.
        foreach (Cell cell in cells.Where(c => c.hidden)) Play.Enter(cell, cell.number);
        // Ordering by the negated distance picks the row cell farthest in Y from the selected
        // cell. For example, a selection at Y 0 picks the cell at Y 8.
        Image farthest = Script(cells.OrderBy(c => -System.Math.Abs(c.Y - BoardController.selected.cell.Y)).First()).selected;
        Color highlight = ColorManager.Color(239, 245, 255);
        Color mark = ColorManager.Color(207, 223, 250);
        bool blinked = false;
        // Over 60 frames, records whether the blue channel ever sat strictly between mark and
        // highlight (250 and 255), which means a blink blend was shown. Afterwards the colour must
        // settle on highlight.
        for (int frame = 0; frame < 60; frame++)
        {
            Engine.Step();
            blinked |= farthest.color.b > mark.b && farthest.color.b < highlight.b;
        }
        Assert.True(blinked);
        Assert.Equal(highlight, farthest.color);
    }

    [Fact]
    public void NotesOpenOnALongPressOrThePencilAndShowInTheCell()
    {
        Play.Fresh();
        Play.OpenGame(Difficulty.EASY, 0);
        Cell cell = Play.Hidden();
        // A long press on a cell opens the notes popup.
        Play.Do("hold " + Play.CellPath(cell.X, cell.Y));
        Assert.True(Play.Active("Canvas/Notes/Popup"));
        Play.Do("tap Canvas/Notes/Popup/Holder/5", "tap Canvas/Notes/Popup/Holder/7");
        // NoteText shows the notes as three lines, with spaces for unset notes: 5 sits in the
        // middle of the second line and 7 starts the third.
        Assert.Equal("          \n    5    \n7        ", Play.Text(Play.CellPath(cell.X, cell.Y) + "/BG/NoteText"));
        // A set note's button in the popup gets its own text colour.
        Assert.Equal(ColorManager.Color(65, 84, 128), Host.Find("Canvas/Notes/Popup/Holder/5").GetComponent<Text>().color);
        // The pencil toggles the popup: the first tap closes it and the second tap reopens it.
        Play.Do("tap Canvas/Tools/Pencil");
        Assert.False(Play.Active("Canvas/Notes/Popup"));
        Play.Do("tap Canvas/Tools/Pencil");
        Assert.True(Play.Active("Canvas/Notes/Popup"));
    }

    [Fact]
    public void EraseClearsAndUndoRestoresTheLastMove()
    {
        Play.Fresh();
        Play.OpenGame(Difficulty.EASY, 0);
        Cell cell = Play.Hidden();
        string number = Play.CellPath(cell.X, cell.Y) + "/BG/Number";
        Play.Enter(cell, Play.Wrong(cell));
        Assert.Equal(Play.Wrong(cell).ToString(), Play.Text(number));
        Play.Do("tap Canvas/Tools/Erase");
        Assert.Equal("", Play.Text(number));
        // Once erased, the cell holds no value, so tapping it must not give the selection tint to
        // a given cell that shows the cell's answer.
        Play.Do("tap " + Play.CellPath(cell.X, cell.Y));
        Cell same = BoardController.game.board.Cast<Cell>().First(c => !c.hidden && c.number == cell.number);
        Assert.NotEqual(ColorManager.Color(207, 223, 250), Script(same).selected.color);

        // Undo takes back only the latest entry, made on a second cell. Trim lets the cleared text
        // come back as whitespace.
        Cell other = Play.Hidden(1);
        Play.Enter(other, Play.Wrong(other));
        Play.Do("tap Canvas/Tools/Undo");
        Assert.Equal("", Play.Text(Play.CellPath(other.X, other.Y) + "/BG/Number").Trim());
    }

    [Fact]
    public void HintsRevealRunOutAndComeBackWithVideos()
    {
        Play.Fresh();
        Play.OpenGame(Difficulty.EASY, 0);
        // With one hint stored, the first use leaves 0 and the second use finds none.
        PlayerPrefsManager.SetHint(1);
        Cell cell = Play.Hidden();
        Play.Do("tap " + Play.CellPath(cell.X, cell.Y), "tap Canvas/Tools/Hint");
        Assert.True(cell.found);
        Assert.Equal("0", Play.Text("Canvas/Tools/Hint/Count"));

        Cell next = Play.Hidden();
        // With no hints left, the selected cell stays unfound and NoHint opens. After 0.3 s the
        // popup holder is at full scale and the fade is at alpha 0.5.
        Play.Do("tap " + Play.CellPath(next.X, next.Y), "tap Canvas/Tools/Hint", "wait 0.3");
        Assert.False(next.found);
        Assert.Contains("popup: NoHint", Host.Screen());
        Assert.Equal(Vector3.one, Host.Find("Canvas/Popup/Holder").transform.localScale);
        Assert.Equal(0.5f, Host.Find("Canvas/Popup/Fade").GetComponent<Image>().color.a);
        // Watching the video closes the popup, returning the holder scale and the fade alpha to 0,
        // and grants one hint.
        Play.Do("tap Canvas/Popup/Holder/NoHint/Watch", "wait 0.5");
        Assert.Equal(Vector3.zero, Host.Find("Canvas/Popup/Holder").transform.localScale);
        Assert.Equal(0f, Host.Find("Canvas/Popup/Fade").GetComponent<Image>().color.a);
        Assert.Equal("1", Play.Text("Canvas/Tools/Hint/Count"));
        Assert.DoesNotContain("popup: NoHint", Host.Screen());

        // Three wrong entries end the game, and Continue on GameOver takes one mistake back,
        // leaving 2.
        for (int i = 0; i < 3; i++) Play.Enter(Play.Hidden(), Play.Wrong(Play.Hidden()));
        Play.Do("wait 0.3", "tap Canvas/Popup/Holder/GameOver/Continue", "wait 0.5");
        Assert.Equal(2, BoardController.game.mistakes);
        Assert.Equal("Mistakes 2/3", Play.Text("Canvas/Top/Mistakes"));
    }

    [Fact]
    public void FinishedPuzzleIsStoredSentAndLeadsOn()
    {
        Play.Fresh();
        Play.OpenGame(Difficulty.EASY, 0);
        int results = Play.Server.gameResults.Count;
        Play.Do("wait 2");
        // Enters the right number in hidden cells until Play.Hidden returns null.
        for (Cell cell = Play.Hidden(); cell != null; cell = Play.Hidden()) Play.Enter(cell, cell.number);
        Play.Do("wait 2");
        Assert.Contains("popup: GameEnd", Host.Screen());
        int time = (int)Timer.time;
        // The "00:0" prefix assumes a single-digit seconds count, so 4 s is expected as "00:04".
        Assert.Equal("00:0" + time, Play.Text("Canvas/Popup/Holder/GameEnd/Time"));
        // Finishing EASY index 0 stores 0 as that difficulty's level.
        Assert.Equal(0, PlayerPrefsManager.GetLevel(Difficulty.EASY));
        Assert.Equal(results + 1, Play.Server.gameResults.Count);
        // Exactly one result is sent, and its time matches the whole seconds of Timer.time.
        Assert.Equal(time, (int)Play.Server.gameResults.Last()["time"]);
        // The start event logs Level=1, while the complete event logs Level=0 for the same puzzle.
        Assert.Contains("Analytics event Level_Start Difficulty=EASY Level=1", Play.Log);
        Assert.Contains("Analytics event Level_Complete Difficulty=EASY Level=0 time=" + time, Play.Log);

        // Next opens the following puzzle, shown as Level 2, and Back returns to the Menu scene.
        Play.Do("tap Canvas/Popup/Holder/GameEnd/Next", "wait 1.5");
        Assert.Equal("Level 2", Play.Text("Canvas/Top/Level"));
        Play.Do("tap Canvas/Top/Back", "wait 1.5");
        Assert.Equal("Menu", Play.Scene);
    }

    [Fact]
    public void TimerCountsPausesHidingTheCellsAndIsKeptPerLevel()
    {
        Play.Fresh();
        Play.OpenGame(Difficulty.EASY, 0);
        Play.Do("wait 3");
        // After a 3 s wait the timer reads about 4 s, so about 1 s is already counted when
        // OpenGame returns; the reopen check below expects the same.
        Assert.InRange(Timer.time, 3.9f, 4.1f);
        string shown = Play.Text("Canvas/Top/Time");
        Assert.Equal("00:0" + (int)Timer.time, shown);
        // While paused the shown time must not change, the PauseBlock is active and the cell
        // numbers are hidden.
        Play.Do("tap Canvas/Top/Pause", "wait 2");
        Assert.Equal(shown, Play.Text("Canvas/Top/Time"));
        Assert.True(Play.Active("Canvas/PauseBlock"));
        Assert.False(Play.Active(Play.CellPath(0, 0) + "/BG/Number"));
        Play.Do("tap Canvas/Top/Pause", "wait 1");
        Assert.True(Play.Active(Play.CellPath(0, 0) + "/BG/Number"));
        // Back saves the time per difficulty and level: about 5 s when Back is tapped, plus part
        // of the 1.5 s exit wait, hence the 4.9 to 6.6 range.
        Play.Do("tap Canvas/Top/Back", "wait 1.5");
        float saved = PlayerPrefsManager.GetTime(Difficulty.EASY, 0);
        Assert.InRange(saved, 4.9f, 6.6f);
        Play.OpenGame(Difficulty.EASY, 0);
        // Reopening resumes from the saved time, again about 1 s ahead.
        Assert.InRange(Timer.time, saved + 0.9f, saved + 1.1f);
    }

    [Fact]
    public void BackSavesTheBoardThatThePreviewAndTheGameRestore()
    {
        Play.Fresh();
        Play.OpenGame(Difficulty.EASY, 0);
        // Sets up three kinds of progress: a right entry, a wrong entry and a note.
        Cell right = Play.Hidden();
        Cell wrong = Play.Hidden(1);
        Cell noted = Play.Hidden(2);
        Play.Enter(right, right.number);
        Play.Enter(wrong, Play.Wrong(wrong));
        Script(noted).toggleNote(4);
        Play.Do("tap Canvas/Top/Back", "wait 1.5");
        // The menu preview of EASY puzzle 1 shows the number the player found inside a rich-text
        // colour tag.
        Assert.Contains("<color=#4D91DF>" + right.number + "</color>", Play.Text("Canvas/Lists/Easy/Container/item-1/Holder/Row(Clone)/Left/Board"));

        Play.OpenGame(Difficulty.EASY, 0);
        Assert.Equal(right.number.ToString(), Play.Text(Play.CellPath(right.X, right.Y) + "/BG/Number"));
        Assert.Equal(Play.Wrong(wrong).ToString(), Play.Text(Play.CellPath(wrong.X, wrong.Y) + "/BG/Number"));
        Assert.True(Play.Cell(noted.X, noted.Y).cellScript.notes[3]);
        // The restored wrong entry brings the mistake count back as 1.
        Assert.Equal("Mistakes 1/3", Play.Text("Canvas/Top/Mistakes"));

        Cell paused = Play.Hidden(3);
        Play.Enter(paused, paused.number);
        // Before this restart, the board is saved only by the host's "pause" command, not by Back,
        // and the entry must still come back.
        Play.Do("pause");
        Play.Restart();
        Play.OpenGame(Difficulty.EASY, 0);
        Assert.Equal(paused.number.ToString(), Play.Text(Play.CellPath(paused.X, paused.Y) + "/BG/Number"));
    }

    [Fact]
    public void DailyScoreIsSentWithServerTimesAndRanked()
    {
        Play.Fresh();
        Play.Do("tap Canvas/Lists/Daily/Container/Holder/Month(Clone)[0]/Day(Clone)[0]/Play", "wait 1");
        Assert.NotEqual("", PlayerPrefsManager.GetDailyStartTime());
        // The finish runs under en-GB. The previous culture is put back in finally, even if Do
        // throws, so the other facts keep it.
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
        try
        {
            Play.Do("wait 3", "tap Canvas/Admin/Finish", "wait 1");
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
        string today = System.DateTime.Now.ToString("yyyy-MM-dd");
        // The score is 4 here, from the 1 s wait after Play plus the 3 s wait, stored under
        // today's date and the user id.
        Assert.Equal(4, Play.Server.dailyScores[today][PlayerPrefsManager.GetUserID()]);
        Assert.Equal("", PlayerPrefsManager.GetDailyStartTime());
        // After a restart, the day shows rank 1, the server's player count for today, and no Play
        // button.
        Play.Restart();
        const string day = "Canvas/Lists/Daily/Container/Holder/Month(Clone)[0]/Day(Clone)[0]/";
        Assert.Equal("1", Play.Text(day + "Rank/Value"));
        Assert.Equal(Play.Server.dailyScores[today].Count.ToString(), Play.Text(day + "Players"));
        Assert.False(Play.Active(day + "Play"));
    }

    [Fact]
    public void BannerAndInterstitialsFollowScreenAndCoolDown()
    {
        Play.Fresh();
        Assert.Contains("banner shown", Play.Log);
        // The 61 s wait comes before the first opening, which shows an interstitial. The second
        // opening soon after must not show one, so the log matches exactly once.
        Play.Do("wait 61", "tap Canvas/Lists/Easy/Container/item-1/Holder/Row(Clone)/Left", "wait 1.5");
        Assert.Contains("interstitial shown", Play.Log);
        Assert.Equal("Game", Play.Scene);
        Play.Do("tap Canvas/Top/Back", "wait 1.5", "tap Canvas/Lists/Easy/Container/item-1/Holder/Row(Clone)/Left", "wait 1.5");
        Assert.Equal("Game", Play.Scene);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Play.Log, "interstitial shown"));

        // At 1536x2048 the Game scene must hide the banner. finally puts back 1080x1920 for the
        // other facts, even if an assert fails.
        Screen.SetResolution(1536, 2048, true);
        try
        {
            Play.Restart();
            Play.Do("load Game", "wait 1");
            Assert.Contains("banner hidden", Play.Log);
        }
        finally
        {
            Screen.SetResolution(1080, 1920, true);
        }
    }

    [Fact]
    public void AdminFinishesFillsAndRestarts()
    {
        Play.Fresh();
        Play.OpenGame(Difficulty.EASY, 0);
        Play.Do("tap Canvas/Admin/Fill");
        // Fill leaves at most one hidden cell unfound.
        Assert.InRange(BoardController.game.board.Cast<Cell>().Count(c => c.hidden && !c.found), 0, 1);
        Play.Do("tap Canvas/Admin/Finish", "wait 2");
        Assert.Contains("popup: GameEnd", Host.Screen());
        // Restart closes GameEnd and hides cells again, so Play.Hidden finds one.
        Play.Do("tap Canvas/Admin/Restart", "wait 1");
        Assert.DoesNotContain("popup: GameEnd", Host.Screen());
        Assert.True(Play.Hidden() != null);
    }
}
