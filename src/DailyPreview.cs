/*
 * Fills one daily-challenge tile from a DailyMenuItem and starts that day's puzzle on click.
 * setItem parses the item's date into day and shows the day number with a localized weekday, the
 * player count and the rank. onClick passes that day, a level index counted in days from a fixed
 * start day, and the DAILY difficulty to BoardController, then loads the Game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Globalization;
using System;

public class DailyPreview : MonoBehaviour
{
    public GameObject playButton;
    public GameObject rankObject;
    public Text date;
    public Text count;
    public Text rank;
    DateTime day;
    DailyMenuItem menuItem;
    public void setItem(DailyMenuItem item)
    {
        day = DateTime.Parse(item.date);
        menuItem = item;

        string dateText = string.Empty;
        if (PlayerPrefsManager.GetLanguage() == "arabic")
        {
            // The Arabic day table is indexed one step ahead of DayOfWeek, with Saturday (6)
            // wrapping to 0, so Sunday (0) reads entry 1.
            int index = (int)day.DayOfWeek;
            index++;
            index %= 7;
            dateText = LocalizedNumbers.IntToLocalString(day.Day) + "\n" + AutoLanguage.arabicDays[index];
        }
        else
        {
            int index = (int)day.DayOfWeek;
            dateText = day.Day + "\n" + CultureInfo.GetCultureInfo(LanguageSelector.lang.cultureCode).DateTimeFormat.AbbreviatedDayNames[index].ToUpper();
        }

        date.text = dateText;
        count.text = LocalizedNumbers.IntToLocalString(item.playerCount);

        // A rank of 0 means the player has no rank: the rank's parent panel is hidden and the play
        // button is shown.
        if (item.rank == 0)
        {

            rank.text = string.Empty;
            rank.transform.parent.gameObject.SetActive(false);
            playButton.SetActive(true);
        }
        else
        {
            rank.gameObject.SetActive(true);
            rank.text = LocalizedNumbers.IntToLocalString(item.rank);
        }
    }
    public void onClick()
    {
        Game.date = day;
        BoardController.levelToOpen = getIndex();
        BoardController.difficulty = Difficulty.DAILY;
        SceneManager.LoadScene("Game");

    }
    int getIndex()
    {
        DateTime start = new DateTime(2018, 08, 16);
        int days = (day - start).Days;
        return days;
    }
}
