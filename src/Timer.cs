/*
 * Tracks play time for the current game. While running, Update adds frame time to the static total
 * and refreshes two labels once per whole second. A new game resumes a saved time or starts from
 * zero, and the time is saved when the app pauses. For DAILY games the server time is fetched at
 * start and end, so the score sent through ParseHelper can use the wall-clock span. togglePause
 * flips running and swaps the pause UI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class Timer : MonoBehaviour
{
    public static Timer instance;
    public static DateTime today;
    public static string lastUpdated;
    public static float time;
    public delegate void NoParam();
    public NoParam onContinue;
    public NoParam onPause;
    public bool running;
    public Text timeText;
    public Text endtime;
    public GameObject pauseBlock;
    public Sprite pause;
    public Sprite play;
    public Image pause_btn;
    /// <summary>
    /// Last whole second shown; static like time.
    /// </summary>
    static int t;

    Game game;
    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        BoardController.instance.onNewGame += handleNewGame;
        BoardController.instance.onEndGame += handleEndGame;
    }

    void getStartTime()
    {
        Debug.Log("start time " + lastUpdated);
        // Only the first start is recorded. A later daily start keeps the stored one until
        // getEndTime deletes it.
        if (PlayerPrefsManager.GetDailyStartTime() == string.Empty)
        {
            PlayerPrefsManager.SetDailyStartTime(lastUpdated);
        }
    }

    void getEndTime()
    {
        Debug.Log("end time " + lastUpdated);
        var end = DateTime.Parse(lastUpdated);
        var start = DateTime.Parse(PlayerPrefsManager.GetDailyStartTime());
        PlayerPrefsManager.DeleteDailyStartTime();
        var sec = (end - start).TotalSeconds;
        Debug.Log(end + "    " + start + "   " + sec);
        // If the wall-clock span exceeds the counted time by more than 10 seconds, the span is
        // sent instead. With time 300 and sec 320, the difference is 20, so 320 is sent.
        var difference = sec - time;
        var realTime = time;
        if (difference > 10)
        {
            realTime = (float)sec;
        }
        Debug.Log("Time: " + time + "  Real Time: " + realTime + "  difference: " + difference);
        ParseHelper.Instance.SendDailyScore(realTime, Game.date);
    }

    // Update is called once per frame
    void Update()
    {
        if (running)
        {

            time += Time.deltaTime;
            int p = (int)time;
            if (p != t)
            {
                updateTime((int)time);
            }
            t = (int)time;
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            saveTime();
        }
    }

    public void saveTime()
    {
        // Saved under both difficulty and levelToOpen, so each level keeps its own time.
        PlayerPrefsManager.SetTime(time, game.difficulty, BoardController.levelToOpen);
    }

    void handleNewGame(Game g)
    {
        game = g;

        if (game.difficulty == Difficulty.DAILY)
        {
            // The static timeFinished slot points at getStartTime here and is repointed at
            // getEndTime when the game ends.
            ParseHelper.timeFinished = getStartTime;
            ParseHelper.Instance.getServerTime();
        }
        // A level above the stored level resumes its saved time; any other level starts at zero.
        if (BoardController.levelToOpen > PlayerPrefsManager.GetLevel(BoardController.game.difficulty))
        {
            time = PlayerPrefsManager.GetTime(game.difficulty, BoardController.levelToOpen);
        }
        else
        {
            time = 0.0f;
        }
        running = true;
        // The running label's visibility follows the stored timer setting, while counting
        // continues either way.
        timeText.gameObject.SetActive(PlayerPrefsManager.GetTimer());
    }

    void handleEndGame(Game g)
    {
        running = false;
        if (game.difficulty == Difficulty.DAILY)
        {
            ParseHelper.timeFinished = getEndTime;
            ParseHelper.Instance.getServerTime();
        }
        // The saved time for this level is reset once the game ends.
        PlayerPrefsManager.ResetGameTime(g.difficulty, BoardController.levelToOpen);
    }

    void updateTime(int totalTime)
    {
        // 125 seconds shows as 02:05. Minutes are not capped, so 100 minutes or more widens the
        // text.
        int minute = totalTime / 60;
        int seconds = totalTime - minute * 60;
        var s = minute.ToString("00") + ":" + seconds.ToString("00");
        timeText.text = s;
        endtime.text = s;
    }

    public void pauseTimer()
    {
        // Forcing running to true makes togglePause take the pause branch and leave running false.
        // resumeTime does the reverse.
        running = true;
        togglePause();
    }

    public void resumeTime()
    {
        running = false;
        togglePause();
    }

    public void eraseTime()
    {
        PlayerPrefsManager.SetTime(0.0f, game.difficulty, BoardController.levelToOpen);
    }

    public void togglePause()
    {
        if (running)
        {
            if (onPause != null) onPause();
            // running is still true here, so the pause block is shown; the flip happens only at
            // the end.
            pauseBlock.SetActive(running);
            pause_btn.sprite = play;
            NoteController.instance.closePopUp();
        }
        else
        {
            if (onContinue != null) onContinue();
            pause_btn.sprite = pause;
            pauseBlock.SetActive(running);
        }
        // Flipped last, so both branches above read the value from before the toggle.
        running = !running;
    }
}
