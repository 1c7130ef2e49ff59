// The rules the jobs rest on: the generator, puzzle parsing and loading, daily ranks, no server.
using System.Linq;
using UnityEngine;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using Sudoku;
using Xunit;

/// <summary>
/// The tests below share one process-wide server and PlayerPrefs file that Play's static
/// constructor sets up, and they run one at a time under the assembly attribute in Play.cs.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Backtracking count: it fills the first 0 in row-major order with each digit 1-9 that its
    /// row, column and box lack, and recurses with limit - count, so the result never passes limit.
    /// With limit 2, a result of 1 means the solution is unique.
    /// </summary>
    static int CountSolutions(int[] grid, int limit)
    {
        int empty = System.Array.IndexOf(grid, 0);
        if (empty < 0) return 1;
        int count = 0;
        for (int v = 1; v <= 9 && count < limit; v++)
        {
            bool free = true;
            for (int i = 0; i < 9 && free; i++)
            {
                int r = empty / 9, c = empty % 9;
                // Box walk: for r = 4, c = 7 the box starts at (3, 6), and i = 5 gives (4, 8),
                // which is index 44.
                free = grid[r * 9 + i] != v && grid[i * 9 + c] != v && grid[(r / 3 * 3 + i / 3) * 9 + c / 3 * 3 + i % 3] != v;
            }
            if (!free) continue;
            grid[empty] = v;
            count += CountSolutions(grid, limit - count);
            // Restores the 0 so that the next digit, and then the caller, see the grid unchanged.
            grid[empty] = 0;
        }
        return count;
    }

    [Fact]
    public void GeneratorHidesMoreCellsForHarderLevelsWithOneSolution()
    {
        // Because this starts at 0, each level in Enum.GetValues order must hide strictly more
        // cells than the level before it.
        int lastHidden = 0;
        foreach (SudokuGrid.LevelDifficulty level in System.Enum.GetValues(typeof(SudokuGrid.LevelDifficulty)))
        {
            SudokuGrid grid = SudokuGenerator.Generate(9, level);
            var cells = Enumerable.Range(0, 81).Select(i => grid.GetCellAtPoint(i / 9, i % 9)).ToArray();
            int[] solution = cells.Select(c => c.Value).ToArray();
            for (int i = 0; i < 9; i++)
            {
                Assert.Equal(9, Enumerable.Range(0, 9).Select(j => solution[i * 9 + j]).Distinct().Count());
                Assert.Equal(9, Enumerable.Range(0, 9).Select(j => solution[j * 9 + i]).Distinct().Count());
                Assert.Equal(9, Enumerable.Range(0, 9).Select(j => solution[(i / 3 * 3 + j / 3) * 9 + i % 3 * 3 + j % 3]).Distinct().Count());
            }
            // Hidden cells become 0. The limit of 2 stops the search as soon as a second solution
            // turns up.
            int[] puzzle = cells.Select(c => c.Hidden ? 0 : c.Value).ToArray();
            Assert.Equal(1, CountSolutions(puzzle, 2));
            int hidden = puzzle.Count(v => v == 0);
            Assert.True(hidden > lastHidden, level + " hides " + hidden);
            lastHidden = hidden;
        }
    }

    [Fact]
    public void PuzzleLinesParseGivensAndHiddenSolutionsAndWrapRound()
    {
        // These are 82 characters for 81 cells: '+' marks the next digit as given, so the 5 is
        // shown and the 3 is hidden.
        Game game = new Game("+53" + new string('4', 79));
        Assert.False(game.board[0, 0].hidden);
        Assert.Equal(5, game.board[0, 0].number);
        Assert.True(game.board[0, 1].hidden);
        Assert.Equal(3, game.board[0, 1].number);
        Assert.Equal(4, game.board[8, 8].number);
        // For board[4,7], groupRow is 7 / 3 = 2 and groupCollum is 4 / 3 = 1.
        Assert.Equal(2, game.board[4, 7].groupRow);
        Assert.Equal(1, game.board[4, 7].groupCollum);

        // Level veryHard.Length wraps back to the first line, but the id is still level + 1.
        Game wrapped = GameLoader.GetGame(GameLoader.veryHard.Length, Difficulty.VERY_HARD);
        Assert.Equal(GameLoader.veryHard[0].Replace("+", ""), string.Concat(wrapped.board.Cast<Cell>().Select(c => c.number)));
        Assert.Equal((GameLoader.veryHard.Length + 1).ToString(), wrapped.id);
        Game daily = GameLoader.GetGame(3000, Difficulty.DAILY);
        Assert.Equal(GameLoader.normal[3000 % GameLoader.normal.Length].Replace("+", ""), string.Concat(daily.board.Cast<Cell>().Select(c => c.number)));
    }

    /// <summary>
    /// POSTs JSON to the server's functions endpoint and blocks until the reply arrives. Touching
    /// Play.ServerUrl first runs Play's static constructor, which starts the server.
    /// </summary>
    static JsonNode Call(string function, string json)
    {
        using (var client = new HttpClient())
        {
            var reply = client.PostAsync(Play.ServerUrl + "/functions/" + function, new StringContent(json, Encoding.UTF8, "application/json")).Result;
            return JsonNode.Parse(reply.Content.ReadAsStringAsync().Result);
        }
    }

    [Fact]
    public void DailyRanksKeepEachPlayersBestTime()
    {
        // This date is two days back and unpadded. Replies use padded yyyy-MM-dd dates, newest
        // first, so this day is at index 2.
        string day = System.DateTime.Now.AddDays(-2).ToString("yyyy-M-d");
        Call("setDailyScore", "{\"score\":90,\"date\":\"" + day + "\",\"userId\":\"rankA\"}");
        Call("setDailyScore", "{\"score\":60,\"date\":\"" + day + "\",\"userId\":\"rankB\"}");
        Call("setDailyScore", "{\"score\":120,\"date\":\"" + day + "\",\"userId\":\"rankC\"}");
        // rankA posts 50 and 70 after its 90, which leaves its best at 50, ahead of rankB's 60 and
        // rankC's 120. That gives ranks 1, 2 and 3 among three players.
        Call("setDailyScore", "{\"score\":50,\"date\":\"" + day + "\",\"userId\":\"rankA\"}");
        Call("setDailyScore", "{\"score\":70,\"date\":\"" + day + "\",\"userId\":\"rankA\"}");

        JsonArray days = Call("getDailyScores", "{\"userId\":\"rankC\"}")["result"].AsArray();
        Assert.Equal(GameServer.Server.DaysShown, days.Count);
        Assert.Equal(System.DateTime.Now.ToString("yyyy-MM-dd"), (string)days[0]["date"]);
        Assert.Equal(3, (int)days[2]["rank"]);
        Assert.Equal(3, (int)days[2]["playerCount"]);
        // rankC posted nothing three days back, and a rank of 0 stands for that.
        Assert.Equal(0, (int)days[3]["rank"]);
        Assert.Equal(1, (int)Call("getDailyScores", "{\"userId\":\"rankA\"}")["result"][2]["rank"]);
    }

    [Fact]
    public void MenuStillOpensWhenTheServerCannotBeReached()
    {
        Play.Fresh();
        // Clears the static daily records that earlier tests in this process may have filled.
        DailyMenuItem.dailyRecords = null;
        Engine.Reset();
        // FreePort releases the port it found, so nothing listens at this address.
        System.Environment.SetEnvironmentVariable("SUDOKU_SERVER_URL", "http://127.0.0.1:" + Play.FreePort() + "/1");
        System.Console.SetOut(new System.IO.StringWriter());
        Host.Start("Menu");
        Engine.Wait(1);
        Assert.Equal("Puzzle 1", Play.Text("Canvas/Lists/Easy/Container/item-1/Holder/Row(Clone)/Left/Title"));
        Assert.Empty(Host.Find("Canvas/Lists/Daily").GetComponentsInChildren<DailyPreview>());
        Play.Do("tap Canvas/Lists/Easy/Container/item-1/Holder/Row(Clone)/Left", "wait 1.5");
        Assert.Equal("Game", Play.Scene);
    }
}
