// Stand-in for Firebase Analytics: events are written to the log instead of being uploaded.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("Analytics event " + name + " " + string.Join(" ", parameters.Select(p => p.ToString())));
        }
    }
}
