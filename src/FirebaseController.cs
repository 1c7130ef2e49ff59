using Firebase.Analytics;
using UnityEngine.SceneManagement;

public static class FirebaseController
{
    /// <summary>
    /// Logs the screen now shown: the active scene, with the menu's tab.
    /// </summary>
    public static void LogScreen()
    {
        FirebaseAnalytics.LogEvent("Screen",
            new Parameter("Scene", SceneManager.GetActiveScene().name),
            new Parameter("Tab", SwipeController.GetLastTab()));
    }
}
