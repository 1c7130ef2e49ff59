/*
 * Drives the main menu scene. On start it opens the screen transition, fills one scrolling list
 * per difficulty from GameLoader, connects through ParseHelper, requests the daily records and
 * subscribes to language changes. Daily tiles are grouped into month blocks under dailyHolder and
 * are destroyed and rebuilt when the language changes. The static instance is set in Awake so
 * other menu scripts can call openGame and buildDailyItems. fromGame tells Start whether the scene
 * was entered from a game.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Globalization;
using System;

public class MenuController : MonoBehaviour
{
    public static MenuController instance = null;
    public static bool fromGame = false;

    public Scroll easy;
    public Scroll normal;
    public Scroll hard;
    public Scroll extreme;
    public Scroll daily;

    public Transform dailyContainer;
    public Transform dailyHolder;
    public GameObject dailyItemPrefab;
    public GameObject monthPrefab;
    public GameObject monthNamePrefab;

    void Awake()
    {
        Input.multiTouchEnabled = false;
        instance = this;
        Timer.today = DateTime.Now;
    }

    // Use this for initialization
    void Start()
    {
        // When returning from a game, the hole is closed first and then animated open. fromGame is
        // cleared so that a later load of the menu opens it directly.
        if (fromGame)
        {
            HoleController.instance.close();
            HoleController.instance.openAnim();
            fromGame = false;
        }
        else
        {
            HoleController.instance.open();
        }

        initLists();

        // Initialize, Connect and RegisterDevice are called in this order before the daily records
        // are requested.
        ParseHelper.Instance.Initialize();
        ParseHelper.Instance.Connect();
        ParseHelper.Instance.RegisterDevice();

        ParseHelper.Instance.GetDailyRecords();

        AutoLanguage.instance.onTextChanged += handleLanguageChange;
        AdManager.instance.checkBanner();
    }
    public void openGame()
    {
        AnimController.fromMenu = true;
        HoleController.instance.closeAnim();
        // The scene loads 0.85 s later, which leaves time for the closing animation to play.
        Moves.instance.executeWithDelay(openGameScene, 0.85f);
    }

    void openGameScene()
    {
        SceneManager.LoadScene("Game");
    }

    void handleLanguageChange()
    {
        rebuildDailies();
    }

    public void buildDaily()
    {
        // Fills 30 records, each with rank i and player count i*100. Range(0,5) returns 0 to 4 and
        // only 2 matches, so about one record in five gets rank 0, which DailyPreview shows as
        // unranked.
        DailyMenuItem.dailyRecords = new DailyMenuItem[30];

        for (int i = 0; i < 30; i++)
        {
            DailyMenuItem.dailyRecords[i] = new DailyMenuItem();
            DailyMenuItem.dailyRecords[i].rank = i;
            DailyMenuItem.dailyRecords[i].playerCount = i * 100;
            if (UnityEngine.Random.Range(0, 5) == 2)
            {
                DailyMenuItem.dailyRecords[i].rank = 0;
            }
        }

        instance.buildDailyItems();

    }
    public void buildDailyItems()
    {
        int month = -1;
        GameObject monthHolder = null;
        // Records are walked in order, and a new month block starts whenever a record's month
        // differs from the previous one's. Records must therefore be sorted by date for each month
        // to stay in a single block.
        foreach (var item in DailyMenuItem.dailyRecords)
        {
            DateTime day = DateTime.Parse(item.date);
            if (month != day.Month)
            {
                // A month name is added only when a block already exists, so none comes before the
                // first block. The name uses the new record's month and lands after the previous
                // block.
                if (monthHolder != null)
                {
                    GameObject monthName = Instantiate(monthNamePrefab);
                    monthName.transform.SetParent(dailyHolder);
                    monthName.transform.reset();
                    if (PlayerPrefsManager.GetLanguage() == "arabic")
                    {
                        monthName.GetComponent<Text>().text = AutoLanguage.arabicMonths[day.Month];
                    }
                    else
                    {
                        monthName.GetComponent<Text>().text = CultureInfo.GetCultureInfo(LanguageSelector.lang.cultureCode).DateTimeFormat.GetMonthName(day.Month);
                    }
                }
                month = day.Month;
                monthHolder = Instantiate(monthPrefab);
                monthHolder.transform.SetParent(dailyHolder);
                monthHolder.transform.reset();
            }

            GameObject prefab = Instantiate(dailyItemPrefab);
            prefab.transform.SetParent(monthHolder.transform);
            prefab.transform.reset();
            prefab.GetComponent<DailyPreview>().setItem(item);

        }
        LocalizedNumbers.IntToLocalString(0123456789);

    }
    void rebuildDailies()
    {
        // Destroy takes effect at the end of the frame, so childCount and the child indices stay
        // stable while every old child is removed.
        for (int i = 0; i < dailyHolder.childCount; i++)
        {
            Destroy(dailyHolder.GetChild(i).gameObject);
        }

        buildDailyItems();
    }

    public void FixText()
    {
    }

    void initLists()
    {
        ArrayList easyGames = new ArrayList();

        foreach (var game in GameLoader.easy)
        {
            easyGames.Add(game);
        }
        initList(easy, easyGames, Difficulty.EASY);

        ArrayList normalGames = new ArrayList();
        foreach (var game in GameLoader.normal)
        {
            normalGames.Add(game);
        }
        initList(normal, normalGames, Difficulty.NORMAL);

        ArrayList hardGames = new ArrayList();

        foreach (var game in GameLoader.hard)
        {
            hardGames.Add(game);
        }
        initList(hard, hardGames, Difficulty.HARD);

        ArrayList veryHardGames = new ArrayList();
        foreach (var game in GameLoader.veryHard)
        {
            veryHardGames.Add(game);
        }

        initList(extreme, veryHardGames, Difficulty.VERY_HARD);
    }

    void initList(Scroll scroll, ArrayList list, Difficulty difficulty)
    {

        PuzzlePreviewAdapter adapter = new PuzzlePreviewAdapter();
        adapter.list = list;
        adapter.difficulty = difficulty;
        scroll.setAdapter(adapter);
        // Each scroll row holds two puzzles, so level L maps to row (L+1)/2. For example, level 5
        // gives row 3, which PuzzlePreviewAdapter fills with puzzles 4 and 5.
        scroll.goTo((PlayerPrefsManager.GetLevel(difficulty) + 1) / 2);
    }

    public void onSettingsClicked()
    {
        SettingsController.instance.openSettings();
    }

}
