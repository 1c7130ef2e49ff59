/*
 * Builds the 9x9 board UI from a Game loaded by level and difficulty, and coordinates play through
 * static state (selected cell, game, ended) and delegate events that every CellScript subscribes
 * to. Awake sizes and builds all cells before any Start runs, and sets instance, so cells can
 * subscribe in their own Start. Start then defers by a frame to announce the new game and restore
 * a saved state. Cells report back through triggerCellFound, checkGameEnd and gameEnd, which saves
 * progress, logs, plays the ripple animation and shows an ad; getState and setState copy every
 * cell through GameState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoardController : MonoBehaviour {

    public static BoardController instance;
    /// <summary>
    /// Shared by every CellScript; null until a cell is clicked, and erase and getHint do nothing
    /// while it is null.
    /// </summary>
    public static CellScript selected;
    /// <summary>
    /// Static, so it survives scene reloads; -1 tells buildBoard to open the level after the last
    /// saved one for the last difficulty.
    /// </summary>
    public static int levelToOpen = -1;
    public static Difficulty difficulty;
    public static Game game;
    public static bool running = false;

    public SendGame onNewGame;
    public SendGame onEndGame;

    public NoParam onSelectedCellChanged;
    public NoParam onBoardUpdated;
    public CellFound onCellFound;

    public Transform boardHolder;
    public Text levelText;

    public GameObject cellPrefab;
    public GameObject groupPrefab;
    /// <summary>
    /// Guard that keeps gameEnd to one run per scene load; Awake resets it.
    /// </summary>
    public static bool ended = false;

    float groupSize;
    private void Awake()
    {
        // Unity ignores targetFrameRate while vSyncCount is nonzero, so vsync is turned off first.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;

        instance = this;
        ended = false;
        // Board height minus 2 split into 3 groups, and each group minus 2 split into 3 cells;
        // e.g. a height of 338 gives groupSize 112 and cellSize about 36.67.
        groupSize = boardHolder.parent.GetComponent<RectTransform>().sizeDelta.y;
        groupSize -= 2;
        groupSize /= 3;
        CellScript.cellSize = (groupSize - 2) / 3;
        buildBoard();
        FirebaseController.LogScreen();
    }

    private void Start()
    {
        StartCoroutine(checkLoad());
        AutoLanguage.instance.onTextChanged += handleLanguageChanged;

    }

    /// <summary>
    /// Each yield null waits a frame, so every other Start has run and subscribed to onNewGame
    /// before it fires.
    /// </summary>
    IEnumerator checkLoad()
    {
        yield return null;
        if (onNewGame != null)
        {
            onNewGame(game);
        }
        running = true;

        yield return null;
        // A level above the stored completed level is unfinished, so a saved state for it, if
        // present, is loaded into the board.
        if (levelToOpen > PlayerPrefsManager.GetLevel(game.difficulty)) //missed gameState
        {
            if (PlayerPrefsManager.GetGameState(game.difficulty, levelToOpen) != null)

            { 
                StateController.instance.load();
            }
        }
    }

    public void buildBoard()
    {
        // Example: a saved level of 4 for the last difficulty opens level 5.
        if (levelToOpen == -1)
        {
            difficulty = (Difficulty)PuzzlePreview.GetLastDifficulty();
            levelToOpen = PlayerPrefsManager.GetLevel(difficulty) + 1;
            Debug.Log("level  " + levelToOpen + "   " + PlayerPrefsManager.GetLevel(Difficulty.EASY));
        }
        game = GameLoader.GetGame(levelToOpen, difficulty);
        game.difficulty = difficulty;
        setLevelName();

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                GameObject groupObject = Instantiate(groupPrefab);
                RectTransform groupRectTransform = groupObject.GetComponent<RectTransform>();

                groupObject.transform.SetParent(boardHolder);
                groupObject.transform.localScale = Vector3.one;
                groupRectTransform.sizeDelta = Vector2.one * groupSize;
                // Groups go down by row i and right by column j; (i*3, j*3) is the board index of
                // the group's top-left cell, and child 0 of the group prefab holds its cells.
                groupRectTransform.anchoredPosition = Vector2.down * i * groupSize + Vector2.right * j * groupSize;
                fillGroup(i*3, j*3, groupObject.transform.GetChild(0));
            }
        }

    
    }


    /// <summary>
    /// Subscribed in Start; refreshes the texts that hold localized words or numbers.
    /// </summary>
    void handleLanguageChanged()
    {
        setLevelName();
        UIController.instance.updateMistakes();
    }

    public void setLevelName()
    {
        string name;

        // Arabic puts the localized number before the word; other languages show the word and then
        // the id. The Arabic branch needs game.id to parse as an integer.
        if (PlayerPrefsManager.GetLanguage() == "arabic")
        {
            name = LocalizedNumbers.IntToLocalString(int.Parse(game.id)) + " " + AutoLanguage.GetString("Level");
        }
        else
        {
            name = AutoLanguage.GetString("Level") + " " + game.id;
        }

        levelText.SetText(name);
    }


    void fillGroup(int x, int y, Transform group)
    {

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                GameObject cell = Instantiate(cellPrefab);
                
                CellScript cellScript = cell.GetComponent<CellScript>();

                int gx = x + i;
                int gy = y+ j;

                Cell gameCell = game.board[gx, gy];
                // Linking the model to its script lets board-wide loops such as gameEndAnim and
                // finishGame reach each cell's UI.
                gameCell.cellScript = cellScript;

                cellScript.setNumber(gameCell);
                cellScript.setHidden(gameCell.hidden);

                cell.transform.SetParent(group);
                cell.transform.localScale = Vector3.one;
                RectTransform cellRectTransform = cell.GetComponent<RectTransform>();
                cellRectTransform.sizeDelta = Vector2.one * CellScript.cellSize;
                cellRectTransform.anchoredPosition = Vector2.down * i * CellScript.cellSize + Vector2.right * j * CellScript.cellSize;
            }
        }
        

    }

    /// <summary>
    /// Events are plain delegate fields, so each one is null until something subscribes; every
    /// invoke is null-checked.
    /// </summary>
    public delegate void NoParam();
    public delegate void SendGame(Game g);
    public delegate void CellFound(Cell cell);

    public  void triggerCellFound(Cell cell)
    {
        if (onCellFound != null)
        {
            onCellFound(cell);
        }
    }

    public void setSelectedCell(CellScript c)
    {
        selected = c;

        if (onSelectedCellChanged != null)
        {
            onSelectedCellChanged();
        }
    }

    /// <summary>
    /// The game is complete when no cell is both hidden and unfound; given cells always count as
    /// done.
    /// </summary>
    public bool checkGameEnd()
    {
        Cell[,] board = game.board;
        int sizeX = board.GetLength(0);
        int sizeY = board.GetLength(1);
        Cell cell;
        for(int i = 0; i < sizeX; i++)
        {
            for (int j = 0; j < sizeY; j++)
            {  cell = board[i, j];
                if (!cell.found && cell.hidden) return false;
            }
        }

        return true;
    }


    public void gameEnd(Cell c)
    {
        if (ended) return;
        ended = true;
        if (onEndGame != null)
        {
            onEndGame(game);
        }

        // Saved state is cleared and the level end logged only when SetLastLevel returns true; the
        // game data log and the animation run either way, and Timer.time is truncated to whole
        // seconds.
        if (PlayerPrefsManager.SetLastLevel(levelToOpen, difficulty))
        {
            Debug.Log("***delete game state***");
            PlayerPrefsManager.ClearGameState(game.difficulty, levelToOpen);
            AnalyticsController.LogLevelEnd(game.difficulty.ToString(), levelToOpen, (int)Timer.time);
        }

        ParseHelper.Instance.logGameData(game.difficulty, levelToOpen, (int)Timer.time);
        
        gameEndAnim(c);
        AdManager.instance.showInterstitial();
    }

    public void gameEndAnim(Cell c)
    {
        float maxTime = 0;

        Cell cell;
        Cell[,] board = game.board;
        int sizeX = board.GetLength(0);
        int sizeY = board.GetLength(1);

        for (int i = 0; i < sizeX; i++)
        {
            for (int j = 0; j < sizeY; j++)
            {
                cell = board[i, j];

                // Delay grows with the difference in X+Y from the cell that ended the game, 0.05 s
                // per step; e.g. origin (0,0) to (8,8) gives 16 × 0.05 = 0.8 s.
                float fadeTime = cell.Y + cell.X - (c.Y + c.X);
                fadeTime *= 0.05f;
                fadeTime = Mathf.Abs(fadeTime);
                cell.cellScript.blink(fadeTime);

                if (maxTime < fadeTime) maxTime = fadeTime;
            }
            
        }

        // The end screen opens half a second after the latest blink starts.
        Moves.instance.executeWithDelay(UIController.instance.openGameEnd, maxTime+0.5f);
    }



    public void setMistakes(int value)
    {

    }


    public void stateUpdate()
    {
        if (onBoardUpdated != null)
        {
            onBoardUpdated();
        }
    }






    /// <summary>
    /// Copies state.cells[i, j] onto the matching board cell over game.size in both dimensions,
    /// then fires the selection event so every cell recolors.
    /// </summary>
    public void setState(GameState state)
    {
        for (int i = 0; i < game.size; i++)
        {
            for (int j = 0; j < game.size; j++)
            {
                game.board[i, j].setState(state.cells[i, j]);
            }
        }

        if (onSelectedCellChanged != null)
        {
            onSelectedCellChanged();
        }


    }

    public GameState getState()
    {
        GameState state = new GameState();

        for (int i = 0; i < game.size; i++)
        {
            for (int j = 0; j < game.size; j++)
            {
                state.cells[i, j] = game.board[i, j].getState();
            }
        }

        return state;
    }

    public void setRandomState()
    {
        setState(new GameState());
    }


    /// <summary>
    /// enableCell marks every cell found, so checkGameEnd holds and gameEnd ripples from a random
    /// cell.
    /// </summary>
    public void finishGame()
    {
        Cell[,] board = game.board;
        int sizeX = board.GetLength(0);
        int sizeY = board.GetLength(1);
        Cell cell;

        for (int i = 0; i < sizeX; i++)
        {
            for (int j = 0; j < sizeY; j++)
            {
                cell = board[i, j];
                cell.cellScript.enableCell();
                
            }
        }

        // Integer Random.Range excludes its upper bound, so the values fall in 0 to 7.
        int randomX = Random.Range(0, 8);
        int randomY = Random.Range(0, 8);
        if (checkGameEnd())
            gameEnd(game.board[randomX,randomY]);
    }

    /// <summary>
    /// Reveals every cell except the one whose X and Y match the random pair; the game ends at once
    /// only if that cell was a given or already found.
    /// </summary>
    public void fillGame()
    {
        int randomX = Random.Range(0, 8);
        int randomY = Random.Range(0, 8);
        Cell cell;
        Cell[,] board = game.board;
        int sizeX = board.GetLength(0);
        int sizeY = board.GetLength(1);

        for (int i = 0; i < sizeX; i++)
        {
            for (int j = 0; j < sizeY; j++)
            {
                cell = board[i, j];
                if(cell.X!= randomX || cell.Y!=randomY) cell.cellScript.enableCell();

            }
        }
        if (checkGameEnd())
            gameEnd(game.board[randomX, randomY]);
    }




    /// <summary>
    /// Reloading keeps the static level and difficulty, so the same level opens again.
    /// </summary>
    public void restart()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
    }


    /// <summary>
    /// Notes are cleared in every case; the value is blanked only for hidden, unfound cells, using
    /// the " " marker that CellScript treats as empty.
    /// </summary>
    public void erase()
    {
        if (selected == null) return;
        selected.resetNotes();
        if (selected.cell.found) return;
        if (selected.cell.hidden)
        {
            selected.displayValue = " ";
            selected.numberText.text = string.Empty;
        }
       
    }

    /// <summary>
    /// A hint is spent only on a hidden, unfound cell; setHint then enters the correct number
    /// through setSolution.
    /// </summary>
    public  void getHint()
    {
        if (selected == null) return;
        if (!selected.cell.hidden) return;
        if (selected.cell.found) return;

        PlayerPrefsManager.DecreaseHint();
        UIController.instance.updateHintText();
        
        selected.setHint();
        StateController.instance.cellFound(selected.cell);
    }

}
