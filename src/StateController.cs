/*
 * Keeps the undo history and the saved game. Each board update pushes a GameState snapshot, and
 * undo pops one and hands it to BoardController. save and load turn the whole stack into a string
 * stored through PlayerPrefsManager, and back, under the game's difficulty and numeric id. The
 * string lists states separated by ':', oldest first with the current board last; each state is 81
 * cells, each written as 12 characters plus '|'. handleNewGame or load sets game, which save,
 * deleteState and decodeState need.
 */
using Sudoku;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StateController : MonoBehaviour
{
    public static StateController instance;
    /// <summary>
    /// Static undo stack of board snapshots, one pushed on every board update; the newest is on
    /// top.
    /// </summary>
    static Stack<GameState> states;
    Game game;

    private void Awake()
    {
        instance = this;
        // The stack is static but recreated here, so history never carries over into a new
        // controller.
        states = new Stack<GameState>();
    }

    // Use this for initialization
    void Start()
    {
        // BoardController.instance must already exist when Start runs, since all three events are
        // hooked on it.
        BoardController.instance.onNewGame += handleNewGame;
        BoardController.instance.onEndGame += handleGameEnd;
        BoardController.instance.onBoardUpdated += handleBoardUpdate;
    }

    public static void PurgeCorruption()
    {
        if (!PlayerPrefsManager.CorruptionPurged())
        {
            PlayerPrefsManager.Purged();
        }
    }

    void handleNewGame(Game g)
    {
        game = g;
    }

    void handleGameEnd(Game g)
    {

    }

    /// <summary>
    /// Push happens before the change (callers run stateUpdate first), so the top of the stack is
    /// the board before the last move.
    /// </summary>
    void handleBoardUpdate()
    {
        var state = BoardController.instance.getState();
        states.Push(state);
        encodeState(state);
    }

    private void OnApplicationPause(bool pause)
    {
        Debug.Log("application pause  " + pause);
        // Saves on pause only when levelToOpen is above the stored level for this difficulty, the
        // same test onBackClicked uses.
        if (pause && BoardController.levelToOpen > PlayerPrefsManager.GetLevel(game.difficulty))
            save();
    }

    public void undo()
    {
        GameState gameState = null;
        try
        {
            // Pop on an empty stack throws InvalidOperationException; that case is caught, and
            // undo then does nothing.
            gameState = states.Pop();
        }
        catch (Exception ex)
        {
            Debug.Log("no states");
            return;
        }
        CellState[,] cells = gameState.cells;
        int rLength = cells.GetLength(0);
        int cLength = cells.GetLength(1);
        for (int i = 0; i < rLength; i++)
        {
            for (int j = 0; j < cLength; j++)
            {
                string s = string.Empty;
                CellState cell = cells[i, j];
                foreach (bool b in cell.notes)
                {
                    if (b)
                        s += "1";
                    else
                        s += "0";
                }
                Debug.Log(s);
            }
        }
        BoardController.instance.setState(gameState);
    }

    public void cellFound(Cell cell)
    {
        // Writes the found cell into every stored snapshot, so undoing past the moment it was
        // found does not bring it back.
        foreach (GameState state in states)
        {
            state.cells[cell.X, cell.Y] = cell.getState();
        }
    }

    void checkDaily()
    {
        if (game.difficulty == Difficulty.DAILY)
        {
            if (PlayerPrefsManager.DayReset())
            {
                // A daily game from a previous day loses its save and timer, and the new day is
                // recorded.
                deleteState();
                PlayerPrefsManager.SetLastDaily();
            }
        }
    }

    public void load()
    {
        game = BoardController.game;
        checkDaily();
        var s = PlayerPrefsManager.GetGameState(game.difficulty, int.Parse(game.id));
        // An empty save means a fresh level. Only the start is logged, and the current board is
        // left as it is.
        if (s == string.Empty)
        {

            AnalyticsController.LogLevelStart(game.difficulty.ToString(), int.Parse(game.id));
            return;
        }
        var states_encoded = s.Split(new char[] { ':' });
        states = new Stack<GameState>();
        foreach (string state_encoded in states_encoded)
        {
            // States are pushed in stored order, so the last one, the board at save time, ends on
            // top. It is popped straight onto the board, and the rest become the undo history.
            states.Push(decodeState(state_encoded));
        }
        BoardController.instance.setState(states.Pop());

        BoardController.game.mistakes = PlayerPrefsManager.GetMistakes(BoardController.game.difficulty);
        UIController.instance.updateMistakes();
        // Loading at the cap reopens game over.
        if (BoardController.game.mistakes >= Game.maxMistakes)
        {
            UIController.instance.openGameOver();
        }
    }

    public static GameState GetLastState(Difficulty difficulty)
    {
        // Reads the save stored at GetLevel + 2 for this difficulty and decodes only its last
        // segment, which save writes as the current board.
        var s = PlayerPrefsManager.GetGameState(difficulty, PlayerPrefsManager.GetLevel(difficulty) + 2);
        if (s == string.Empty)
        {
            return null;
        }
        var states_encoded = s.Split(new char[] { ':' });
        var state = DecodeState(states_encoded[states_encoded.Length-1]);
        return state;
    }

    static GameState DecodeState(string s)
    {
        var gameState = new GameState();
        // The encoding ends with '|', so Split yields 82 pieces; only the first 81 are read, row
        // by row.
        var cells_encoded = s.Split(new char[] { '|' });
        int count = 0;
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                gameState.cells[i, j] = DecodeCell(cells_encoded[count]);
                count++;
            }
        }
        return gameState;
    }

    static CellState DecodeCell(string encodedState)
    {
        var cellState = new CellState();
        for (int i = 0; i < 9; i++)
        {
            if (encodedState[i] == '1')
                cellState.notes[i] = true;
            else
                cellState.notes[i] = false;
        }
        // Positions 0-8 are notes, 9 is found, 10 is hidden and 11 is one value character.
        // "000000000015" means no notes, not found, hidden, value 5. An empty value was written as
        // a space, so it comes back as " " rather than empty.
        cellState.found = encodedState[9] == '1';
        cellState.hidden = encodedState[10] == '1';
        cellState.value = encodedState[11].ToString();
        return cellState;
    }

    /// <summary>
    /// Instance twin of DecodeState, reading the same 81-cell layout.
    /// </summary>
    GameState decodeState(string s)
    {
        var gameState = new GameState();
        var encoded = PlayerPrefsManager.GetEncodedState(game.difficulty, int.Parse(game.id));
        var cells_encoded = s.Split(new char[] { '|' });
        int count = 0;
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                gameState.cells[i, j] = decodeCell(cells_encoded[count]);
                count++;
            }
        }
        return gameState;
    }

    CellState decodeCell(string encodedState)
    {
        var cellState = new CellState();
        for (int i = 0; i < 9; i++)
        {
            if (encodedState[i] == '1')
                cellState.notes[i] = true;
            else
                cellState.notes[i] = false;
        }
        cellState.found = encodedState[9] == '1';
        cellState.hidden = encodedState[10] == '1';
        cellState.value = encodedState[11].ToString();
        return cellState;
    }

    public void save()
    {
        string wholeString = string.Empty;
        // ToArray lists the newest snapshot first, so looping from the end writes the oldest
        // first, which is the order load relies on when it pushes them back.
        GameState[] savedStates = states.ToArray();
        for (int i = savedStates.Length - 1; i >= 0; i--)
        {
            Debug.Log(savedStates.Length + "    " + i);
            var state = savedStates[i];
            var s = encodeState(state);
            wholeString += s + ":";
        }
        // The live board goes last, after the final ':', with no separator after it.
        wholeString += encodeState(BoardController.instance.getState());
        Debug.Log(wholeString);
        PlayerPrefsManager.SaveGameState(wholeString, game.difficulty, int.Parse(game.id));
        // Mistakes are stored per difficulty only, not per level.
        PlayerPrefsManager.SetMistakes(game.mistakes, game.difficulty);
    }

    public void deleteState()
    {
        // Clearing the save also zeroes the saved time for this level.
        Timer.instance.eraseTime();
        PlayerPrefsManager.SaveGameState(string.Empty, game.difficulty, int.Parse(game.id));
    }

    public static void DeleteState(Difficulty diff)
    {
        try
        {
            // Any failure, such as a null instance, no game yet or a non-numeric id, is swallowed.
            PlayerPrefsManager.SaveGameState(string.Empty, diff, int.Parse(instance.game.id));
        }
        catch (Exception ex)
        {

        }
    }

    string encodeState(GameState state)
    {
        var str = string.Empty;
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                CellState cell = state.cells[i, j];

                string s = string.Empty;
                foreach (bool b in cell.notes)
                {
                    if (b)
                        s += "1";
                    else
                        s += "0";
                }

                str += s;
                if (cell.found)
                    str += "1";
                else
                    str += "0";
                if (cell.hidden)
                    str += "1";
                else
                    str += "0";
                // An empty value becomes a space so every cell stays exactly 12 characters; a
                // value longer than one character would not decode back.
                if (cell.value == string.Empty)
                    str += " ";
                else
                    str += cell.value;
                str += "|";
            }
        }
        return str;
    }
}
