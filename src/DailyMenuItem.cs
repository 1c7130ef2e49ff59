/*
 * Holds one day's record: a date string, a rank and a player count. CheckFutureLevel drops the
 * first record when its date is later than today; dailyRecords must be non-empty and its first
 * date parseable by DateTime.Parse.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class DailyMenuItem
{
    public static DailyMenuItem[] dailyRecords;
    public string date;
    public int rank;
    public int playerCount;

    public static void CheckFutureLevel()
    {
        DateTime lastDate = DateTime.Parse(dailyRecords[0].date);
        DateTime now = DateTime.Now;

        if(lastDate.Date > now.Date)
        {
            DailyMenuItem[] records = new DailyMenuItem[dailyRecords.Length - 1];
            for (int i = 0; i < records.Length; i++)
            {
                records[i] = dailyRecords[i + 1];
            }
            dailyRecords = records;
        }
    }
}
