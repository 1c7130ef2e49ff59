/*
 * Sends Firebase Analytics events for a level's start and its completion, each with the difficulty
 * name and level number; completion also carries the time as an int.
 */
using Firebase.Analytics;

public static class AnalyticsController
{
    public static void LogLevelStart(string difficulty, int level)
    {
        FirebaseAnalytics.LogEvent("Level_Start",
            new Parameter("Difficulty", difficulty),
            new Parameter("Level", level));
    }

    public static void LogLevelEnd(string difficulty, int level, int time)
    {
        FirebaseAnalytics.LogEvent("Level_Complete",
            new Parameter("Difficulty", difficulty),
            new Parameter("Level", level),
            new Parameter("time", time));
    }
}
