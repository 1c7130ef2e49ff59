/*
 * Renders one puzzle card in a menu list and opens that puzzle. setItem loads the game for a
 * difficulty and index, marks it finished when the saved level is at least the index, and draws
 * the 9×9 board as nine text lines. For the next playable puzzle it draws the saved in-progress
 * state when one exists. openGame shows an interstitial first when one is ready; otherwise it goes
 * straight to prepareGame, which hands the level to BoardController and asks MenuController to
 * open the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DUI;

public class PuzzlePreview : MonoBehaviour
{
    public Text title;
    public Text board;
    public GameObject tick;
    public GameObject locked;

    Game game;
    bool finished = false;
    int index;
    IEnumerator init()
    {
        finished = false;
        yield return new WaitForSeconds(1f);
    }

    public void setItem(Difficulty difficulty, int gameIndex)
    {
        index = gameIndex;
        game = GameLoader.GetGame(index, difficulty);
        game.difficulty = difficulty;
        // The saved level is the highest finished index. With level 3, puzzles 0 to 3 get a tick
        // and index 4 is the next one, the only card that takes the saved-state branch below.
        finished = PlayerPrefsManager.GetLevel(game.difficulty) >= index;
        tick.SetActive(finished);
        string boardText = string.Empty;
        if (PlayerPrefsManager.GetLevel(game.difficulty) + 1 == index)
        {
            locked.SetActive(false);

            GameState lastState = StateController.GetLastState(difficulty);
            // With no saved state, the clues are drawn and hidden cells stay blank. finished is
            // false here because the index is one past the saved level.
            if (lastState == null)
            {
                for (int i = 0; i < 9; i++)
                {
                    for (int j = 0; j < 9; j++)
                    {
                        var cell = game.board[i, j];

                        if (!cell.hidden)
                        {
                            boardText += LocalizedNumbers.ToLocalString(cell.number);
                        }
                        else
                        {
                            if (finished)
                            {
                                boardText += "<color=#4D91DF>" + LocalizedNumbers.ToLocalString(cell.number) + "</color>";
                            }
                            else
                            {
                                boardText += " ";
                            }
                        }
                    }
                    // A newline goes only between rows, giving nine lines with no trailing break.
                    if (i != 8)
                    {
                        boardText += "\n";
                    }
                }
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    for (int j = 0; j < 9; j++)
                    {
                        var cell = lastState.cells[i, j];
                        if (!cell.hidden)
                        {
                            boardText += LocalizedNumbers.ToLocalString(cell.value);
                        }
                        else
                        {

                            // In a saved state, hidden cells the player has already found are
                            // drawn in the highlight colour; the rest stay blank.
                            if (cell.found)
                            {
                                boardText += "<color=#4D91DF>" + LocalizedNumbers.ToLocalString(cell.value) + "</color>";
                            }
                            else
                            {
                                boardText += " ";
                            }

                        }
                    }
                    if (i != 8)
                    {
                        boardText += "\n";
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    var cell = game.board[i, j];

                    if (!cell.hidden)
                    {
                        boardText += LocalizedNumbers.ToLocalString(cell.number);
                    }
                    else
                    {
                        // Any hidden cell locks the card unless the puzzle is finished. In that
                        // case the solution digit is coloured and the lock is cleared again.
                        locked.SetActive(true);
                        if (finished)
                        {
                            boardText += "<color=#4D91DF>" + LocalizedNumbers.ToLocalString(cell.number) + "</color>";
                            locked.SetActive(false);
                        }
                        else
                        {
                            boardText += " ";
                        }
                    }
                }
                if (i != 8)
                {
                    boardText += "\n";
                }
            }
        }

        board.text = boardText;

        string titleText = string.Empty;
        // Arabic puts the localized number before the localized "Puzzle" string. Other languages
        // put the string first with a plain 1-based number, so index 0 reads as puzzle 1.
        if (PlayerPrefsManager.GetLanguage() == "arabic")
        {
            titleText = LocalizedNumbers.IntToLocalString(index + 1) + " " + AutoLanguage.GetString("Puzzle");
        }
        else
        {
            titleText = AutoLanguage.GetString("Puzzle") + " " + (index + 1);
        }

        title.SetText(titleText);
    }
    public void openGame()
    {
        // Cards past the next playable one do nothing. With level 3, index 4 opens, but index 5
        // returns because 5−1 > 3.
        if (index - 1 > PlayerPrefsManager.GetLevel(game.difficulty))
        {
            return;
        }
        try
        {
            // If the ad calls throw, the game still opens through prepareGame. When an ad is
            // shown, prepareGame runs from its closed callback instead.
            if (AdManager.instance.isInterstitialReady())
            {
                AdManager.onInterstitialClosed = prepareGame;
                AdManager.instance.showInterstitial();
                Debug.Log("interstitial");
            }
            else
            {

                prepareGame();
            }
        }
        catch (System.Exception)
        {
            prepareGame();
        }
    }
    void prepareGame()
    {

        BoardController.levelToOpen = index;
        BoardController.difficulty = game.difficulty;

        // Daily puzzles leave the stored last difficulty unchanged.
        if (game.difficulty != Difficulty.DAILY)
        {
            SetLastDifficulty((int)game.difficulty);
        }

        MenuController.instance.openGame();
    }

    public static void OpenLastGame()
    {

        Difficulty difficulty = (Difficulty)GetLastDifficulty();
        // Resumes at the puzzle after the highest finished one and saves the matching menu tab;
        // the scene itself is loaded by the caller.
        int index = PlayerPrefsManager.GetLevel(difficulty) + 1;
        Debug.Log("last difficulty   " + difficulty + "   " + index);
        BoardController.levelToOpen = index;
        BoardController.difficulty = difficulty;
        // Menu tabs are counted from EASY, the first tab.
        SwipeController.SaveLastTab((int)difficulty - (int)Difficulty.EASY);


    }

    public static void SetLastDifficulty(int index)
    {
        Debug.Log("last played  " + index);
        PlayerPrefs.SetInt("last_difficulty", index);
    }

    public static int GetLastDifficulty()
    {
        // Returns EASY when no difficulty has been saved yet.
        return PlayerPrefs.GetInt("last_difficulty", (int)Difficulty.EASY);
    }


}
